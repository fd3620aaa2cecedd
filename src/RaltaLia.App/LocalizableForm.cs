using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;

namespace RaltaLia.App
{
    /// <summary>
    /// A form that can apply its resources again for the current UI culture.
    /// </summary>
    public class LocalizableForm : Form
    {
        /// <summary>
        /// Reapplies the resources of this form's classes, from LocalizableForm down to the most
        /// derived one, then translates the LocalizableControls it holds.
        /// </summary>
        public virtual void Translate()
        {
            Localizer.ApplyResources(this, typeof(LocalizableForm));
            Localizer.TranslateChildren(this);
        }
    }

    /// <summary>
    /// A user control that translates itself when its form does.
    /// </summary>
    public class LocalizableControl : UserControl
    {
        public virtual void Translate()
        {
            Localizer.ApplyResources(this, typeof(LocalizableControl));
            Localizer.TranslateChildren(this);
        }
    }

    internal static class Localizer
    {
        public static void ApplyResources(Control target, Type stopAt)
        {
            Type[] chain = GetChain(target.GetType(), stopAt);
            foreach (Type type in chain)
            {
                if (type.Assembly.GetManifestResourceInfo(type.FullName + ".resources") == null)
                    continue;
                var resources = new ComponentResourceManager(type);
                resources.ApplyResources(target, "$this");
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = field.GetValue(target);
                    if (value is Control || value is ToolStripItem)
                        resources.ApplyResources(value, field.Name);
                }
            }
        }

        public static void TranslateChildren(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                if (child is LocalizableControl localizable)
                    localizable.Translate();
                else
                    TranslateChildren(child);
            }
        }

        private static Type[] GetChain(Type type, Type stopAt)
        {
            var chain = new System.Collections.Generic.List<Type>();
            for (; type != null && type != stopAt; type = type.BaseType)
                chain.Insert(0, type);
            return chain.ToArray();
        }
    }
}
