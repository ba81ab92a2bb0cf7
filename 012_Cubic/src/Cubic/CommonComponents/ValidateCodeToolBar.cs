/*
 * Shows a check or error icon next to a verification-code input by comparing the user's
 * ValidateCode with the reference IndentifyingCode, both usually bound two-way from the owning
 * login view. Style dependency properties are wired to named resources in the constructor, and
 * DisplayMode comes from a value read once from global configuration. The comparison runs once on
 * first activation and then whenever ValidateCodeChanged is raised, and it updates the two
 * visibility properties that the markup binds to.
 */
using System;
using System.Windows;
using System.Windows.Markup;
using QuadeRia.Common.Helpers;
using Cubic.Config;
using Cubic.Config.Parameter;
using Cubic.Wizard;

namespace Cubic.CommonComponents
{
	public class ValidateCodeToolBar : WindowBase
	{
		private Visibility rightVisibility = Visibility.Collapsed;
		private Visibility errorVisibility = Visibility.Collapsed;
		private string displayMode;


		private static readonly string _DisplayMode;
		/// <summary>
		/// Runs once before the first instance is created; if CheckCodeType is null or blank,
		/// _DisplayMode stays null and every instance gets a null DisplayMode.
		/// </summary>
		static ValidateCodeToolBar()
		{
			ControlPara parameter;

			ConfigTool.GetNodeInGloabalParaConfig(out parameter);

			if (!string.IsNullOrWhiteSpace(parameter.CheckCodeType))
				_DisplayMode = parameter.CheckCodeType;
		}

		#region 相应命令属性
		/// <summary>
		/// BindsTwoWayByDefault lets a binding write back to its source without Mode=TwoWay, and
		/// Journal keeps the value in the navigation journal.
		/// </summary>
		public static readonly DependencyProperty RefreshCheckCodeProperty =
			DependencyProperty.Register(
											"RefreshCheckCode",
											typeof(bool),
											typeof(ValidateCodeToolBar),
											new FrameworkPropertyMetadata(false,
																		  FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
																		  DefaultPropertyChangedCallback));

		public bool RefreshCheckCode
		{
			get { return (bool)GetValue(RefreshCheckCodeProperty); }
			set { SetValue(RefreshCheckCodeProperty, value); }
		}

		public event PropertyChangedHandler RefreshCheckCodeChanged;
		#endregion

		#region 一系列用来绑定的属性
		//验证码，由Login绑定该属性
		public static readonly DependencyProperty IndentifyingCodeProperty =
		DependencyProperty.Register(
										"IndentifyingCode",
										typeof(string),
										typeof(ValidateCodeToolBar),
										new FrameworkPropertyMetadata(null,
																		FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
																		DefaultPropertyChangedCallback));

		/// <summary>
		/// The reference code that the input is checked against; while it is null the icon check
		/// does nothing.
		/// </summary>
		public string IndentifyingCode
		{
			get { return (string)GetValue(IndentifyingCodeProperty); }
			set { SetValue(IndentifyingCodeProperty, value); }
		}

		public event PropertyChangedHandler IndentifyingCodeChanged;




		//验证码，由Login绑定该属性
		public static readonly DependencyProperty ValidateCodeProperty =
		DependencyProperty.Register(
										"ValidateCode",
										typeof(string),
										typeof(ValidateCodeToolBar),
										new FrameworkPropertyMetadata(null,
																		FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
																		DefaultPropertyChangedCallback));

		/// <summary>
		/// The user's typed code, compared against IndentifyingCode case-insensitively.
		/// </summary>
		public string ValidateCode
		{
			get { return (string)GetValue(ValidateCodeProperty); }
			set { SetValue(ValidateCodeProperty, value); }
		}

		public event PropertyChangedHandler ValidateCodeChanged;


		/// <summary>
		/// 右边点的显隐
		/// </summary>
        public Visibility RightVisibility
		{
			get
			{
                return rightVisibility;
			}
			// The setter is private so that only the comparison logic changes the icon state; the
			// name passed to OnPropertyChanged must match the property name for bindings to
			// refresh.
			private set
			{
                rightVisibility = value;
                OnPropertyChanged("RightVisibility");
			}
		}

		/// <summary>
		/// 错误图的显隐
		/// </summary>
        public Visibility ErrorVisibility
		{
			get
			{
                return errorVisibility;
			}
			private set
			{
                errorVisibility = value;
                OnPropertyChanged("ErrorVisibility");
			}
		}

		/// <summary>
		/// Set once in the constructor from the configured value and never changed afterwards.
		/// </summary>
		public string DisplayMode
		{
			get
			{
				return displayMode;
			}
			private set
			{
				displayMode = value;
				OnPropertyChanged("DisplayMode");
			}
		}
		#endregion


		#region 一系列的可设置样式的属性，也就是说这个通用组件的样式是可以各个地方的各式各样都能用得上的
		//验证码文本框的样式
		public static readonly DependencyProperty TextBoxStyleProperty =
			DependencyProperty.Register("TextBoxStyle", typeof(System.Windows.Style), typeof(ValidateCodeToolBar), new UIPropertyMetadata(null));


		/// <summary>
		/// Unlike the other style properties, this one uses UIPropertyMetadata with no change
		/// callback and no two-way default.
		/// </summary>
		public System.Windows.Style TextBoxStyle
		{
			get { return (System.Windows.Style)GetValue(TextBoxStyleProperty); }
			set { SetValue(TextBoxStyleProperty, value); }
		}

