using System;

namespace RaltaLia.Settings
{
    /// <summary>
    /// Handler of an item's SettingsChanged event; the sender is the Setting that owns the item.
    /// </summary>
    public delegate void SettingsHandler(object sender, SettingEventArgs args);

    public class SettingEventArgs : EventArgs
    {
        public SettingEventArgs(SettingItem setting)
        {
            Setting = setting;
        }

        /// <summary>
        /// The item whose value was set.
        /// </summary>
        public SettingItem Setting { get; }
    }
}
