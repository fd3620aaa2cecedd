/*
 * Converts grid values for setting properties: enum properties get translated member texts and a
 * drop-down limited to the item's allowed values, and any other property type is handed to its own
 * TypeDescriptor converter. Each override first asks GetOtherConverter, which takes the property
 * type from the constructor or else from the grid context. It only falls through to the enum logic
 * when that type is an enum or unknown. ItemOf finds the SettingItem behind a context;
 * GetStandardValues uses it here, and NumberText uses it for validation.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using RaltaLia.Settings.ValueConverters;

namespace RaltaLia.Settings
{
    /// <summary>
    /// Shows enum members by their translated texts and offers the item's allowed values. For a
    /// property that is not an enum it behaves as the type's own converter.
    /// </summary>
    public class EnumerationConverter : TypeConverter
    {
        /// <summary>
        /// Fixed enum type from the second constructor; when null, the type comes from the
        /// context's property descriptor.
        /// </summary>
        private readonly Type type;

        public EnumerationConverter()
        {
        }

        public EnumerationConverter(Type type)
        {
            this.type = type;
        }

        private Type GetPropertyType(ITypeDescriptorContext context)
        {
            return type ?? context?.PropertyDescriptor?.PropertyType;
        }

        /// <summary>
        /// The converter of a non-enum property; null for an enum.
        /// </summary>
        private TypeConverter GetOtherConverter(ITypeDescriptorContext context)
        {
            Type propertyType = GetPropertyType(context);
            // Null both for an enum and when no type can be found, so both cases take the enum
            // path in the overrides.
            return propertyType == null || propertyType.IsEnum ? null : TypeDescriptor.GetConverter(propertyType);
        }

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return GetOtherConverter(context)?.GetStandardValuesSupported(context) ?? true;
        }

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            // For enums the list is exclusive, so the grid lets the user pick only listed members.
            return GetOtherConverter(context)?.GetStandardValuesExclusive(context) ?? true;
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            TypeConverter other = GetOtherConverter(context);
            if (other != null)
                return other.GetStandardValues(context);
            Type enumType = GetPropertyType(context);
            // A missing or empty allowed list falls back to every member of the enum.
            object[] allowed = ItemOf(context)?.AllowedEnumValues;
            // Each value is converted to the enum by number, so an int 1 and another enum's member
            // of value 1 both become this enum's member 1. Distinct then drops aliases sharing a
            // number, and sorting is numeric: allowed {2, 0, 2} gives members 0 and 2 in that
            // order.
            var values = (allowed != null && allowed.Length > 0 ? allowed : Enum.GetValues(enumType).Cast<object>())
                .Select(value => ValueConverter.ChangeType(value, enumType))
                .Distinct()
                .OrderBy(value => Convert.ToDecimal(value))
                .ToArray();
            return new StandardValuesCollection(values);
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            // Enums accept strings, which ConvertFrom maps back to members by their text or name.
            return GetOtherConverter(context)?.CanConvertFrom(context, sourceType) ?? (sourceType == typeof(string) || base.CanConvertFrom(context, sourceType));
        }

        /// <summary>
        /// Accepts a member's translated text or its name; a text shared by several members means
        /// the one offered in the drop-down.
        /// </summary>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            TypeConverter other = GetOtherConverter(context);
            if (other != null)
                return other.ConvertFrom(context, culture, value);
            Type enumType = GetPropertyType(context);
            if (!(value is string text) || enumType == null)
                return base.ConvertFrom(context, culture, value);
            // Only the typed text is trimmed; it must then equal a translated text exactly, case
            // included.
            text = text.Trim();
            // Drop-down members are tried before all enum names, so when several members share a
            // text the offered one is returned; member.ToString() gives one name per value, even
            // for aliases.
            foreach (string name in GetStandardValues(context).Cast<object>().Select(member => member.ToString()).Concat(Enum.GetNames(enumType)))
            {
                if (Translator.GetEnumText(enumType, name) == text)
                    return Enum.Parse(enumType, name);
            }
            // When no text matched, the input is parsed as a member name or number, and Enum.Parse
            // throws ArgumentException for anything else.
            return Enum.Parse(enumType, text);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            TypeConverter other = GetOtherConverter(context);
            if (other != null)
                return other.ConvertTo(context, culture, value, destinationType);
            // Enum values show as their translated text; every other destination goes to the base
            // converter.
            if (value is Enum member && destinationType == typeof(string))
                return member.GetTranslatedText();
            return base.ConvertTo(context, culture, value, destinationType);
        }

        /// <summary>
        /// The item being edited, from the grid's descriptor or by name from the edited Setting.
        /// </summary>
        internal static SettingItem ItemOf(ITypeDescriptorContext context)
        {
            // The grid's own descriptors carry their item directly.
            if (context?.PropertyDescriptor is SettingPropertyDescriptor descriptor)
                return descriptor.Item;
            // Other contexts find the item by property name; no match yields null, which leaves
            // NumberText unclamped and the enum drop-down unrestricted.
            if (context?.Instance is Setting setting && context.PropertyDescriptor != null)
                return setting.Items.FirstOrDefault(item => item.Name == context.PropertyDescriptor.Name);
            return null;
        }
    }
}
