using Cubic.Wizard;
using Cubic.Trade;
using Cubic.Account;

namespace Cubic.DiyComponents
{
    /// <summary>
    /// 匯出股票畫面元件
    /// </summary>
    public interface IExportExcelSheet
    {
        /// <summary>
        /// 產生報表樣子
        /// </summary>
        void GetExcelSheet(OfficeOpenXml.ExcelPackage excelPackage);
    }
    /// <summary>
    /// 匯出期貨畫面元件
    /// </summary>
    public interface IFutureExportExcelSheet
    {
        /// <summary>
        /// 產生報表樣子
        /// </summary>
        void GetExcelSheet(OfficeOpenXml.ExcelPackage excelPackage);
    }

    /// <summary>
    /// 匯出選擇權畫面元件
    /// </summary>
    public interface IOptionExportExcelSheet
    {
        /// <summary>
        /// 產生報表樣子
        /// </summary>
        void GetExcelSheet(OfficeOpenXml.ExcelPackage excelPackage);
    }

    /// <summary>
    /// 匯出信用畫面元件
    /// </summary>
    public interface ICreditExportExcelSheet
    {
        /// <summary>
        /// 產生報表樣子
        /// </summary>
        void GetExcelSheet(OfficeOpenXml.ExcelPackage excelPackage);
    }

    /// <summary>
    /// Instrument categories for filtering searches. All stands for every category, not a single
    /// one. Nothing here assigns explicit values, so inserting or reordering members changes their
    /// underlying numbers.
    /// </summary>
    public enum SerachType
    {
        /// <summary>
        /// Default member, value zero, so an unset SerachType means All.
        /// </summary>
        All,
        Stock,
        Future,
        Credit,
        Option
    }
}
