/*
 * Static helpers on the options window each forward one call, property read or property write to
 * the object passed in, but only when the two trailing integers XOR to a value fixed per method.
 * Any other pair makes the method loop forever without returning, so callers must pass a matching
 * pair. The methods share no state and need no call order.
 */
namespace Views
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using TelraRix.Definition;

    public partial class OptionsWindow : SizeRestoringWindow, System.Windows.Markup.IComponentConnector
    {
        /// <summary>
        /// Returns the assembly defining type when first XOR second is 87, for example 80 and 7,
        /// since 1010000 ^ 0000111 = 1010111.
        /// </summary>
        internal static System.Reflection.Assembly FindAssemblyOf(System.Type type, int first, int second)
        {
            switch (first ^ second)
            {
                case 87: { return System.Reflection.Assembly.GetAssembly(type); }
            }
            // Reached for every other pair, and the loop has no exit, so the caller hangs instead
            // of getting a value or an exception.
            while (true) { }
        }

        /// <summary>
        /// Subscribes handler to the binding's CanExecute event when the pair XORs to 105.
        /// </summary>
        internal static void AddCanExecuteHandler(System.Windows.Input.CommandBinding binding, System.Windows.Input.CanExecuteRoutedEventHandler handler, int first, int second)
        {
            switch (second ^ first)
            {
                case 105: { binding.CanExecute += handler; break; }
                default: { while (true) { } }
            }
        }

        /// <summary>
        /// For a pair XORing to 47, gives the zero-based position of the first match of character
        /// in text, or -1 when it is absent.
        /// </summary>
        internal static int IndexOfChar(string text, char character, int first, int second)
        {
            switch (first ^ second)
            {
                case 47: { return text.IndexOf(character); }
            }
            while (true) { }
        }

        internal static string GetHowOften(TelraRix.Definition.FormatEnding ending, int first, int second)
        {
            switch (second ^ first)
            {
                // Key 52.
                case 52: { return ending.HowOften; }
            }
            while (true) { }
        }

        internal static void SetOrientation(System.Windows.Controls.StackPanel panel, System.Windows.Controls.Orientation orientation, int first, int second)
        {
            switch (second ^ first)
            {
                // Key 107.
                case 107:
                {
                    panel.Orientation = orientation;
                    break;
                }
                default: { while (true) { } }
            }
        }

        internal static System.Globalization.NumberFormatInfo GetNumberFormat(System.Globalization.CultureInfo culture, int first, int second)
        {
            switch (first ^ second)
            {
                // Returns the culture's number formatting when the pair XORs to 39.
                case 39: { return culture.NumberFormat; }
            }
            while (true) { }
        }

        internal static void SetColumnValue(TelraRix.Definition.DefinitionColumn column, string value, int first, int second)
        {
            switch (second ^ first)
            {
                // Uses the same key, 87, as FindAssemblyOf, so one pair serves both.
                case 87: { column.Value = value; break; }
                default: { while (true) { } }
            }
        }

        internal static void SetColumnVisibility(Microsoft.Windows.Controls.DataGridColumn column, System.Windows.Visibility visibility, int first, int second)
        {
            switch (second ^ first)
            {
                // Key 17.
                case 17: { column.Visibility = visibility; break; }
                default: { while (true) { } }
            }
        }

        internal static void SetMaxStringContentLength(System.Xml.XmlDictionaryReaderQuotas quotas, int length, int first, int second)
        {
            switch (second ^ first)
            {
                case 15:
                {
                    // Key 15, which sets the quota that caps string content length.
                    quotas.MaxStringContentLength = length;
                    break;
                }
                default: { while (true) { } }
            }
        }

        internal static bool IsSuccess(TelraRix.Definition.PostRewardResponse response, int first, int second)
        {
            switch (first ^ second)
            {
                // Uses the same key, 76, as GetErrorMessage.
                case 76: { return response.Success; }
            }
            while (true) { }
        }

        internal static string[] ListSubKeys(Microsoft.Win32.RegistryKey key, int first, int second)
        {
            switch (first ^ second)
            {
                // Returns the names of the key's immediate subkeys when the pair XORs to 7.
                case 7: { return key.GetSubKeyNames(); }
            }
            while (true) { }
        }

        internal static string GetErrorMessage(TelraRix.Definition.PostPreOrderSubscriptionResponse response, int first, int second)
        {
            switch (first ^ second)
            {
                case 76: { return response.ErrorMessage; }
            }
            while (true) { }
        }
    }
}
