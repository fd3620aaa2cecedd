/*
 * Parses and formats float, long and int settings for the grid. Each converter sends string input
 * to NumberText.Parse and formats only a value of its own exact type to string through
 * NumberText.Format; anything else goes to the framework's base converter. Both helpers look up
 * the item through EnumerationConverter.ItemOf, and its Validation attribute supplies the clamp
 * range and the display format.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using RaltaLia.Settings.ValueConverters;

namespace RaltaLia.Settings
{
    /// <summary>
    /// Numbers shown with the item's Validation format in the current culture; typed text may use
    /// ',' or '.' as decimal mark and spaces between digits, and is clamped to the range.
    /// </summary>
    internal static class NumberText
    {
        internal static object Parse(ITypeDescriptorContext context, object value, Type type)
        {
            // Spaces are removed and commas become dots, so "1 234,5" becomes "1234.5".
            string text = ((string)value).Replace(" ", "").Replace(',', '.');
            // Parsed as decimal in the invariant culture, so '.' is the only decimal mark;
            // NumberStyles.Float also allows a sign and an exponent.
            object number = decimal.Parse(text, NumberStyles.Float, CultureInfo.InvariantCulture);
            ValidationAttribute validation = EnumerationConverter.ItemOf(context)?.Validation;
            // The clamp runs on the decimal before conversion, so an entry outside the range lands
            // on the nearer bound. Converting to int or long then rounds halves to even: "2.5"
            // gives 2 and "3.5" gives 4.
            return ValueConverter.ChangeType(validation == null ? number : validation.Clamp(number), type);
        }

        internal static string Format(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            string format = EnumerationConverter.ItemOf(context)?.Validation?.Format;
            // Without an item or a Validation attribute the format is null, which gives the type's
            // general format; Trim strips any spaces the format leaves at the ends.
            return ((IFormattable)value).ToString(format, culture).Trim();
        }
    }

    public class FloatTypeConverter : SingleConverter
    {
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value) =>
            value is string ? NumberText.Parse(context, value, typeof(float)) : base.ConvertFrom(context, culture, value);

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType) =>
            value is float && destinationType == typeof(string) ? NumberText.Format(context, culture, value) : base.ConvertTo(context, culture, value, destinationType);
    }

    public class LongTypeConverter : Int64Converter
    {
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value) =>
            value is string ? NumberText.Parse(context, value, typeof(long)) : base.ConvertFrom(context, culture, value);

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType) =>
            value is long && destinationType == typeof(string) ? NumberText.Format(context, culture, value) : base.ConvertTo(context, culture, value, destinationType);
    }

    public class IntTypeConverter : Int32Converter
    {
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value) =>
            value is string ? NumberText.Parse(context, value, typeof(int)) : base.ConvertFrom(context, culture, value);

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType) =>
            value is int && destinationType == typeof(string) ? NumberText.Format(context, culture, value) : base.ConvertTo(context, culture, value, destinationType);
    }
}
