using System;
using System.Globalization;
using System.Reflection;
using System.Resources;
using System.Text;
using System.Windows.Forms;

namespace RaltaLia.Windows.Forms
{
    /// <summary>Label used for the large readouts.</summary>
    public class LVLabel : Label
    {
    }

    /// <summary>Control operations that may be called from any thread; they run on the control's UI thread.</summary>
    public static class LVThreadSafe
    {
        private static void Run(Control c, Action action)
        {
            if (c.InvokeRequired)
            {
                c.BeginInvoke(action);
            }
            else
            {
                action();
            }
        }

        public static void Hide(Control c)
        {
            Run(c, c.Hide);
        }

        public static void Refresh(Control c)
        {
            Run(c, c.Refresh);
        }

        public static void SetText(this Control c, string text)
        {
            Run(c, () => c.Text = text);
        }

        /// <summary>
        /// Sets property propertyName of c to components[i] + the resource keys[i] of resType,
        /// concatenated over i.
        /// </summary>
        public static void SetPropertyFromResKey(Control c, Type resType, string[] keys, string[] components, string propertyName, CultureInfo culture)
        {
            ResourceManager manager = (ResourceManager)resType.GetProperty("ResourceManager", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null, null);
            StringBuilder text = new StringBuilder();
            for (int i = 0; i < keys.Length; i++)
            {
                text.Append(components[i]).Append(manager.GetString(keys[i], culture));
            }
            PropertyInfo property = c.GetType().GetProperty(propertyName);
            string result = text.ToString();
            Run(c, () => property.SetValue(c, result, null));
        }
    }
}
