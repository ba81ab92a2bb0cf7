/*
 * Holds the inputs of an authentication step as dependency properties that bind two-way by
 * default: the list of authentication types, the selected type, its numeric code, a verification
 * code with its refresh flag, an identifying code and a password. On first activation it
 * subscribes to selection changes, fills the list with a copy of CertifiedType.AllType and selects
 * the first entry. The selection handler copies the chosen type's CertificateCode into
 * CertifiedCode, which is the only link between properties in this class. Each property is paired
 * with a same-named Changed event of the PropertyChangedHandler delegate type.
 */
using System;
using System.Linq;
using System.Collections.ObjectModel;
using System.Windows;
using Cubic.Wizard;
using QuadeRia.Common.Helpers;
using System.Windows.Controls;
namespace Cubic.CommonComponents
{
    /// <summary>
    /// CertificateToolBar.xaml 的交互逻辑
    /// </summary>
    public class CertificateToolBar : WindowBase
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public CertificateToolBar()
        {
            // Loads the window's markup into this instance before any property is set.
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("CertificateToolBar.xaml", UriKind.Relative));
        }

        protected override void OnFirstActived() {
            // Subscribed before the list and selection are assigned, so the initial selection made
            // two lines below can reach the handler and set CertifiedCode.
            this.SelectedCertifiedTypeChanged += new PropertyChangedHandler(CertificateToolBar_SelectedCertifiedTypeChanged);
            // A new ObservableCollection copies the entries of the static list, so changes to this
            // window's list do not alter AllType, though the CertifiedType objects themselves are
            // shared.
            this.MyCertifiedTypes = new ObservableCollection<CertifiedType>(CertifiedType.AllType);
            // With AllType as built, this is the code-0 entry, which matches CertifiedCode's
            // default of 0; on an empty list it would be null and the handler would skip it.
            this.SelectedCertifiedType = this.MyCertifiedTypes.FirstOrDefault();
            base.OnFirstActived();
        }

        private void CertificateToolBar_SelectedCertifiedTypeChanged() {
            // A null selection leaves CertifiedCode at its last value instead of resetting it.
            if (this.SelectedCertifiedType != null) {
                this.CertifiedCode = this.SelectedCertifiedType.CertificateCode; ;
            }
        }

        #region 下拉列表绑定

        public static readonly DependencyProperty MyCertifiedTypesProperty =
            DependencyProperty.Register("MyCertifiedTypes", typeof(ObservableCollection<CertifiedType>), typeof(CertificateToolBar),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, DefaultPropertyChangedCallback));
        /// <summary>
        /// Source list for the type dropdown; it stays null until the first activation fills it.
        /// </summary>
        public ObservableCollection<CertifiedType> MyCertifiedTypes
        {
            get { return (ObservableCollection<CertifiedType>)GetValue(MyCertifiedTypesProperty); }
            set { SetValue(MyCertifiedTypesProperty, value); }
        }
        public event PropertyChangedHandler MyCertifiedTypesChanged;
        #endregion

        #region 认证类型



        public static readonly DependencyProperty SelectedCertifiedTypeProperty =
         DependencyProperty.Register("SelectedCertifiedType", typeof(CertifiedType), typeof(CertificateToolBar),
         new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, DefaultPropertyChangedCallback));
        /// <summary>
        /// <para>当前选中的认证类型</para>
        /// </summary>
        public CertifiedType SelectedCertifiedType
        {
            // Setting this, from code or from the bound dropdown, is what changes CertifiedCode
            // through the handler subscribed on first activation.
            get { return (CertifiedType)GetValue(SelectedCertifiedTypeProperty); }
            set { SetValue(SelectedCertifiedTypeProperty, value); }
        }

        /// <summary>
        /// <para>选中类型改变时，发生该事件</para>
        /// </summary>
        public event PropertyChangedHandler SelectedCertifiedTypeChanged;
        #endregion

        #region 验证码
        /// <summary>
        /// 验证码Dependency字段
        /// </summary>
        public static readonly DependencyProperty ValidateCodeProperty =
            DependencyProperty.Register("ValidateCode", typeof(string), typeof(CertificateToolBar), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, DefaultPropertyChangedCallback));
        /// <summary>
        /// 验证码属性
        /// </summary>
        public string ValidateCode
        {
            // Starts as null, like IndentifyingCode and ValidatePwd below; because the default
            // binding is two-way, a bound input writes back without stating a binding mode.
            get { return (string)GetValue(ValidateCodeProperty); }
            set { SetValue(ValidateCodeProperty, value); }
        }
        /// <summary>
        /// 验证码改变事件
        /// </summary>
        public event PropertyChangedHandler ValidateCodeChanged;


        /// <summary>
        /// 验证码开关Dependency字段
        /// </summary>
        public static readonly DependencyProperty RefreshCheckCodeProperty =
            DependencyProperty.Register("RefreshCheckCode", typeof(bool), typeof(CertificateToolBar), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, DefaultPropertyChangedCallback));
        /// <summary>
        /// 验证码开关属性
        /// </summary>
        public bool RefreshCheckCode
        {
            // Defaults to false; this class only stores the flag and never reads it.
            get { return (bool)GetValue(RefreshCheckCodeProperty); }
            set { SetValue(RefreshCheckCodeProperty, value); }
        }
        /// <summary>
        /// 验证码开关改变事件
        /// </summary>
        public event PropertyChangedHandler RefreshCheckCodeChanged;


        /// <summary>
        /// 识别码Dependency字段
        /// </summary>
        public static readonly DependencyProperty IndentifyingCodeProperty =
            DependencyProperty.Register("IndentifyingCode", typeof(string), typeof(CertificateToolBar), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, DefaultPropertyChangedCallback));
        /// <summary>
        /// 识别码属性
        /// </summary>
        public string IndentifyingCode
        {
            get { return (string)GetValue(IndentifyingCodeProperty); }
            set { SetValue(IndentifyingCodeProperty, value); }
        }
        /// <summary>
        /// 识别码改变事件
        /// </summary>
        public event PropertyChangedHandler IndentifyingCodeChanged;


        #endregion

        #region 认证密码相关

        /// <summary>
        /// 认证密码Dependency字段
        /// </summary>
        public static readonly DependencyProperty ValidatePwdProperty =
            DependencyProperty.Register("ValidatePwd", typeof(string), typeof(CertificateToolBar), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, DefaultPropertyChangedCallback));
        /// <summary>
        /// 认证密码属性
        /// </summary>
        public string ValidatePwd
        {
            get { return (string)GetValue(ValidatePwdProperty); }
            set { SetValue(ValidatePwdProperty, value); }
        }
        /// <summary>
        /// 认证密码改变事件
        /// </summary>
        public event PropertyChangedHandler ValidatePwdChanged;


        #endregion

        #region 验证方式
        /// <summary>
        /// 认证方式Dependency字段
        /// </summary>
        public static readonly DependencyProperty CertifiedCodeProperty =
            DependencyProperty.Register("CertifiedCode", typeof(int), typeof(CertificateToolBar), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, DefaultPropertyChangedCallback));
        /// <summary>
        /// 认证方式属性
        /// </summary>
        public int CertifiedCode
        {
            // The default of 0 equals the code of the first AllType entry; after that it changes
            // only when the selection handler copies a code in, or when a binding or caller sets
            // it directly.
            get { return (int)GetValue(CertifiedCodeProperty); }
            set { SetValue(CertifiedCodeProperty, value); }
        }

        /// <summary>
        /// 认证方式改变事件
        /// </summary>
        public event PropertyChangedHandler CertifiedCodeChanged;



        #endregion
    }
}
