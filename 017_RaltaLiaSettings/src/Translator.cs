using System;
using System.Collections.Generic;
using System.Reflection;
using System.Resources;

namespace RaltaLia.Settings
{
    /// <summary>
    /// Reads the texts named by Translation attributes. A resource is looked up in the assembly
    /// declaring the attribute, then in every loaded assembly; null when resource or key is missing.
    /// </summary>
    internal static class Translator
    {
        internal const string OwnStrings = "RaltaLia.Settings.Resources.Translation.Strings";

        private static readonly Dictionary<string, ResourceManager> managers = new Dictionary<string, ResourceManager>();

        internal static string GetString(Assembly assembly, string baseName, string key)
        {
            if (baseName == null || key == null)
                return null;
            ResourceManager manager = GetManager(assembly, baseName);
            if (manager == null)
                return null;
            try
            {
                return manager.GetString(key);
            }
            catch (MissingManifestResourceException)
            {
                return null;
            }
        }

        private static ResourceManager GetManager(Assembly assembly, string baseName)
        {
            lock (managers)
            {
                if (managers.TryGetValue(baseName, out ResourceManager manager))
                    return manager;
                Assembly owner = HasResource(assembly, baseName) ? assembly : null;
                if (owner == null)
                {
                    foreach (Assembly loaded in AppDomain.CurrentDomain.GetAssemblies())
                    {
                        if (HasResource(loaded, baseName))
                        {
                            owner = loaded;
                            break;
                        }
                    }
                }
                if (owner == null)
                    return null;
                manager = new ResourceManager(baseName, owner);
                managers.Add(baseName, manager);
                return manager;
            }
        }

        private static bool HasResource(Assembly assembly, string baseName)
        {
            return !assembly.IsDynamic && assembly.GetManifestResourceInfo(baseName + ".resources") != null;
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
