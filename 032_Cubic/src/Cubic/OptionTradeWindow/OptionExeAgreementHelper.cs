/*
 * Groups two static methods that each take a DataGrid, one named for exercise agreement data and
 * one for option data. They keep no state, so either can be called at any time.
 */
using Cubic.QuotationComponents;
using System.Windows;
using System.Windows.Controls;
using Cubic.BusinessDialog;
using System.Windows.Threading;
using System.Windows.Controls.Primitives;


namespace Cubic.OptionTradeWindow
{
    /// <summary>
    /// 期权行权指引 对datagrid中数据的处理
    /// </summary>
    public class OptionExeAgreementHelper
    {
        public static void InitOptionExeAgreementDataGrid(DataGrid dataGrid)
        {
        }
        public static void InitOptionOptionDataGrid(DataGrid dataGrid)
        {
        }
    }
}
