/*
 * Wraps a PasswordBox so its text can be bound. Typing copies box.Password into Password. Every
 * change of Password, whether from typing or from a binding, runs OnPasswordChanged. That handler
 * writes the text back into the box when it differs and recomputes EncryptPassword, so the box and
 * both properties stay in step.
 */
using System.Windows;
using System.Windows.Controls;
using Encryption;

namespace Cubic.CommonComponents
{
    /// <summary>
    /// Password entry. Password is the typed text; EncryptPassword is that text encrypted with 082's
    /// AES (the form the logon window stores and sends, and that callers decrypt).
    /// </summary>
    public class PasswordControl : UserControl
    {
        public static readonly DependencyProperty PasswordProperty = DependencyProperty.Register("Password", typeof(string), typeof(PasswordControl),
            new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnPasswordChanged));

        public static readonly DependencyProperty EncryptPasswordProperty = DependencyProperty.Register("EncryptPassword", typeof(string), typeof(PasswordControl),
            new FrameworkPropertyMetadata(string.Empty));

        private readonly PasswordBox box = new PasswordBox();

        public PasswordControl()
        {
            Content = box;
            box.PasswordChanged += (s, e) => Password = box.Password;
        }

        public string Password
        {
            get { return (string)GetValue(PasswordProperty); }
            set { SetValue(PasswordProperty, value); }
        }

        /// <summary>Follows Password; empty while no password is typed.</summary>
        public string EncryptPassword
        {
            get { return (string)GetValue(EncryptPasswordProperty); }
            set { SetValue(EncryptPasswordProperty, value); }
        }

        private static void OnPasswordChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = (PasswordControl)d;
            // A null set through a binding counts as empty, so the box is cleared and
            // EncryptPassword becomes empty rather than an encryption of nothing.
            string text = (string)e.NewValue ?? string.Empty;
            // The comparison ends the echo: setting box.Password raises PasswordChanged, which
            // sets Password to the same text, and an unchanged dependency value raises no further
            // callback.
            if (control.box.Password != text) control.box.Password = text;
            control.EncryptPassword = text.Length == 0 ? string.Empty : EncryptManager.GetEncryptUtil(EncryptAlgorithms.AES).Encrypt(text);
        }

        /// <summary>
        /// The new modifier hides UIElement.Focus only for callers holding a PasswordControl
        /// reference, who get the caret in the inner box; through a base-class reference the
        /// control's own Focus runs instead.
        /// </summary>
        public new bool Focus()
        {
            return box.Focus();
        }

        public void SelectAll()
        {
            box.SelectAll();
        }
    }
}
