/*
 * A query page that loads its layout from CommonQuery.xaml and exposes the inputs and outputs of
 * one common query as bindable properties. These are the query code, a third-party system id, a
 * display mode, the current result id, the query configuration and the query result. Each one is
 * registered two-way by default with journaling, shares DefaultPropertyChangedCallback and
 * defaults to null. The class has no logic of its own. CommonQueries checks whether its selected
 * tab content is an instance of this class and reaches that instance's queryCondition element by
 * name.
 */
using System.Windows;

using QuadeRia.Common.Helpers;
using Cubic.Wizard;

namespace Cubic.CommonComponents
{
    /// <summary>
    /// 通用查询Wizard
    /// </summary>
    public class CommonQuery : WindowBase
    {
        public CommonQuery()
        {
            // The relative path is resolved through XamlHelper, and the loaded markup becomes this
            // instance's content.
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("CommonQuery\\CommonQuery.xaml", System.UriKind.Relative));
        }

        #region 查询编号

        /// <summary>
        /// 查询编号
        /// </summary>
        public static readonly DependencyProperty QueryCodeProperty = DependencyProperty.Register("QueryCode", typeof(string), typeof(CommonQuery), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        [DesignVisible(true)]
        [Serializable(true)]
        [System.ComponentModel.Category("输入")]
        [System.ComponentModel.DisplayName("查询编号")]
        [System.ComponentModel.Description("通用查询的唯一编号")]
        public string QueryCode
        {
            get { return (string)GetValue(QueryCodeProperty); }
            set { SetValue(QueryCodeProperty, value); }
        }

        #endregion

        #region 三方系统ID

        /// <summary>
        /// 第三方系统ID--用于私募机构  SecMgrCode私募机构编码;
        /// </summary>
        public static readonly DependencyProperty ThirdSystemIdProperty = DependencyProperty.Register("ThirdSystemId", typeof(string), typeof(CommonQuery), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        /// <summary>
        /// Holds an outside system's identifier as text, stored only through the dependency
        /// property with no backing field.
        /// </summary>
        public string ThirdSystemId
        {
            get { return (string)GetValue(ThirdSystemIdProperty); }
            set { SetValue(ThirdSystemIdProperty, value); }
        }

        /// <summary>
        /// The only change event declared in this class. The other properties here have none.
        /// </summary>
        public event PropertyChangedHandler ThirdSystemIdChanged;

        #endregion

        #region 显示方式

        /// <summary>
        /// 指定显示方式：ImprotantInformation --  重要信息 ； OtherInformation -- 其他信息； OrdinaryComparativeInformation  -- 表头不能合并的
        /// </summary>
        public static readonly DependencyProperty DisplayNameProperty = DependencyProperty.Register("DisplayName", typeof(string), typeof(CommonQuery), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        /// <summary>
        /// 显示方式
        /// </summary>
        public string DisplayName
        {
            // This holds a display mode, not a tab caption. It is separate from
            // CommonQueryItem.DisplayName, which CommonQueries uses for tab text.
            get { return (string)GetValue(DisplayNameProperty); }
            set { SetValue(DisplayNameProperty, value); }
        }
        #endregion

        #region 当前为第几个子项

        /// <summary>
        /// 例如从查询界面过来:第一个子项；从主视图过来：用户有多个产品.UserProductID
        /// </summary>
        public static readonly DependencyProperty CurResultIDProperty = DependencyProperty.Register("CurResultID", typeof(string), typeof(CommonQuery), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        /// <summary>
        /// Typed as string, so both an item position and a product id are held as text.
        /// </summary>
        public string CurResultID
        {
            get { return (string)GetValue(CurResultIDProperty); }
            set { SetValue(CurResultIDProperty, value); }
        }

        #endregion

        #region 查询定义

        /// <summary>
        /// 查询对象
        /// </summary>
        public static readonly DependencyProperty QueryConfigurationProperty = DependencyProperty.Register("QueryConfiguration", typeof(Protocol.QRYCommonQueryANS), typeof(CommonQuery), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        /// <summary>
        /// 查询对象
        /// </summary>
        public Protocol.QRYCommonQueryANS QueryConfiguration
        {
            // Uses the same type as ResultMessage: one holds the query definition and the other
            // holds the result.
            get { return (Protocol.QRYCommonQueryANS)GetValue(QueryConfigurationProperty); }
            set { SetValue(QueryConfigurationProperty, value); }
        }
        #endregion

        
        #region 查询结果

        /// <summary>
        /// 查询结果
        /// </summary>
        public static readonly DependencyProperty QueryResultProperty = DependencyProperty.Register("ResultMessage", typeof(Protocol.QRYCommonQueryANS), typeof(CommonQuery), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        /// <summary>
        /// 查询结果
        /// </summary>
        public Protocol.QRYCommonQueryANS ResultMessage
        {
            // The field is named QueryResultProperty but registers the name "ResultMessage", which
            // matches this property. Bindings and markup must use "ResultMessage".
            get { return (Protocol.QRYCommonQueryANS)GetValue(QueryResultProperty); }
            set { SetValue(QueryResultProperty, value); }
        }
        #endregion

    }
}
