/*
 * WPF template selectors that choose how each account-related row is shown by reading character
 * flags on the bound item. Each selector exposes DataTemplate properties that the caller assigns,
 * and WPF calls its SelectTemplate override once per item, which returns one of those templates or
 * null. The first three selectors read the flags through IAccount, so AccountInfo, TradingFee,
 * FutureMargin and Commision items all follow the same rules. The last three accept only
 * AccountInfo and also use AcctAttribute. The selectors share no state, so each choice depends
 * only on the item passed in.
 */
using System.Windows;
using System.Windows.Controls;

namespace Cubic.AccountManage
{
    //用于“维护”功能中控制显示，“修改”和“删除”操作
    //去掉账户区分，统一采用删除模版控制右击菜单内容
    public class DeleteTemplate : DataTemplateSelector
    {
        /// <summary>
        /// A template property that was never assigned is null, and in that case the selector
        /// returns null.
        /// </summary>
        public DataTemplate NullTemplate { get; set; }
        public DataTemplate DelTemplate { get; set; }
        public DataTemplate AddTemplate { get; set; }
        public DataTemplate UpdateTemplate { get; set; }
        /// <summary>
        /// ValueType is checked before AddOrUpdate. So an item with ValueType '0' and AddOrUpdate
        /// 'A' gets NullTemplate, not AddTemplate.
        /// </summary>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            if (item == null)
            {
                // A null item gets no template at all rather than NullTemplate.
                return null;
            }

            // Each concrete type is held as IAccount so that a single set of flag checks serves
            // all four.
            IAccount iAccount = null;
            if (item is AccountInfo)
            {
                iAccount = item as AccountInfo;
            }
            else if (item is TradingFee)
            {
                iAccount = item as TradingFee;
            }
            else if(item is FutureMargin)
            {
                iAccount = item as FutureMargin;
            }
            else if(item is Commision)
            {
                iAccount = item as Commision;
            }

            if (iAccount.ValueType == '0')
            {
                return NullTemplate;
            }
            else
            {
                if (iAccount.AddOrUpdate == 'A')
                {
                    return AddTemplate;
                }

                else if (iAccount.AddOrUpdate == 'U')
                {
                    return UpdateTemplate;
                }
                else
                {
                    // Every AddOrUpdate value other than 'A' and 'U' ends here, including unset or
                    // unexpected characters.
                    return DelTemplate;
                }
            }            
        }

    }

    /// <summary>
    /// 标准Template
    /// </summary>
    public class AddTemplate : DataTemplateSelector
    {
        public DataTemplate TxtTemplate { get; set; }
        public DataTemplate EditTemplate { get; set; }
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // Unlike DeleteTemplate, a null item falls back to the read-only text template.
            if (item == null)
            {
                return TxtTemplate;
            }

            IAccount iAccount = null;
            if (item is AccountInfo)
            {
                iAccount = item as AccountInfo;
            }
            else if (item is TradingFee)
            {
                iAccount = item as TradingFee;
            }
            else if (item is FutureMargin)
            {
                iAccount = item as FutureMargin;
            }
            else if (item is Commision)
            {
                iAccount = item as Commision;
            }

            // Only 'A' opens the editor here, so an item marked 'U' is still shown as text.
            if (iAccount.AddOrUpdate == 'A')
            {
                return EditTemplate;
            }
            else
            {
                return TxtTemplate;
            }         
        }
    }

    //更新标准模板
    public class UpdateTemplate : DataTemplateSelector
    {
        public DataTemplate TxtTemplate { get; set; }
        public DataTemplate EditTemplate { get; set; }
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            if (item == null)
            {
                return TxtTemplate;
            }

            IAccount iAccount = null;
            if (item is AccountInfo)
            {
                iAccount = item as AccountInfo;
            }
            else if (item is TradingFee)
            {
                iAccount = item as TradingFee;
            }
            else if (item is FutureMargin)
            {
                iAccount = item as FutureMargin;
            }
            else if (item is Commision)
            {
                iAccount = item as Commision;
            }

            // Both 'A' and 'U' open the editor. This is the only difference from AddTemplate.
            if (iAccount.AddOrUpdate == 'A'||iAccount.AddOrUpdate=='U')
            {
                return EditTemplate;
            }
            else
            {
                return TxtTemplate;
            }         
        }
    }

    //设置修改成功后不允许修改的控件先前模板
    public class Edit1Template : DataTemplateSelector
    {
        public DataTemplate CommisionTemplate { get; set; }
        public DataTemplate TradingFeeTemplate { get; set; }
        public DataTemplate NullTemplate { get; set; }
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            if (item == null)
            {
                return null;
            }

            // Any item that is not an AccountInfo gets no template.
            AccountInfo accountinfo = item as AccountInfo;
            if (accountinfo == null)
            {
                return null;
            }

            // The AddOrUpdate check runs first, so a row marked 'A' or 'U' gets NullTemplate
            // whatever its AcctAttribute is.
            if (accountinfo.AddOrUpdate == 'A' || accountinfo.AddOrUpdate == 'U')
            {
                return NullTemplate;
            }

            // Example: a row with AcctAttribute 'F' and an AddOrUpdate value other than 'A' or 'U'
            // gets CommisionTemplate.
            if (accountinfo.AcctAttribute == 'F')
            {
                return CommisionTemplate;
            }
            if (accountinfo.AcctAttribute == 'O')
            {
                return NullTemplate;
            }

            // Every AcctAttribute other than 'F' and 'O' reaches TradingFeeTemplate.
            return TradingFeeTemplate;

        }
    }

    public class Edit2Template : DataTemplateSelector
    {
        public DataTemplate NullTemplate { get; set; }
        public DataTemplate MarginTemplate { get; set; }
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            if (item == null)
            {
                return null;
            }

            AccountInfo accountinfo = item as AccountInfo;
            if (accountinfo == null)
            {
                return null;
            }

            // Rows marked 'A' or 'U' are checked first and get NullTemplate, the same order as
            // Edit1Template.
            if (accountinfo.AddOrUpdate == 'A' || accountinfo.AddOrUpdate == 'U')
            {
                return NullTemplate;
            }

            // MarginTemplate is returned only for an 'F' row that is not marked 'A' or 'U'. Every
            // other row gets NullTemplate.
            if (accountinfo.AcctAttribute == 'F')
            {
                return MarginTemplate;
            }
            if (accountinfo.AcctAttribute == 'O')
            {
                return NullTemplate;
            }

            return NullTemplate;
            
        }
    }

    public class HedgeFlagTemplate : DataTemplateSelector
    {
        public DataTemplate NullTemplate { get; set; }
        public DataTemplate TxtTemplate { get; set; }
        public DataTemplate EditTemplate { get; set; }
        /// <summary>
        /// The order of checks is the reverse of Edit1Template and Edit2Template: AcctAttribute
        /// comes first. So a non-'F' row gets NullTemplate even while it is marked 'A' or 'U', and
        /// an 'F' row marked 'A' or 'U' gets EditTemplate.
        /// </summary>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            if (item == null)
            {
                return null;
            }

            AccountInfo accountinfo = item as AccountInfo;
            if (accountinfo == null)
            {
                return null;
            }

            if (accountinfo.AcctAttribute != 'F')
            {
                return NullTemplate;
            }

            if (accountinfo.AddOrUpdate == 'A' || accountinfo.AddOrUpdate == 'U')
            {
                return EditTemplate;
            }
            else
            {
                // An 'F' row with any other AddOrUpdate value is shown through the text template.
                return TxtTemplate;
            }
        }
    }
}
