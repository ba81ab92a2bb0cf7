using System;
using System.Globalization;
using System.Windows.Data;
using Encryption;

namespace Cubic.BankSecuritiesTransferWindow
{
    /// <summary>
    /// ConfirmTransfer hands its passwords on Base64-encoded (DefaultWindow decodes them before the
    /// AES step); this binds them to the plain text of the password boxes.
    /// </summary>
    public class Base64PasswordConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var text = value as string;
            return string.IsNullOrEmpty(text) ? string.Empty : EncryptManager.GetEncryptUtil(EncryptAlgorithms.Base64).Decrypt(text);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var text = value as string;
            return string.IsNullOrEmpty(text) ? string.Empty : EncryptManager.GetEncryptUtil(EncryptAlgorithms.Base64).Encrypt(text);
        }
    }
}
