using System.Windows.Controls;
using System.Windows.Input;

namespace QuadeRia.Controls
{
    /// <summary>
    /// Text box that tells whether its text was last edited from the keyboard (012 OrderPriceToolBar
    /// leaves a price the user is typing alone until it is committed and resets the flag).
    /// </summary>
    public class MaskedTextBox : TextBox
    {
        public bool IsKeyBoardEdit { get; set; }

        protected override void OnPreviewTextInput(TextCompositionEventArgs e)
        {
            IsKeyBoardEdit = true;
            base.OnPreviewTextInput(e);
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            if (e.Key == Key.Back || e.Key == Key.Delete)
            {
                IsKeyBoardEdit = true;
            }
            base.OnPreviewKeyDown(e);
        }
    }
}
