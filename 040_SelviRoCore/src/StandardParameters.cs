/*
 * Exposes the app's font family names, looked up in the current application's resources, and two
 * keyboard presets that differ only in sentence capitalization.
 */
using Xamarin.Forms;

namespace SelviRo.Core
{
    public class FontFamily
    {
        /// <summary>
        /// Each getter looks the key up on every access, so Application.Current must exist first
        /// and a missing key throws.
        /// </summary>
        public static string Bold => (string)Application.Current.Resources["AppFontFamily-Bold"];
        public static string Italic => (string)Application.Current.Resources["AppFontFamily-Italic"];
        public static string BoldItalic => (string)Application.Current.Resources["AppFontFamily-BoldItalic"];
        public static string Regular => (string)Application.Current.Resources["AppFontFamily"];
    }

    public static class Keyboards
    {
        public static Keyboard AutoCapitalization { get; }
        public static Keyboard Default { get; }

        static Keyboards()
        {
            Default = Keyboard.Create(KeyboardFlags.CapitalizeNone);
            AutoCapitalization = Keyboard.Create(KeyboardFlags.CapitalizeSentence);
        }
    }
}
