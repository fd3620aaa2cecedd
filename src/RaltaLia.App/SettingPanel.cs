/*
 * Hosts a PropertyGrid in a dockable tab bound to one Setting, with a title looked up by key in a
 * ResourceManager. InitGrid moves the Changed subscription from the previous Setting to the new
 * one. OnSettingChanged turns each change into a grid refresh posted to the grid's thread, and
 * Dispose drops the subscription.
 */
using System;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using RaltaLia.Settings;
using WeifenLuo.WinFormsUI.Docking;

namespace RaltaLia.App
{
    /// <summary>
    /// A dockable property grid showing one Setting, kept up to date when the setting changes.
    /// </summary>
    public class SettingPanel : DockContent
    {
        private readonly ResourceManager resources;
        private readonly string titleResKey;
        private Setting setting;
        private bool refreshPending;

        public SettingPanel(Assembly resAsm, string resBaseName, string titleResKey)
        {
            resources = new ResourceManager(resBaseName, resAsm);
            this.titleResKey = titleResKey;
            PropertyGrid = new PropertyGrid { Dock = DockStyle.Fill, ToolbarVisible = false };
            Controls.Add(PropertyGrid);
            // HideOnClose makes closing the tab hide it instead of disposing it, so the panel and
            // its grid can be shown again.
            HideOnClose = true;
            Text = TabText = resources.GetString(titleResKey);
        }

        public PropertyGrid PropertyGrid { get; }

        /// <summary>
        /// Null is accepted: it clears the grid and leaves no subscription behind.
        /// </summary>
        public void InitGrid(Setting s)
        {
            if (setting != null)
                setting.Changed -= OnSettingChanged;
            setting = s;
            if (setting != null)
                setting.Changed += OnSettingChanged;
            PropertyGrid.SelectedObject = s;
        }

        public void Translate()
        {
            Text = TabText = resources.GetString(titleResKey);
            PropertyGrid.Refresh();
        }

        /// <summary>
        /// Changes come from any thread, and from the grid's own edits; the refresh runs later on
        /// the grid's thread, once for a burst of changes.
        /// </summary>
        private void OnSettingChanged(object sender, EventArgs e)
        {
            // Without a handle, BeginInvoke cannot be used, so the grid is refreshed on the
            // calling thread.
            if (!PropertyGrid.IsHandleCreated)
            {
                PropertyGrid.Refresh();
                return;
            }
            // Bursts are merged here. Five changes made before the posted refresh runs post only
            // one refresh. The flag is cleared before Refresh, so a change made during the refresh
            // posts another.
            if (refreshPending)
                return;
            refreshPending = true;
            try
            {
                PropertyGrid.BeginInvoke((MethodInvoker)delegate
                {
                    refreshPending = false;
                    PropertyGrid.Refresh();
                });
            }
            catch (InvalidOperationException)
            {
                // BeginInvoke throws this when the handle is gone; clearing the flag lets a later
                // change try again.
                refreshPending = false;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && setting != null)
                setting.Changed -= OnSettingChanged;
            base.Dispose(disposing);
        }
    }
}
