/*
 * Radio buttons each carry a direction and a symbol pair, and the checked one writes both into a
 * shared OpportunityInfo, so buttons that share one OpportunityInfo leave it holding the choice of
 * the button last checked. Refresh runs both when a button is checked and when its OpportunityInfo
 * is assigned, so a button checked before the info is bound still writes once the info arrives.
 * OpportunityInfo is a plain holder whose constructor is internal, so only this assembly can
 * create it.
 */
using PairsTradingWindow.Entity;
using System.Windows;
using System.Windows.Controls;

namespace PairsTradingWindow.Control
{
    public class OpportunityRadioButton : RadioButton
    {
        public OperateDirection Direction
        {
            get { return (OperateDirection)GetValue(DirectionProperty); }
            set { SetValue(DirectionProperty, value); }
        }

        public static readonly DependencyProperty DirectionProperty =
            DependencyProperty.Register("Direction", typeof(OperateDirection), typeof(OpportunityRadioButton),
                new FrameworkPropertyMetadata(OperateDirection.Forward));

        public SymbolPair SymbolPair
        {
            get { return (SymbolPair)GetValue(SymbolPairProperty); }
            set { SetValue(SymbolPairProperty, value); }
        }

        public static readonly DependencyProperty SymbolPairProperty =
            DependencyProperty.Register("SymbolPair", typeof(SymbolPair), typeof(OpportunityRadioButton),
                new FrameworkPropertyMetadata(null));

        public OpportunityInfo OpportunityInfo
        {
            get { return (OpportunityInfo)GetValue(OpportunityInfoProperty); }
            set { SetValue(OpportunityInfoProperty, value); }
        }

        public static readonly DependencyProperty OpportunityInfoProperty =
            DependencyProperty.Register("OpportunityInfo", typeof(OpportunityInfo), typeof(OpportunityRadioButton),
                new FrameworkPropertyMetadata(null, (o, e) =>
                {
                    var radio = o as OpportunityRadioButton;
                    if (radio != null)
                    {
                        radio.Refresh();
                    }
                }));

        public OpportunityRadioButton()
        {
            IsChecked = false;
        }

        protected override void OnChecked(RoutedEventArgs e)
        {
            base.OnChecked(e);
            Refresh();
        }

        private void Refresh()
        {
            // Unchecked buttons and a missing OpportunityInfo write nothing, so an existing choice
            // is not overwritten.
            if (IsChecked == true && OpportunityInfo != null)
            {
                OpportunityInfo.Direction = Direction;
                OpportunityInfo.OperateSymbolPair = SymbolPair;
            }
        }
    }

    public class OpportunityInfo
    {
        internal OpportunityInfo()
        {
        }

        public SymbolPair OperateSymbolPair
        {
            get;
            set;
        }

        public OperateDirection Direction
        {
            get;
            set;
        }
    }
}
