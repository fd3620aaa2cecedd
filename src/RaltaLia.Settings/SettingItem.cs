using System;
using System.ComponentModel;
using System.Reflection;
using RaltaLia.Settings.ValueConverters;

namespace RaltaLia.Settings
{
    /// <summary>
    /// One property of a Setting, reached by name through the Setting's indexer. Writing Value
    /// converts, clamps and stores the value, raises SettingsChanged, then lets the owner write it
    /// to the hardware.
    /// </summary>
    public class SettingItem
    {
        private readonly Setting owner;
        private bool visible;
        private bool readOnly;
        private object[] allowedEnumValues = new object[0];

        internal SettingItem(Setting owner, PropertyInfo property)
        {
            this.owner = owner;
            Property = property;
            visible = property.GetCustomAttribute<BrowsableAttribute>()?.Browsable ?? true;
            readOnly = (property.GetCustomAttribute<ReadOnlyAttribute>()?.IsReadOnly ?? false) || property.GetSetMethod() == null;
            DefaultValue = property.GetCustomAttribute<DefaultValueAttribute>()?.Value;
            Validation = property.GetCustomAttribute<ValidationAttribute>();
            Translation = property.GetCustomAttribute<TranslationAttribute>();
        }

        internal Setting Owner => owner;
        internal PropertyInfo Property { get; }
        internal ValidationAttribute Validation { get; }
        internal TranslationAttribute Translation { get; }

        public string Name => Property.Name;

        public object Value
        {
            get
            {
                return Property.GetValue(owner, null);
            }
            set
            {
                object converted = ValueConverter.ChangeType(value, Property.PropertyType);
                if (Validation != null && converted != null)
                    converted = Validation.Clamp(converted);
                Property.SetValue(owner, converted, null);
                SettingsChanged?.Invoke(owner, new SettingEventArgs(this));
                owner.WriteSetting(Name);
                owner.OnChanged();
            }
        }

        public bool Visible
        {
            get { return visible; }
            set
            {
                if (visible == value)
                    return;
                visible = value;
                owner.OnChanged();
            }
        }

        public bool ReadOnly
        {
            get { return readOnly; }
            set
            {
                if (readOnly == value)
                    return;
                readOnly = value;
                owner.OnChanged();
            }
        }

        /// <summary>
        /// Value the grid resets to; a value that differs from it is shown in bold.
        /// </summary>
        public object DefaultValue { get; set; }

        /// <summary>
        /// Values offered by the grid's drop-down; empty means all members.
        /// </summary>
        public object[] AllowedEnumValues
        {
            get { return allowedEnumValues; }
            set
            {
                allowedEnumValues = value;
                owner.OnChanged();
            }
        }

        public object CoarseStep { get; set; }
        public object FineStep { get; set; }

        public event SettingsHandler SettingsChanged;
    }
}
