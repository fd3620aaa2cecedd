/*
 * Adapts a SettingItem into a PropertyDescriptor for the grid. Attributes are fixed when the
 * descriptor is built: the property's own attributes are kept, except those that the item's state
 * and its Translation attribute replace, so Setting creates fresh descriptors to show changed
 * flags or a new language. Reads and writes go through SettingItem.Value, so grid edits get the
 * item's conversion, clamping, events and hardware write.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using RaltaLia.Settings.ValueConverters;

namespace RaltaLia.Settings
{
    /// <summary>
    /// What a PropertyGrid sees of one item: translated texts, the item's flags, the property's
    /// converter; values go through the item.
    /// </summary>
    internal class SettingPropertyDescriptor : PropertyDescriptor
    {
        public SettingPropertyDescriptor(SettingItem item, string categoryPrefix)
            : base(item.Name, GetAttributes(item, categoryPrefix))
        {
            Item = item;
        }

        public SettingItem Item { get; }

        private static Attribute[] GetAttributes(SettingItem item, string categoryPrefix)
        {
            // These six are dropped so that the versions added below, built from the item's
            // current state, are the only ones the grid sees.
            List<Attribute> attributes = item.Property.GetCustomAttributes(true).Cast<Attribute>()
                .Where(a => !(a is BrowsableAttribute || a is ReadOnlyAttribute || a is CategoryAttribute || a is DescriptionAttribute || a is DisplayNameAttribute || a is DefaultValueAttribute)).ToList();
            // The default is converted to the property type, so a string or number default matches
            // the value's type.
            if (item.DefaultValue != null)
                attributes.Add(new DefaultValueAttribute(GetDefault(item)));
            attributes.Add(new BrowsableAttribute(item.Visible));
            attributes.Add(new ReadOnlyAttribute(item.ReadOnly));
            TranslationAttribute translation = item.Translation;
            if (translation != null)
            {
                var assembly = item.Property.DeclaringType.Assembly;
                string category = Translator.GetString(assembly, translation.ResourceBaseName, translation.CategoryKey)
                    ?? (translation.CategoryKey.StartsWith("Category") ? translation.CategoryKey.Substring("Category".Length) : translation.CategoryKey);
                // The prefix from Setting keeps this category at its categoryOrder rank in the
                // grid's alphabetical sort.
                attributes.Add(new CategoryAttribute(categoryPrefix + category));
                attributes.Add(new DisplayNameAttribute(Translator.GetString(assembly, translation.ResourceBaseName, translation.NameKey) ?? item.Name));
                attributes.Add(new DescriptionAttribute(Translator.GetString(assembly, translation.ResourceBaseName, translation.DescriptionKey) ?? ""));
            }
            return attributes.ToArray();
        }

        public override Type ComponentType => Item.Owner.GetType();
        public override Type PropertyType => Item.Property.PropertyType;
        /// <summary>
        /// Read live from the item, unlike the ReadOnly attribute, which is fixed at construction.
        /// </summary>
        public override bool IsReadOnly => Item.ReadOnly;

        public override object GetValue(object component) => Item.Value;

        public override void SetValue(object component, object value)
        {
            Item.Value = value;
            // Runs after the item's own events, so descriptor listeners see the stored, clamped
            // value.
            OnValueChanged(component, EventArgs.Empty);
        }

        public override bool CanResetValue(object component) => !Item.ReadOnly && ShouldSerializeValue(component);

        /// <summary>
        /// Resets through SetValue, so a reset is converted, clamped and written to the hardware
        /// like any edit.
        /// </summary>
        public override void ResetValue(object component) => SetValue(component, GetDefault(Item));

        /// <summary>
        /// True when the value differs from the default, which the grid shows in bold.
        /// </summary>
        public override bool ShouldSerializeValue(object component)
        {
            if (Item.DefaultValue == null)
                return false;
            // The comparison is made after conversion: a default of int 0 on an OnOff property
            // becomes OnOff.Off and equals the value, whereas a boxed int would never equal the
            // enum.
            return !Equals(Item.Value, GetDefault(Item));
        }

        private static object GetDefault(SettingItem item)
        {
            return ValueConverter.ChangeType(item.DefaultValue, item.Property.PropertyType);
        }
    }
}
