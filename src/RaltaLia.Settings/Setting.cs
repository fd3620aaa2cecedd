using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;

namespace RaltaLia.Settings
{
    /// <summary>
    /// Base of all settings. Each public property is reached by name as a SettingItem, and a
    /// PropertyGrid bound to a Setting shows the visible items with their translated texts.
    /// </summary>
    public class Setting : ICustomTypeDescriptor
    {
        /// <summary>
        /// Built on first access, so subclass constructors and setters may already use the indexer.
        /// </summary>
        private List<SettingItem> items;
        private Dictionary<string, SettingItem> itemsByName;
        private readonly Dictionary<int, Dictionary<SettingItem, object>> savedSlots = new Dictionary<int, Dictionary<SettingItem, object>>();

        public SettingItem this[string name]
        {
            get
            {
                BuildItems();
                return itemsByName[name];
            }
        }

        /// <summary>
        /// Raised after an item's value, visibility, read-only flag or allowed values change, so a
        /// grid showing this setting can refresh.
        /// </summary>
        public event EventHandler Changed;

        internal IList<SettingItem> Items
        {
            get
            {
                BuildItems();
                return items;
            }
        }

        private void BuildItems()
        {
            if (items != null)
                return;
            items = new List<SettingItem>();
            itemsByName = new Dictionary<string, SettingItem>();
            foreach (PropertyInfo property in GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (property.GetIndexParameters().Length > 0)
                    continue;
                SettingItem item = new SettingItem(this, property);
                items.Add(item);
                itemsByName.Add(item.Name, item);
            }
        }

        internal void OnChanged()
        {
            Changed?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Sends one value to the hardware; called after every value set through an item.
        /// </summary>
        public virtual void WriteSetting(string name)
        {
        }

        public virtual void WriteAllSettings()
        {
        }

        /// <summary>
        /// Keeps the writable values in memory under the slot number.
        /// </summary>
        public void SaveSettings(int slot)
        {
            savedSlots[slot] = Items.Where(item => item.Property.GetSetMethod() != null).ToDictionary(item => item, item => item.Value);
        }

        /// <summary>
        /// Restores the values saved under the slot through the items, so listeners see each change.
        /// </summary>
        public void LoadSettings(int slot)
        {
            if (!savedSlots.TryGetValue(slot, out Dictionary<SettingItem, object> saved))
                return;
            foreach (KeyValuePair<SettingItem, object> entry in saved)
            {
                if (!Equals(entry.Key.Value, entry.Value))
                    entry.Key.Value = entry.Value;
            }
        }

        /// <summary>
        /// Reads a setting written by SaveXml; null when the file is missing, empty or unreadable.
        /// </summary>
        public static Setting LoadXml(string path, Type type)
        {
            try
            {
                if (!File.Exists(path) || new FileInfo(path).Length == 0)
                    return null;
                using (FileStream stream = File.OpenRead(path))
                    return (Setting)new XmlSerializer(type).Deserialize(stream);
            }
            catch (InvalidOperationException)
            {
                return null;
            }
            catch (IOException)
            {
                return null;
            }
            catch (UnauthorizedAccessException)
            {
                return null;
            }
        }

        public static void SaveXml(string path, Setting setting)
        {
            using (StreamWriter writer = new StreamWriter(path, false))
                new XmlSerializer(setting.GetType()).Serialize(writer, setting);
        }

        #region ICustomTypeDescriptor

        AttributeCollection ICustomTypeDescriptor.GetAttributes() => TypeDescriptor.GetAttributes(this, true);
        string ICustomTypeDescriptor.GetClassName() => TypeDescriptor.GetClassName(this, true);
        string ICustomTypeDescriptor.GetComponentName() => TypeDescriptor.GetComponentName(this, true);
        TypeConverter ICustomTypeDescriptor.GetConverter() => TypeDescriptor.GetConverter(this, true);
        EventDescriptor ICustomTypeDescriptor.GetDefaultEvent() => TypeDescriptor.GetDefaultEvent(this, true);
        PropertyDescriptor ICustomTypeDescriptor.GetDefaultProperty() => null;
        object ICustomTypeDescriptor.GetEditor(Type editorBaseType) => TypeDescriptor.GetEditor(this, editorBaseType, true);
        EventDescriptorCollection ICustomTypeDescriptor.GetEvents() => TypeDescriptor.GetEvents(this, true);
        EventDescriptorCollection ICustomTypeDescriptor.GetEvents(Attribute[] attributes) => TypeDescriptor.GetEvents(this, attributes, true);
        PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties() => GetItemDescriptors();
        PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties(Attribute[] attributes) => GetItemDescriptors();
        object ICustomTypeDescriptor.GetPropertyOwner(PropertyDescriptor pd) => this;

        /// <summary>
        /// One descriptor per visible item, translated now so a language switch shows on the next
        /// refresh. Categories get a rank prefix of zero-width spaces, so the grid's alphabetical
        /// sort keeps their categoryOrder.
        /// </summary>
        private PropertyDescriptorCollection GetItemDescriptors()
        {
            List<SettingItem> visible = Items.Where(item => item.Visible).ToList();
            List<int> orders = visible.Select(item => item.Translation?.CategoryOrder ?? 0).Distinct().OrderBy(order => order).ToList();
            return new PropertyDescriptorCollection(visible.Select(item =>
                (PropertyDescriptor)new SettingPropertyDescriptor(item, CategoryPrefix(orders.IndexOf(item.Translation?.CategoryOrder ?? 0), orders.Count))).ToArray());
        }

        private static string CategoryPrefix(int rank, int count)
        {
            return new string('\u200B', count - 1 - rank);
        }

        #endregion
    }
}
