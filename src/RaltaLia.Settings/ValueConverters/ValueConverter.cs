using System;
using System.ComponentModel;
using System.Globalization;

namespace RaltaLia.Settings.ValueConverters
{
    /// <summary>
    /// Conversions applied when a value is written into a setting of another type: numbers into
    /// numbers, numbers or enums into enums by number, text through the type's converter.
    /// </summary>
    public static class ValueConverter
    {
        public static object ChangeType(object value, Type type)
        {
            if (value == null || type.IsInstanceOfType(value))
                return value;
            if (value is string text)
                return type.IsEnum ? Enum.Parse(type, text) : TypeDescriptor.GetConverter(type).ConvertFromInvariantString(text);
            if (type.IsEnum)
                return Enum.ToObject(type, Convert.ToInt64(value, CultureInfo.InvariantCulture));
            return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }
    }
}
