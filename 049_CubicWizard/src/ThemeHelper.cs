/*
 * Declares dependency properties owned by ThemeHelper, each with a static Get and Set pair that
 * reads or writes the value on any DependencyObject. Every property uses the same three metadata
 * options: Inherits, BindsTwoWayByDefault and Journal. So a value set on a container reaches
 * descendants that have no value of their own, bindings are two-way unless they say otherwise, and
 * the value is kept in the navigation journal. Most accessors pass values through unchanged, but
 * four setters take a string and convert it with Convert.ToBoolean or Convert.ToChar, so bad text
 * throws in the setter instead of being stored. There are no change callbacks, so a value only
 * matters to code, styles or bindings that read it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using QuadeRia.Common;
using QuadeRia.Common.Helpers;

// Runtime-loaded templates (032 StrategyDetailComponent) name ThemeHelper by this URI.
[assembly: System.Windows.Markup.XmlnsDefinition("http://www.torvalix.com/GUI/Wizard", "Cubic.Wizard")]

namespace Cubic.Wizard
{
    /// <summary>
    /// Holds only static members; callers never need an instance and use the Get and Set pairs
    /// against other elements.
    /// </summary>
    public class ThemeHelper : DependencyObject
    {

        #region 自定义换肤属性，用以改变界面上一些对象换肤效果 ThemeHelper

        /// <summary>
        /// 枚示买卖方向。
        /// </summary>
        public static readonly DependencyProperty BSFlagProperty =
            DependencyProperty.RegisterAttached("BSFlag",
                                                typeof(string),
                                                typeof(ThemeHelper),
                                                new FrameworkPropertyMetadata(String.Empty,
                                                    FrameworkPropertyMetadataOptions.Inherits |
                                                    FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                                                    FrameworkPropertyMetadataOptions.Journal));
        /// <summary>
        /// Returns d's own value if it has one, else a value inherited from above, else
        /// String.Empty. Unlike the TriggerDoor accessors there is no null check, so a null d
        /// throws NullReferenceException.
        /// </summary>
        public static string GetBSFlag(DependencyObject d)
        {
            // The registered type is string, so this cast only fails for a non-string value; a
            // null set explicitly comes back as null, not String.Empty.
            return (string)d.GetValue(BSFlagProperty);
        }
        /// <summary>
        /// Stores a local value on d, which takes precedence over anything inherited; through
        /// Inherits it then reaches d's descendants that have no local value.
        /// </summary>
        public static void SetBSFlag(DependencyObject d, string value)
        {
            d.SetValue(BSFlagProperty, value);
        }



        /// <summary>
        /// Registered the same way as BSFlag: String.Empty default and the same three options, so
        /// the same get and set behaviour applies.
        /// </summary>
        public static readonly DependencyProperty UDFlagProperty =
            DependencyProperty.RegisterAttached("UDFlag",
                                                typeof(string),
                                                typeof(ThemeHelper),
                                                new FrameworkPropertyMetadata(String.Empty,
                                                    FrameworkPropertyMetadataOptions.Inherits |
                                                    FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                                                    FrameworkPropertyMetadataOptions.Journal));
        /// <summary>
        /// Returns String.Empty until UDFlag is set on d or on an element it inherits from.
        /// </summary>
        public static string GetUDFlag(DependencyObject d)
        {
            return (string)d.GetValue(UDFlagProperty);
        }
        /// <summary>
        /// Any string, including null, is stored as given.
        /// </summary>
        public static void SetUDFlag(DependencyObject d, string value)
        {
            d.SetValue(UDFlagProperty, value);
        }



        /// <summary>
        /// 委托订单状态
        /// </summary>
        public static readonly DependencyProperty OrderStatusFlagProperty =
            DependencyProperty.RegisterAttached("OrderStatusFlag",
                                                typeof(string),
                                                typeof(ThemeHelper),
                                                new FrameworkPropertyMetadata(String.Empty,
                                                    FrameworkPropertyMetadataOptions.Inherits |
                                                    FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                                                    FrameworkPropertyMetadataOptions.Journal));
        /// <summary>
        /// Returns String.Empty until some element on d's inheritance path has had OrderStatusFlag
        /// set.
        /// </summary>
        public static string GetOrderStatusFlag(DependencyObject d)
        {
            return (string)d.GetValue(OrderStatusFlagProperty);
        }
        /// <summary>
        /// Stores the string without checking it, so any status text can be set here.
        /// </summary>
        public static void SetOrderStatusFlag(DependencyObject d, string value)
        {
            d.SetValue(OrderStatusFlagProperty, value);
        }


        
        /// <summary>
        /// 界面敲价标志
        /// </summary>
        public static readonly DependencyProperty IsKnockPriceFlagProperty =
            DependencyProperty.RegisterAttached("IsKnockPriceFlag",
                                                typeof(bool?),
                                                typeof(ThemeHelper),
                                                new FrameworkPropertyMetadata(false,
                                                    FrameworkPropertyMetadataOptions.Inherits |
                                                    FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                                                    FrameworkPropertyMetadataOptions.Journal));
        /// <summary>
        /// The default is a boxed false, not null, so an element with nothing set reads false; null
        /// comes back only after an explicit SetIsKnockPriceFlag(d, null) on d or an element above
        /// it.
        /// </summary>
        public static bool? GetIsKnockPriceFlag(DependencyObject d)
        {
            return (bool?)d.GetValue(IsKnockPriceFlagProperty);
        }
        /// <summary>
        /// Null is allowed by the bool? type, and a stored null inherits downward like true or
        /// false.
        /// </summary>
        public static void SetIsKnockPriceFlag(DependencyObject d, bool? value)
        {
            d.SetValue(IsKnockPriceFlagProperty, value);
        }



        /// <summary>
        /// 界面敲价《最优价》标志
        /// </summary>
        public static readonly DependencyProperty IsClosestExecPriceFlagProperty =
            DependencyProperty.RegisterAttached("IsClosestExecPriceFlag",
                                                typeof(bool?),
                                                typeof(ThemeHelper),
                                                new FrameworkPropertyMetadata(false,
                                                    FrameworkPropertyMetadataOptions.Inherits |
                                                    FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                                                    FrameworkPropertyMetadataOptions.Journal));
        /// <summary>
        /// Same nullable pattern as IsKnockPriceFlag: default false, and an explicit null is kept
        /// and inherited.
        /// </summary>
        public static bool? GetIsClosestExecPriceFlag(DependencyObject d)
        {
            return (bool?)d.GetValue(IsClosestExecPriceFlagProperty);
        }
        /// <summary>
        /// Accepts true, false or null; nothing checks how this value relates to IsKnockPriceFlag.
        /// </summary>
        public static void SetIsClosestExecPriceFlag(DependencyObject d, bool? value)
        {
            d.SetValue(IsClosestExecPriceFlagProperty, value);
        }



        /// <summary>
        /// 静态数据的RadioButton的颜色
        /// </summary>
        public static readonly DependencyProperty RBColorFlagProperty =
            DependencyProperty.RegisterAttached("RBColorFlag",
                                                typeof(string),
                                                typeof(ThemeHelper),
                                                new FrameworkPropertyMetadata(String.Empty,
                                                    FrameworkPropertyMetadataOptions.Inherits |
                                                    FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                                                    FrameworkPropertyMetadataOptions.Journal));

        /// <summary>
        /// Returns String.Empty when no element above d has RBColorFlag set.
        /// </summary>
        public static string GetRBColorFlag(DependencyObject d)
        {
            return (string)d.GetValue(RBColorFlagProperty);
        }
        /// <summary>
        /// Any string is stored as given.
        /// </summary>
        public static void SetRBColorFlag(DependencyObject d, string value)
        {
            d.SetValue(RBColorFlagProperty, value);
        }


        /// <summary>
        /// 判断DataGridRow是否满足修改条件
        /// </summary>
        public static readonly DependencyProperty IsDataGridRowOnModifyFlagProperty =
            DependencyProperty.RegisterAttached("IsDataGridRowOnModifyFlag",
                                                typeof(bool),
                                                typeof(ThemeHelper),
                                                new FrameworkPropertyMetadata(false,
                                                    FrameworkPropertyMetadataOptions.Inherits |
                                                    FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                                                    FrameworkPropertyMetadataOptions.Journal));

        /// <summary>
        /// The type and default are bool, and the setter stores a converted bool, so the unboxing
        /// cast matches every value the setter can store.
        /// </summary>
        public static bool GetIsDataGridRowOnModifyFlag(DependencyObject d)
        {
            return (bool)d.GetValue(IsDataGridRowOnModifyFlagProperty);
        }
        /// <summary>
        /// Takes a string although the property type is bool; the string is converted to bool
        /// before it is stored.
        /// </summary>
        public static void SetIsDataGridRowOnModifyFlag(DependencyObject d, string value)
        {
            // Convert.ToBoolean gives false for null, accepts "True" or "False" in any letter
            // case, and throws FormatException for other text such as "1" or "yes", leaving the
            // previous value in place.
            d.SetValue(IsDataGridRowOnModifyFlagProperty, Convert.ToBoolean(value));
        }


        /// <summary>
        /// 界面快速下单组件鼠标是否移动到上面
        /// </summary>
        public static readonly DependencyProperty UCFastOrder_MouseOver_FlagProperty =
            DependencyProperty.RegisterAttached("UCFastOrder_MouseOver_Flag",
                                                typeof(string),
                                                typeof(ThemeHelper),
                                                new FrameworkPropertyMetadata(String.Empty,
                                                    FrameworkPropertyMetadataOptions.Inherits |
                                                    FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                                                    FrameworkPropertyMetadataOptions.Journal));

        /// <summary>
        /// String flag with String.Empty default; the setter below stores any string unchanged.
        /// </summary>
        public static string GetUCFastOrder_MouseOver_Flag(DependencyObject d)
        {
            return (string)d.GetValue(UCFastOrder_MouseOver_FlagProperty);
        }
        /// <summary>
        /// No conversion here, unlike the bool setters; the value is kept as text.
        /// </summary>
        public static void SetUCFastOrder_MouseOver_Flag(DependencyObject d, string value)
        {
            d.SetValue(UCFastOrder_MouseOver_FlagProperty, value);
        }



        /// <summary>
        /// 根据判断用户名跟mesAccount是否一样来判断设置蓝色跟白色
        /// </summary>
        public static readonly DependencyProperty IsSelfStockFlagProperty =
            DependencyProperty.RegisterAttached("IsSelfStockFlag",
                                                typeof(bool),
                                                typeof(ThemeHelper),
                                                new FrameworkPropertyMetadata(false,
                                                    FrameworkPropertyMetadataOptions.Inherits |
                                                    FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                                                    FrameworkPropertyMetadataOptions.Journal));
        /// <summary>
        /// Returns false until a converted value is set on d or inherited from above.
        /// </summary>
        public static bool GetIsSelfStockFlag(DependencyObject d)
        {
            return (bool)d.GetValue(IsSelfStockFlagProperty);
        }
        /// <summary>
        /// Takes a string for a bool property; the string is converted to bool before it is
        /// stored.
        /// </summary>
        public static void SetIsSelfStockFlag(DependencyObject d, string value)
        {
            // Same conversion as SetIsDataGridRowOnModifyFlag: "true" stores true, null stores
            // false, and "Y" throws FormatException before SetValue runs.
            d.SetValue(IsSelfStockFlagProperty, Convert.ToBoolean(value));
        }



        /// <summary>
        /// 判断sell或buy买
        /// </summary>
        public static readonly DependencyProperty SFFlagProperty =
            DependencyProperty.Register("SFFlag",
                                        typeof(char),
                                        typeof(ThemeHelper),
                                        new FrameworkPropertyMetadata('S',
                                            FrameworkPropertyMetadataOptions.Inherits |
                                            FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                                            FrameworkPropertyMetadataOptions.Journal));
        /// <summary>
        /// Returns 'S' when nothing has been set on d or inherited from above; the cast unboxes the
        /// stored char.
        /// </summary>
        public static char GetSFFlag(DependencyObject d)
        {
            return (char)d.GetValue(SFFlagProperty);
        }
        /// <summary>
        /// A string value is converted to the char property type before SetValue.
        /// </summary>
        public static void SetSFFlag(DependencyObject d, string value)
        {
            // Convert.ToChar needs exactly one character: "X" stores 'X', while "XY" or an empty
            // string throws FormatException and null throws ArgumentNullException.
            d.SetValue(SFFlagProperty, Convert.ToChar(value));
        }



        /// <summary>
        /// 是否有委托组委托
        /// </summary>
        public static readonly DependencyProperty GroupItemStatusProperty =
            DependencyProperty.RegisterAttached("GroupItemStatus",
                                                typeof(string),
                                                typeof(ThemeHelper),
                                                new FrameworkPropertyMetadata("N",
                                                    FrameworkPropertyMetadataOptions.Inherits |
                                                    FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                                                    FrameworkPropertyMetadataOptions.Journal));
        /// <summary>
        /// Defaults to "N" rather than String.Empty, so an unset element reads "N".
        /// </summary>
        public static string GetGroupItemStatus(DependencyObject d)
        {
            return (string)d.GetValue(GroupItemStatusProperty);
        }
        /// <summary>
        /// Any string is stored; nothing limits it to the default's single-letter form.
        /// </summary>
        public static void SetGroupItemStatus(DependencyObject d, string value)
        {
            d.SetValue(GroupItemStatusProperty, value);
        }

        /// <summary>
        /// 是否点击事件
        /// </summary>
        public static readonly DependencyProperty IsClickFlagProperty =
            DependencyProperty.RegisterAttached("IsClickFlag",
                                                typeof(bool),
                                                typeof(ThemeHelper),
                                                new FrameworkPropertyMetadata(false,
                                                    FrameworkPropertyMetadataOptions.Inherits |
                                                    FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                                                    FrameworkPropertyMetadataOptions.Journal));
        /// <summary>
        /// Default false; the cast unboxes the bool stored by the setter below.
        /// </summary>
        public static bool GetIsClickFlag(DependencyObject d)
        {
            return (bool)d.GetValue(IsClickFlagProperty);
        }
        /// <summary>
        /// A string value for this bool property is converted to bool before SetValue.
        /// </summary>
        public static void SetIsClickFlag(DependencyObject d, string value)
        {
            // Same string-to-bool conversion as the other bool setters: "False" and null both
            // store false, and unparseable text throws FormatException.
            d.SetValue(IsClickFlagProperty, Convert.ToBoolean(value));
        }
        #endregion
    }

}