		//右边点的样式对象
		public static readonly DependencyProperty RightImageStyleProperty =
			DependencyProperty.Register(
										"RightImageStyle",
										typeof(System.Windows.Style),
										typeof(ValidateCodeToolBar),
										new FrameworkPropertyMetadata(null,
																	  FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
																	  DefaultPropertyChangedCallback));

		public System.Windows.Style RightImageStyle
		{
			get { return (System.Windows.Style)GetValue(RightImageStyleProperty); }
			set { SetValue(RightImageStyleProperty, value); }
		}

		public event PropertyChangedHandler RightImageStyleChanged;

		//错误图的样式对象
		public static readonly DependencyProperty WrongImageStyleProperty =
			DependencyProperty.Register(
										"WrongImageStyle",
										typeof(System.Windows.Style),
										typeof(ValidateCodeToolBar),
										new FrameworkPropertyMetadata(null,
																	   FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
																	  DefaultPropertyChangedCallback));

		public System.Windows.Style WrongImageStyle
		{
			get { return (System.Windows.Style)GetValue(WrongImageStyleProperty); }
			set { SetValue(WrongImageStyleProperty, value); }
		}

		public event PropertyChangedHandler WrongImageStyleChanged;

		//刷新按钮的样式
		public static readonly DependencyProperty RefreshButtonStyleProperty =
			DependencyProperty.Register(
										"RefreshButtonStyle",
										typeof(System.Windows.Style),
										typeof(ValidateCodeToolBar),
										new FrameworkPropertyMetadata(null,
																	  FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
																	  DefaultPropertyChangedCallback));

		public System.Windows.Style RefreshButtonStyle
		{
			get { return (System.Windows.Style)GetValue(RefreshButtonStyleProperty); }
			set { SetValue(RefreshButtonStyleProperty, value); }
		}

		public event PropertyChangedHandler RefreshButtonStyleChanged;
		#endregion


		public ValidateCodeToolBar()
		{
			// Set before the markup is loaded, so bindings created by LoadComponent read the
			// configured value straight away.
			DisplayMode = _DisplayMode;


			Application.LoadComponent(this, XamlHelper.GetRelativeUri("ValidateCodeToolBar.xaml", UriKind.Relative));




			//启动的时候加载样式资源
			SetResourceReference(TextBoxStyleProperty, "BasicTextBoxStyle");
			// Resource references are looked up by key at runtime and follow later changes to the
			// resource; if a key is not found, the property keeps its null default.
			SetResourceReference(RightImageStyleProperty, "RightImageStyle");
			SetResourceReference(WrongImageStyleProperty, "WrongImageStyle");
			SetResourceReference(RefreshButtonStyleProperty, "RefreshButtonStyle");
		}

		/// <summary>
		/// The check is deferred to first activation, so the values bound by then are already in
		/// place; running it once here sets the icons for those values without waiting for a
		/// change.
		/// </summary>
		protected override void OnFirstActived()
		{
			base.OnFirstActived();

			ValidateCodeChanged += new PropertyChangedHandler(ValidateCodeToolBar_ValidateCodeChanged);
			//执行一次改变验证码图标的方法
			ValidateCodeToolBar_ValidateCodeChanged();
		}

		/// <summary>
		/// 改变验证码左右图标
		/// </summary>
		private void ValidateCodeToolBar_ValidateCodeChanged()
		{
			// Returning here leaves both icons in whatever state they were already in.
			if (ValidateCode == null || IndentifyingCode == null)
			{
				return;
			}

			//如果验证码的位数比系统生成的验证码的位数小，全部隐藏
			if (ValidateCode.Length < IndentifyingCode.Length)
			{
                // For example, with reference "aB3d" and input "ab3", 3 < 4, so both icons are
                // hidden while the user is still typing.
                ErrorVisibility = Visibility.Collapsed;
                RightVisibility = Visibility.Collapsed;

				return;
			}

			//如果验证码的位数与系统生成的验证码的位数相同，而且内容不同，显示错误图标
			if (ValidateCode.Length == IndentifyingCode.Length && string.Compare(ValidateCode, IndentifyingCode, true) != 0)
			{
                // For example, "ab3x" against "aB3d" has the same length but differs ignoring
                // case, so the error icon is shown.
                ErrorVisibility = Visibility.Visible;
                RightVisibility = Visibility.Collapsed;

				return;
			}

			//如果验证码的位数与系统生成的验证码的位数相同，而且内容相同，显示正确图标
			if (ValidateCode.Length == IndentifyingCode.Length && string.Compare(ValidateCode, IndentifyingCode, true) == 0)
			{
                // For example, "AB3D" against "aB3d" matches, because the comparison ignores case.
                ErrorVisibility = Visibility.Collapsed;
                RightVisibility = Visibility.Visible;

				return;
			}

			//如果验证码的位数与系统生成的验证码的位数大，显示错误图标
			if (ValidateCode.Length > IndentifyingCode.Length)
			{
                // By this point the shorter and equal-length cases have returned, so only a longer
                // input remains, for example "ab3de", which always shows the error icon.
                ErrorVisibility = Visibility.Visible;
                RightVisibility = Visibility.Collapsed;

				return;

			}

		}
	}


}
