/*
 * Builds two stacked repeat buttons in code and turns each click, including the repeats while a
 * button is held down, into a bubbling UpDown routed event that carries Increment or Decrement.
 * Because the event bubbles, an ancestor can handle it without a reference to this control. The
 * buttons cannot take focus, so clicking them leaves keyboard focus where it was.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace QuadeRia.Controls
{
    /// <summary>
    /// A pair of repeat buttons that raise the bubbling UpDownEvent, one step per click
    /// (012 OrderPriceToolBar steps its price on it).
    /// </summary>
    public class NumericUpDown : UserControl
    {
        public enum OpMode
        {
            Increment,
            Decrement
        }

        public delegate void RoutedUpDownEventHandler(object sender, RoutedUpDownEventArgs e);

        public class RoutedUpDownEventArgs : RoutedEventArgs
        {
            public RoutedUpDownEventArgs(RoutedEvent routedEvent, object source, NumericUpDown.OpMode opMode)
                : base(routedEvent, source)
            {
                OpMode = opMode;
            }

            public NumericUpDown.OpMode OpMode { get; private set; }

            /// <summary>
            /// Casts to the event's own delegate type, so handlers receive the typed arguments with
            /// their OpMode.
            /// </summary>
            protected override void InvokeEventHandler(System.Delegate genericHandler, object genericTarget)
            {
                ((RoutedUpDownEventHandler)genericHandler)(genericTarget, this);
            }
        }

        public static readonly RoutedEvent UpDownEvent = EventManager.RegisterRoutedEvent(
            "UpDown", RoutingStrategy.Bubble, typeof(RoutedUpDownEventHandler), typeof(NumericUpDown));

        public event RoutedUpDownEventHandler UpDown
        {
            add { AddHandler(UpDownEvent, value); }
            remove { RemoveHandler(UpDownEvent, value); }
        }

        public NumericUpDown()
        {
            var grid = new Grid();
            grid.RowDefinitions.Add(new RowDefinition());
            grid.RowDefinitions.Add(new RowDefinition());
            grid.Children.Add(CreateButton("▲", OpMode.Increment, 0));
            grid.Children.Add(CreateButton("▼", OpMode.Decrement, 1));
            Content = grid;
        }

        private RepeatButton CreateButton(string text, OpMode mode, int row)
        {
            var button = new RepeatButton { Content = text, FontSize = 6, Padding = new Thickness(0), Focusable = false };
            Grid.SetRow(button, row);
            // The mode is captured per button, so the top button always raises Increment and the
            // bottom one Decrement; the source is this control, not the button.
            button.Click += (s, e) => RaiseEvent(new RoutedUpDownEventArgs(UpDownEvent, this, mode));
            return button;
        }
    }
}
