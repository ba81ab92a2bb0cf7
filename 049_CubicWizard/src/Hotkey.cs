/*
 * Models a keyboard shortcut as four modifier flags plus a WPF Key, read from and written as text
 * such as "Ctrl+Shift+F5". The string constructor sets each flag by substring search, parses the
 * key from the text after the last plus, then calls Validate. ToString returns empty when IsValid
 * is false. Equality and hashing compare only modifiers and key, not IsValid.
 */
using System;
using System.Linq;
using System.Windows.Input;

namespace Cubic.Wizard
{
    public class Hotkey
    {
        public bool Control { get; internal set; }
        public bool Shift { get; internal set; }
        public bool Alt { get; internal set; }
        public bool Windows { get; internal set; }
        public Key Key { get; set; }
        public bool IsValid { get; set; }

        public Hotkey() { }

        public Hotkey(string keys)
        {
            // Plain substring search, so a modifier is found in any position or order.
            Control = keys.Contains("Ctrl");
            Shift = keys.Contains("Shift");
            Alt = keys.Contains("Alt");
            Windows = keys.Contains("Windows");
            IsValid = true;
            // With no '+', index is -1 and the whole text is parsed as the key, so "F5" gives
            // Key.F5; if parsing fails, Key keeps its previous value.
            int index = keys.LastIndexOf('+');
            string key = keys.Substring(index + 1);
            Key k;
            if (Enum.TryParse(key, out k))
                Key = k;
            Validate();
        }

        public bool Validate()
        {
            // Any modifier makes the hotkey valid; a bare key counts only if it is Escape or falls
            // in the F1 to F24 range of the Key enum.
            IsValid = Control || Shift || Alt || Windows || Key == Key.Escape ||
                     ((Key >= Key.F1) && (Key <= Key.F24));
            return IsValid;
        }

        public override string ToString()
        {
            var result = string.Empty;
            if (!IsValid)
            {
                return result;
            }
            if (Control)
                result += "+Ctrl";
            if (Shift)
                result += "+Shift";
            if (Alt)
                result += "+Alt";
            if (Windows)
                result += "+Windows";

            result += "+" + Key;
            // Drops the leading '+' from the first append, so "+Ctrl+A" becomes "Ctrl+A".
            return result.Substring(1);
        }
        /// <summary>
        /// Shifting Key left four bits leaves the low four bits for the modifier flags.
        /// </summary>
        public override int GetHashCode() { return ((int)Key << 4) ^ (Control ? 1 : 0) ^ (Shift ? 2 : 0) ^ (Alt ? 4 : 0) ^ (Windows ? 8 : 0); }
        public override bool Equals(object obj) { return (this == (obj as Hotkey)); }
        public static bool operator ==(Hotkey left, Hotkey right)
        {
            if (object.ReferenceEquals(left, right)) { return true; }
            if (((object)left == null) || ((object)right == null)) { return false; }

            return ((left.Control == right.Control) && (left.Shift == right.Shift)
                     && (left.Alt == right.Alt) && (left.Windows == right.Windows)
                     && (left.Key == right.Key));
        }
        public static bool operator !=(Hotkey left, Hotkey right) { return (!(left == right)); }
    }
}
