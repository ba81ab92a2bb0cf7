/*
 * A label that pulses while IsHasChance is true: opacity runs from 0.3 to 1.0 and back, 400 ms
 * each way, so one full pulse takes 800 ms and repeats forever. Both a change of IsHasChance and
 * every render call SetAnimation, which restarts the pulse or removes it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace PairsTradingWindow.Control
{
    public class ChanceLabel: Label
    {
        //设置是否可投资圆点背景色
        public bool IsHasChance
        {
            get { return (bool)GetValue(IsHasChanceProperty); }
            set
            {
                SetValue(IsHasChanceProperty, value);
            }
        }

        /// <summary>
        /// The callback starts or stops the pulse as soon as the value changes, without waiting for
        /// the next render.
        /// </summary>
        public static readonly DependencyProperty IsHasChanceProperty = DependencyProperty.Register("IsHasChance", typeof(bool), typeof(ChanceLabel), new PropertyMetadata(false, (sender, e) => 
        {
            var chanceLabel = sender as ChanceLabel;
            if (chanceLabel != null) {
                chanceLabel.SetAnimation();
            }
        }));
        private readonly ContentControl child = new ContentControl();

        public ChanceLabel()
        {
          
}

        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);
            SetAnimation();
        }

        void SetAnimation()
        {
            if (IsHasChance)
            {
                DoubleAnimation da = new DoubleAnimation();
                da.From = 0.3;
                da.To = 1.0;
                da.AutoReverse = true;
                da.RepeatBehavior = RepeatBehavior.Forever;

                //set your duration
                da.Duration = TimeSpan.FromMilliseconds(400);

                //apply animation.
                this.BeginAnimation(OpacityProperty, da);
            }
            else {
                // Passing null removes the animation, so Opacity returns to its base value instead
                // of staying at a mid-pulse level.
                this.BeginAnimation(OpacityProperty, null); 
            }
        }
    }
}
