/*
 * Window that shows a risk-prompt table chosen by RiskType. Whenever RiskTypeChanged fires, the
 * handler has RiskDataGridHelper add the grid columns configured for that type. It then reads the
 * matching RISKINFO record for the current user's AuthCode and deserializes that record's XML
 * CONTENT into the DataSource table. Both properties are dependency properties that bind two-way
 * by default.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using QuadeRia.Common.Helpers;
using Cubic.GlobalInfo;
using Cubic.Wizard;
using QuadeRia.Common.Database;

namespace Cubic.CommonComponents.RiskPrompt
{
    /// <summary>
    /// 询价交易风险提醒（遗留品种）
    /// </summary>
    public class Risk220501View : WindowBase
    {
        public Risk220501View()
        {
            // Only the XAML is loaded here; the grid and the data stay empty until RiskTypeChanged
            // fires.
            System.Windows.Application.LoadComponent(this, XamlHelper.GetRelativeUri("RiskPrompt\\Risk220501View.xaml", UriKind.Relative));
            this.RiskTypeChanged += Risk220501View_RiskTypeChanged;
        }

        void Risk220501View_RiskTypeChanged()
        {
            //生成DataGrid
            var datagrid = GetElementByName<System.Windows.Controls.DataGrid>("dataGrid");
            RiskDataGridHelper.SetDataGrid(datagrid, RiskType);

            RISKINFO info;
            // FirstOrDefault executes the query inside the using block, so it runs while the user
            // database connection is held.
            using (GlobalContext.UserContext.UserDB.GetConnection())
            {
                info = RISKINFO.Records.Where(x => x.MSGTYPE == RiskType && x.AuthCode == GlobalContext.UserContext.AuthCode).FirstOrDefault();
            }
            // Without a record for this type and AuthCode, the columns are added but DataSource
            // keeps its previous table.
            if (info == null)
            {
                return;
            }
            //生成数据源
            StringReader reader = new StringReader(info.CONTENT);
            using (XmlReader xmlReader = XmlReader.Create(reader))
            {
                // CONTENT must hold a DataTable serialized as XML by XmlSerializer. The as-cast
                // turns any other result into null.
                XmlSerializer xmlSerializer = new XmlSerializer(typeof(DataTable));
                this.DataSource = xmlSerializer.Deserialize(xmlReader) as DataTable;
            }
        }

        #region DataSource
        public DataTable DataSource
        {
            get
            {
                return this.GetValue(DataSourceProperty) as DataTable;
            }
            set
            {
                this.SetValue(DataSourceProperty, value);
            }
        }
        public static readonly System.Windows.DependencyProperty DataSourceProperty = System.Windows.DependencyProperty.Register("DataSource", typeof(DataTable), typeof(Risk220501View), new System.Windows.FrameworkPropertyMetadata(new DataTable(), System.Windows.FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | System.Windows.FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        public event PropertyChangedHandler DataSourceChanged;
        #endregion

        #region RiskType
        public string RiskType
        {
            get
            {
                return this.GetValue(RiskTypeProperty) as string;
            }
            set
            {
                this.SetValue(RiskTypeProperty, value);
            }
        }
        public static readonly System.Windows.DependencyProperty RiskTypeProperty = System.Windows.DependencyProperty.Register("RiskType", typeof(string), typeof(Risk220501View), new System.Windows.FrameworkPropertyMetadata(null, System.Windows.FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | System.Windows.FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        public event PropertyChangedHandler RiskTypeChanged;
        #endregion

        
    }
}
