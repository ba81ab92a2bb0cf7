/*
 * Template line for one security and its target weight. It adds a Selected flag with change
 * notification and leaves disposal to the base class, which ends the quote subscription.
 */
using System;
using Cubic.Quotation;

namespace Cubic.WeightGroupOrderWindow
{
    public class WeightOrderTemplateDetail : WeightOrderDetailBase
    {
        public WeightOrderTemplateDetail(Cubic.Quotation.SymbolBase symbol, double targetWeight)
            : base(symbol, targetWeight)
        {
        }
        private bool selected;
        /// <summary>
        /// 是否选中
        /// </summary>
        public bool Selected
        {
            get { return selected; }
            set
            {
                if (selected != value)
                {
                    selected = value;
                    OnPropertyChanged("Selected");
                    
                }
            }
        }
        #region IDisposable 成员

        /// <summary>
        /// Only the base cleanup runs.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
        }

        #endregion
    }
}
