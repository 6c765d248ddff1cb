/*
 * Value converters for XAML bindings, each mapping a bound value, mostly a bool, to a visibility
 * flag, an image or a colour. Values are tested with "is true", so null or a non-bool value takes
 * the false branch. Apart from InvertedBoolConverter, every ConvertBack throws
 * NotSupportedException, so these converters fit one-way bindings only; a two-way binding that
 * writes back through them would throw.
 */
using System;
using System.Globalization;
using IxraTia.Sante.Commons;
using Xamarin.Forms;

namespace IxraTia.Sante.ValueConverters
{
    /// <summary>
    /// Visible only when the bound text is not empty.
    /// </summary>
    public class EmptyStringToVisibilityConverter : IValueConverter
    {
        /// <summary>
        /// Null and any non-string value both make "as" give null, so the element is hidden.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => !string.IsNullOrEmpty(value as string);

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }

    public class BoolToCheckImageConverter : IValueConverter
    {
        /// <summary>
        /// Builds a new file image source on each conversion. True picks checkOk.png; false, null
        /// or anything else picks checkKo.png.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => ImageSource.FromFile(value is true ? "checkOk.png" : "checkKo.png");

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }

    /// <summary>
    /// The bar under an open tab is green; the others have none.
    /// </summary>
    public class TabOpenBackgroundColorConverter : IValueConverter
    {
        /// <summary>
        /// Constants.Green is a shared colour, so every open tab shows the same shade.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => value is true ? Constants.Green : Color.Transparent;

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }

    /// <summary>
    /// An open tab's title is dark blue; the others are grey.
    /// </summary>
    public class TabOpenTextColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => value is true ? Constants.DarkBlue : Constants.LightGray;

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }

    public class BoolToPasswordVisibilityImageConverter : IValueConverter
    {
        /// <summary>
        /// True picks passwordhidden.png; false or null picks passwordvisible.png.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => ImageSource.FromFile(value is true ? "passwordhidden.png" : "passwordvisible.png");

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }

    public class InvertedBoolConverter : IValueConverter
    {
        /// <summary>
        /// A null value converts to true.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => !(value is true);

        /// <summary>
        /// The mapping is the same in both directions, so this converter can serve a two-way
        /// binding.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => !(value is true);
    }

    /// <summary>
    /// A card button is green while there is a card to go to, grey otherwise.
    /// </summary>
    public class TpCardButtonColorConverter : IValueConverter
    {
        /// <summary>
        /// Any value that is not the boolean true, including null, gives the grey.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => value is true ? Constants.Green : Constants.LightGray;

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }
}
