using System;
using System.Collections.Generic;
using System.Reflection;
using System.Resources;

namespace RaltaLia.Settings
{
    /// <summary>
    /// Reads the texts named by Translation attributes from the resource in the assembly declaring
    /// the attribute; null when the key is missing.
    /// </summary>
    internal static class Translator
    {
        internal const string OwnStrings = "RaltaLia.Settings.Resources.Translation.Strings";

        private static readonly Dictionary<string, ResourceManager> managers = new Dictionary<string, ResourceManager>();

        internal static string GetString(Assembly assembly, string baseName, string key)
        {
            ResourceManager manager;
            lock (managers)
            {
                if (!managers.TryGetValue(baseName, out manager))
                    managers.Add(baseName, manager = new ResourceManager(baseName, assembly));
            }
            return manager.GetString(key);
        }

        /// <summary>
        /// The text of an enum member: its resource text, or its name with underscores shown as
        /// spaces ("_50_mV" gives "50 mV").
        /// </summary>
        internal static string GetEnumText(Type enumType, string memberName)
        {
            FieldInfo field = enumType.GetField(memberName, BindingFlags.Public | BindingFlags.Static);
            if (field == null)
                return memberName;
            TranslationAttribute translation = field.GetCustomAttribute<TranslationAttribute>();
            string text = translation == null ? null : GetString(enumType.Assembly, translation.ResourceBaseName, translation.NameKey);
            return text ?? memberName.Replace('_', ' ').Trim();
        }
    }

    public static class EnumLocalization
    {
        public static string GetTranslatedText(this Enum value)
        {
            return Translator.GetEnumText(value.GetType(), value.ToString());
        }
    }
}
