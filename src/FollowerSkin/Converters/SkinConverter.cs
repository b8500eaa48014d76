/*
 * Turns a string key into a skin value read from SkinSettings: solid brushes for button colors,
 * doubles for button size, and gradient colors picked by SkinClass.AppType. It serves WPF bindings
 * as a one-way converter, and code through the static Color helper.
 */
#region Using Directives

using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;

using Flow.Core;

#endregion

namespace FollowerSkin.Converters
{
    /// <summary>
    /// SkinConverter
    /// </summary>
    public class SkinConverter : IValueConverter
    {
        /// <summary>
        /// Only "GradientStart" and "GradientEnd" give a Color, so other keys make the cast fail.
        /// </summary>
        public static Color Convert(string parameter)
        {
            return (Color)new SkinConverter().Convert(null, null, parameter, null);
        }
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The parameter is cast to string, so a non-string parameter throws, while a null or
            // unknown key returns null. Color strings are parsed again on each call.
            if ((string)parameter == "ButtonBackground") return new SolidColorBrush((Color)ColorConverter.ConvertFromString(SkinSettings.ColorButtonBackground));
            if ((string)parameter == "ButtonBorder") return new SolidColorBrush((Color)ColorConverter.ConvertFromString(SkinSettings.ColorButtonBorder));
            if ((string)parameter == "ButtonHeight") return System.Convert.ToDouble(SkinSettings.IntButtonHeight);
            if ((string)parameter == "ButtonWidth") return System.Convert.ToDouble(SkinSettings.IntButtonWidth);
            // VoIP apps get the VoIP gradient and every other app type gets the Player gradient.
            if ((string)parameter == "GradientStart") return SkinClass.AppType == GlobalDefinitions.AppTypes.VoIP ? (Color)ColorConverter.ConvertFromString(SkinSettings.ColorMainWinGradiantVoIPStart) : (Color)ColorConverter.ConvertFromString(SkinSettings.ColorMainWinGradiantPlayerStart);
            if ((string)parameter == "GradientEnd") return SkinClass.AppType == GlobalDefinitions.AppTypes.VoIP ? (Color)ColorConverter.ConvertFromString(SkinSettings.ColorMainWinGradiantVoIPEnd) : (Color)ColorConverter.ConvertFromString(SkinSettings.ColorMainWinGradiantPlayerEnd);
            else
                return null;
        }

        /// <summary>
        /// Returning null means a binding can't write a value back to the settings.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
        #endregion
    }
}
