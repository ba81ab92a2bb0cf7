using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using QuadeRia.Common.Helpers;
using Cubic.GlobalInfo;
using Cubic.Wizard;

namespace Cubic.BusinessDialog
{
    /// <summary>
    /// Price-strategy picker that drops down under the label that opened it. The caller reads
    /// IsSure and Result when the picker unloads; Stock is the caller's row, handed back untouched.
    /// SFFlag 'F' lists the futures strategies (F_PriceStrategy), any other the stock ones.
    /// </summary>
    public class BasketPriceStrategy : WindowBase
    {
        public BasketPriceStrategy()
        {
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("BasketPriceStrategy.xaml", UriKind.Relative));
        }

        public Label OpenButton { get; set; }

        public Window OwnerWindow { get; set; }

        /// <summary>The current code; the list opens on it.</summary>
        public string PriceStrategyCode { get; set; }

        public object Stock { get; set; }

        public char SFFlag { get; set; }

        public bool IsSure { get; private set; }

        /// <summary>The chosen code; null when nothing was chosen.</summary>
        public string Result
        {
            get { return result; }
            set { result = value; OnPropertyChanged("Result"); }
        }
        private string result;

        public List<GlobalConst> Strategies
        {
            get { return GlobalConst.GetGlobalConstDataList(SFFlag == 'F' ? "F_PriceStrategy" : "PriceStrategy") ?? new List<GlobalConst>(); }
        }

        public override void Show(Window owner = null, bool keepRelation = false, Rect? rect = null)
        {
            Result = PriceStrategyCode;
            if (rect == null && OpenButton != null && OpenButton.IsLoaded)
            {
                Point p = OpenButton.PointToScreen(new Point(0, OpenButton.ActualHeight));
                rect = new Rect(p.X, p.Y, Math.Max(OpenButton.ActualWidth, 120), 200);
            }
            base.Show(owner ?? OwnerWindow, keepRelation, rect);
        }

        protected override void OnSure()
        {
            IsSure = true;
            base.OnSure();
        }
    }
}
