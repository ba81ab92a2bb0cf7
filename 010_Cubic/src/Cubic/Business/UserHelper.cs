/*
 * Hides or shows WPF elements according to the logged-in user's product permissions and menu
 * entries, using dependency properties whose change callbacks check GlobalContext.UserContext and
 * set the target's Visibility. The product-permission callbacks call IsHasProduct, IsHasAnyProduct
 * or IsHasAllProduct, which read UserContext.Products; the string overloads first split
 * '^'-separated ids. Those callbacks only ever collapse an element, while the menu callback sets
 * either Visible or Collapsed. In design mode every check is skipped, so the designer shows
 * everything. The helper also picks a quantity rounding mode from the user's trade setting, and
 * the file declares trade-related enums and two condition-status interfaces.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using QuadeRia.Common.Helpers;
using Cubic.Config.User;
using Cubic.GlobalInfo;
using Cubic.Trade;

namespace Cubic.Business
{
    public enum TradeType
    {
        StockOrder,
        FutureOrder,
        CreditOrder,
        Option,
        RSOrder,
        TransferOrder,
        /// <summary>
        /// 不限交易类型(017 TradeInquire 的默认值)
        /// </summary>
        NoRestrict
    }

    public enum BSArea
    {
        BuyArea,
        SellArea,
        KnockArea,
    }

    public enum CreditStockOrderType
    {
        /// <summary>
        /// 融资
        /// </summary>
        Cash,

        /// <summary>
        /// 融券
        /// </summary>
        Share,

        /// <summary>
        /// 现券还款
        /// </summary>
        Assure
    }

    public enum UCTouchedPriceOrderMode
    {
        MarketPriceOrder,
        LimitPriceOrder
    }

    public class UserHelper : DependencyObject
    {
        /// <summary>
        /// The callback runs when the value changes from its null default, which is what happens
        /// when XAML sets it. It collapses the element if IsHasProduct rejects the id, and it never
        /// makes the element visible again, so hiding is one-way.
        /// </summary>
        public static readonly DependencyProperty NeedProductPermissionProperty =
            DependencyProperty.RegisterAttached("NeedProductPermission", typeof(string), typeof(UIElement),
                                                new FrameworkPropertyMetadata(null,
                                                                              (o, e) =>
                                                                              {
                                                                                  if (ViewHelper.IsInDesignMode)
                                                                                  {
                                                                                      return;
                                                                                  }
                                                                                  bool hasProduct = IsHasProduct(GetNeedProductPermission(o));
                                                                                  if (!hasProduct)
                                                                                  {
                                                                                      SetVisibility(o, Visibility.Collapsed);
                                                                                  }
                                                                              }));

        /// <summary>
        /// Takes a collection of ids, and one permitted id is enough to keep the element. A null
        /// value skips the check. Items are cast to string, so a non-string item throws
        /// InvalidCastException when the sequence is enumerated.
        /// </summary>
        public static readonly DependencyProperty NeedAnyProductPermissionListProperty =
            DependencyProperty.Register("NeedAnyProductPermissionList", typeof(IEnumerable), typeof(UIElement),
                                        new FrameworkPropertyMetadata(null,
                                                                      (o, e) =>
                                                                      {
                                                                          if (ViewHelper.IsInDesignMode)
                                                                          {
                                                                              return;
                                                                          }
                                                                          var value = GetNeedAnyProductPermissionList(o);
                                                                          if (value == null)
                                                                          {
                                                                              return;
                                                                          }
                                                                          bool hasProduct = IsHasAnyProduct(value.Cast<string>());
                                                                          if (!hasProduct)
                                                                          {
                                                                              SetVisibility(o, Visibility.Collapsed);
                                                                          }
                                                                      }));

        /// <summary>
        /// Every listed id must be permitted for the element to stay visible. An empty collection
        /// passes, because All returns true on an empty sequence.
        /// </summary>
        public static readonly DependencyProperty NeedAllProductPermissionListProperty =
            DependencyProperty.Register("NeedAllProductPermissionList", typeof(IEnumerable), typeof(UIElement),
                                        new FrameworkPropertyMetadata(null,
                                                                      (o, e) =>
                                                                      {
                                                                          if (ViewHelper.IsInDesignMode)
                                                                          {
                                                                              return;
                                                                          }
                                                                          var value = GetNeedAllProductPermissionList(o);
                                                                          if (value == null)
                                                                          {
                                                                              return;
                                                                          }
                                                                          bool hasProduct = IsHasAllProduct(value.Cast<string>());
                                                                          if (!hasProduct)
                                                                          {
                                                                              SetVisibility(o, Visibility.Collapsed);
                                                                          }
                                                                      }));

        /// <summary>
        /// The private constructor blocks instances, so the class is used only through its static
        /// members and properties.
        /// </summary>
        private UserHelper()
        {
        }

        // 若此处产品包显示时判断需针对两个旧产品包显示的情况，则要特殊处理
        public static bool IsHasProduct(string pruductid)
        {
            // Returning true in design mode keeps every permission-guarded element visible in the
            // designer.
            if (ViewHelper.IsInDesignMode)
            {
                return true;
            }
            // 新版沪通版和深通版资金有时候是一起返回的时候产品包信息中会出现两个旧产品包，此时应该按有沪股通深股通产品包来处理
            if (ProductInfo.RWTC_STD_SQ_0000012 == pruductid)
            {
                // For example, a user who holds permission only on RWTC_STD_SQ_000002 still gets
                // true when asking for RWTC_STD_SQ_0000012.
                if (GlobalContext.UserContext.Products.Any(x => x.ProductId == ProductInfo.RWTC_STD_SQ_000001 && x.IsHasPermission)
                    || GlobalContext.UserContext.Products.Any(x => x.ProductId == ProductInfo.RWTC_STD_SQ_000002 && x.IsHasPermission))
                {
                    return true;
                }
                return false;
            }
            // 同样的只有两个旧产品包的情况下 沪通版的判定条件不应该包含深股通版
            else if (ProductInfo.RWTC_STD_SQ_000001 == pruductid)
            {
                // For example, a user holding both RWTC_STD_SQ_000001 and RWTC_STD_SQ_000002 gets
                // false for RWTC_STD_SQ_000001. Asking for RWTC_STD_SQ_000002 falls through to the
                // general check and returns true.
                if (GlobalContext.UserContext.Products.Any(x => x.ProductId == ProductInfo.RWTC_STD_SQ_000002 && x.IsHasPermission))
                {
                    return false;
                }
                return GlobalContext.UserContext.Products.Any(x => x.ProductId == pruductid && x.IsHasPermission); ;
            }

            // General case: some product entry must have exactly this id and IsHasPermission set.
            return GlobalContext.UserContext.Products.Any(x => x.ProductId == pruductid && x.IsHasPermission);
        }

        public static bool IsHasAnyProduct(string pruductid)
        {
            // For example, "A^B" is checked as the two ids "A" and "B". A null or blank string
            // becomes null and yields false.
            return IsHasAnyProduct(SplitPruductids(pruductid));
        }

        public static bool IsHasAnyProduct(IEnumerable<string> pruductid)
        {
            if (pruductid == null)
            {
                return false;
            }
            // Ids are compared by exact string equality, so spaces around '^' stay part of the id.
            // None of IsHasProduct's special product-pair rules are applied here.
            return GlobalContext.UserContext.Products.Any(x => pruductid.Contains(x.ProductId) && x.IsHasPermission);
        }

        public static bool IsHasAllProduct(string pruductid)
        {
            return IsHasAllProduct(SplitPruductids(pruductid));
        }

        public static bool IsHasAllProduct(IEnumerable<string> pruductid)
        {
            if (pruductid == null)
            {
                return false;
            }
            // Each requested id is looked up on its own in Products. An empty sequence gives true,
            // but the string overload never produces one, because Split always returns at least
            // one element.
            return pruductid.All(x => GlobalContext.UserContext.Products.Any(p => p.ProductId == x && p.IsHasPermission));
        }

        private static string[] SplitPruductids(string pruductids)
        {
            // Returning null rather than an empty array makes both overloads answer false for a
            // blank string.
            if (string.IsNullOrWhiteSpace(pruductids))
            {
                return null;
            }
            return pruductids.Split('^');
        }

        public static QtyType GetQtyType()
        {
            // With no user setting, or no quantity mode in it, the result falls back to Floor.
            TradeSetting ts = null;
            Cubic.Config.ConfigTool.GetNodeInUserConfig(out ts);
            QtyType type = QtyType.Floor;
            // Any stored value other than the two named modes also gives Floor.
            if (null != ts && ts.BasicTrade.QtyType != null)
            {
                // The local QtyType being returned is a different type from
                // QuadeRia.Common.SystemCommon.QtyType. The stored nullable int is compared
                // against that enum's integer values.
                if (ts.BasicTrade.QtyType.Value == (int)QuadeRia.Common.SystemCommon.QtyType.ProfessionalMode)
                {
                    type = QtyType.Ceiling;
                }
                else if (ts.BasicTrade.QtyType.Value == (int)QuadeRia.Common.SystemCommon.QtyType.DistributedMode)
                {
                    type = QtyType.Round;
                }
                else
                {
                    type = QtyType.Floor;
                }
            }
            return type;
        }

        /// <summary>
        /// 设置特定依赖对象的可见性
        /// </summary>
        /// <returns>设置成功，返回TRUE；失败，返回FALSE</returns>
        private static bool SetVisibility(DependencyObject dep, Visibility visibility)
        {
            // A null target sets nothing and returns false. The callbacks ignore this result.
            if (dep == null)
            {
                return false;
            }
            bool setComplete = false;
            if (dep is UIElement)
            {
                (dep as UIElement).Visibility = visibility;
                setComplete = true;
            }
            else if (dep is DataGridColumn)
            {
                (dep as DataGridColumn).Visibility = visibility;
                setComplete = true;
            }
            return setComplete;
        }

        #region
        /// <summary>
        /// The callbacks above read the new values back through these Get/Set pairs, which are also
        /// what XAML uses.
        /// </summary>
        public static string GetNeedProductPermission(DependencyObject cc)
        {
            return (string)cc.GetValue(NeedProductPermissionProperty);
        }
        public static void SetNeedProductPermission(DependencyObject cc, string value)
        {
            cc.SetValue(NeedProductPermissionProperty, value);
        }
        public static IEnumerable GetNeedAnyProductPermissionList(DependencyObject cc)
        {
            return (IEnumerable)cc.GetValue(NeedAnyProductPermissionListProperty);
        }
        public static void SetNeedAnyProductPermissionList(DependencyObject cc, IEnumerable value)
        {
            cc.SetValue(NeedAnyProductPermissionListProperty, value);
        }
        public static IEnumerable GetNeedAllProductPermissionList(DependencyObject cc)
        {
            return (IEnumerable)cc.GetValue(NeedAllProductPermissionListProperty);
        }
        public static void SetNeedAllProductPermissionList(DependencyObject cc, IEnumerable value)
        {
            cc.SetValue(NeedAllProductPermissionListProperty, value);
        } 
        #endregion

        #region 菜单权限
        /// <summary>
        /// The default is "", so an element whose value is never changed from "" never runs the
        /// check and keeps its own visibility. This callback can set Visible, so if it runs after a
        /// product-permission property has collapsed the same element, it can show that element
        /// again.
        /// </summary>
        public static readonly DependencyProperty MenusAuthorityProperty = DependencyProperty.RegisterAttached(
            "MenusAuthority", typeof(string), typeof(UserHelper),
            new UIPropertyMetadata("", (d, e) =>
            {
                if (ViewHelper.IsInDesignMode)
                {
                    return;
                }
                // Only UIElements are handled here. Unlike SetVisibility, a DataGridColumn is
                // ignored.
                var button = d as UIElement;
                if (button == null)
                {
                    return;
                }
                var value = GetMenusAuthority(d);
                // The element stays visible only if some menu entry's CubicRelation equals the
                // value exactly.
                if (GlobalContext.UserContext.MenuInfos.Any(x => x.CubicRelation == value))
                {
                    button.Visibility = Visibility.Visible;
                }
                else
                {
                    button.Visibility = Visibility.Collapsed;
                }
            }));

        public static string GetMenusAuthority(DependencyObject obj)
        {
            return (string)obj.GetValue(MenusAuthorityProperty);
        }

        public static void SetMenusAuthority(DependencyObject obj, string value)
        {
            obj.SetValue(MenusAuthorityProperty, value);
        } 
        #endregion
    }

    /// <summary>
    /// Implementers update a condition status from a single symbol. The interface below takes a
    /// list of symbols instead.
    /// </summary>
    public interface ISymbolConditionStatus
    {
        void SetConditionStatus(Cubic.Quotation.SymbolBase symbol);
    }

    public interface IMultiSymbolConditionStatus
    {
        void SetConditionStatus(List<Cubic.Quotation.SymbolBase> symbols);
    }
}
