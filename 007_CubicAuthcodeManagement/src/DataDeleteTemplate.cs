/*
 * Template selectors that pick a grid cell template from flags on the row's data item. Most read
 * ITemplateFlag, where AddOrUpdate 'A' marks a row being added and 'U' a row being updated. They
 * return editing templates for those states and text or empty templates otherwise. CreditTemplate
 * instead reads LoginClientAccount and also depends on the account attribute and an attached
 * account id.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Cubic.AuthcodeManagement
{
    public class DeleteTemplate : DataTemplateSelector
    {
        public DataTemplate NullTemplate { get; set; }
        public DataTemplate DelTemplate { get; set; }
        public DataTemplate AddTemplate { get; set; }
        public DataTemplate UpdateTemplate { get; set; }

        /// <summary>
        /// Items without the flag, or with ValueType '0', get NullTemplate first, so their
        /// AddOrUpdate is ignored. An added row gets AddTemplate and an updated row gets
        /// UpdateTemplate. Any other AddOrUpdate value falls through to DelTemplate.
        /// </summary>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            if (item == null)
            {
                return null;
            }
            ITemplateFlag flag = item as ITemplateFlag;

            if (flag == null)
            {
                return NullTemplate;
            }
            if (flag.ValueType == '0')
            {
                return NullTemplate;
            }
            else if (flag.AddOrUpdate.Equals('A'))
            {
                return this.AddTemplate;
            }
            else if (flag.AddOrUpdate.Equals('U'))
            {
                return this.UpdateTemplate;
            }
            return DelTemplate;
        }
    }

    public class AddTemplate : DataTemplateSelector
    {
        public DataTemplate TxtTemplate { get; set; }
        public DataTemplate EditTemplate { get; set; }
        /// <summary>
        /// Only rows flagged 'A' become editable, so a column using this selector stays read-only
        /// for a row in update mode.
        /// </summary>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            if (item == null)
            {
                return TxtTemplate;
            }
            ITemplateFlag flag = item as ITemplateFlag;
            if (flag.AddOrUpdate == 'A')
            {
                return EditTemplate;
            }
            return TxtTemplate;
        }
    }

    public class UpdateTemplate : DataTemplateSelector
    {
        public DataTemplate TxtTemplate { get; set; }
        public DataTemplate EditTemplate { get; set; }
        /// <summary>
        /// Unlike AddTemplate, rows in either add or update mode are editable here. For example, a
        /// row flagged 'U' gets EditTemplate from this selector but TxtTemplate from AddTemplate.
        /// </summary>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            if (item == null)
            {
                return TxtTemplate;
            }
            ITemplateFlag flag = item as ITemplateFlag;
            if (flag.AddOrUpdate == 'A' || flag.AddOrUpdate == 'U')
            {
                return EditTemplate;
            }
            return TxtTemplate;
        }
    }

    /// <summary>
    /// 授信额度模板
    /// </summary>
    public class CreditTemplate : DataTemplateSelector
    {
        public DataTemplate EditTemplate { get; set; }
        public DataTemplate TxtTemplate { get; set; }
        public DataTemplate NullTemplate { get; set; }

        /// <summary>
        /// Only accounts with attribute 'C' or 'O' show anything. Among those, rows being added or
        /// updated get the editor, and other rows show text only when AttachAcctId is non-empty.
        /// For example, a 'C' account with no attached id and no pending change gets NullTemplate.
        /// </summary>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            if (item == null)
            {
                return NullTemplate;
            }
            LoginClientAccount acct = item as LoginClientAccount;
            if (acct.AcctAttribute == 'C' || acct.AcctAttribute=='O')
            {
                if (acct.AddOrUpdate == 'A' || acct.AddOrUpdate == 'U')
                {
                    return EditTemplate;
                }
                else
                {
                    if (string.IsNullOrEmpty(acct.AttachAcctId))
                    {
                        return NullTemplate;
                    }
                    else
                    {
                        return TxtTemplate;
                    }
                }
            }
            else
            {
                return NullTemplate;
            }
        }
    }

    /// <summary>
    /// 保存、取消模板
    /// </summary>
    public class OkCancelTemplate : DataTemplateSelector
    {
        public DataTemplate EditTemplate { get; set; }
        public DataTemplate NullTemplate { get; set; }
        /// <summary>
        /// Save and cancel controls appear only on rows in the add or update state.
        /// </summary>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            if (item == null)
            {
                return NullTemplate;
            }
            ITemplateFlag acct = item as ITemplateFlag;
            if (acct.AddOrUpdate == 'A' || acct.AddOrUpdate == 'U')
            {
                return EditTemplate;
            }
            else
            {
                return NullTemplate;
            }
        }
    }
}
