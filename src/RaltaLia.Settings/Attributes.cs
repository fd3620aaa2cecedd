using System;

namespace RaltaLia.Settings
{
    /// <summary>
    /// Resource keys of a property (category, display name, description) or of an enum member
    /// (its text). The resource is a ResourceManager base name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class TranslationAttribute : Attribute
    {
        public TranslationAttribute(string resourceBaseName, string key)
        {
            ResourceBaseName = resourceBaseName;
            NameKey = key;
        }

        public TranslationAttribute(string resourceBaseName, string categoryKey, string nameKey, string descriptionKey)
            : this(resourceBaseName, 0, categoryKey, nameKey, descriptionKey)
        {
        }

        /// <summary>
        /// Categories with a lower categoryOrder are shown first.
        /// </summary>
        public TranslationAttribute(string resourceBaseName, int categoryOrder, string categoryKey, string nameKey, string descriptionKey)
        {
            ResourceBaseName = resourceBaseName;
            CategoryOrder = categoryOrder;
            CategoryKey = categoryKey;
            NameKey = nameKey;
            DescriptionKey = descriptionKey;
        }

        public string ResourceBaseName { get; }
        public int CategoryOrder { get; }
        public string CategoryKey { get; }
        public string NameKey { get; }
        public string DescriptionKey { get; }
    }

    /// <summary>
    /// Marks a property whose value may be reloaded.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ReloadableAttribute : Attribute
    {
        public ReloadableAttribute(bool reloadable)
        {
        }
    }

    /// <summary>
    /// Coarse and fine increments of a numeric property.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class StepAttribute : Attribute
    {
        public StepAttribute(object coarse, object fine)
        {
        }
    }

    /// <summary>
    /// Range and display format of a numeric property. The bounds are compared as numbers whatever
    /// their type, so a range may exceed the declared type.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ValidationAttribute : Attribute
    {
        public ValidationAttribute(Type type, object min, object max, string format)
        {
            Min = min;
            Max = max;
            Format = format;
        }

        public ValidationAttribute(Type type, object min, object max, string format, bool loopStep)
            : this(type, min, max, format)
        {
        }

        public object Min { get; }
        public object Max { get; }
        public string Format { get; }
        public bool LoopStep { get; set; }

        /// <summary>
        /// The value, or the nearer bound converted to the value's type when it lies outside.
        /// </summary>
        internal object Clamp(object value)
        {
            double v = Convert.ToDouble(value);
            if (v < Convert.ToDouble(Min))
                return ValueConverters.ValueConverter.ChangeType(Min, value.GetType());
            if (v > Convert.ToDouble(Max))
                return ValueConverters.ValueConverter.ChangeType(Max, value.GetType());
            return value;
        }
    }
}
