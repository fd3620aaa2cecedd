/*
 * Builds a fixed-size modal dialog that shows each offered application as a large icon with its
 * localized name, plus a stand-alone checkbox and OK and Cancel buttons. OK, Enter or a
 * double-click on a selected item closes it with DialogResult.OK, after which Selection reports
 * the chosen AppInfo and the checkbox state.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace RaltaLia.App
{
    /// <summary>
    /// Lists the applications to start, with a choice to run without hardware.
    /// </summary>
    internal class AppSelectorForm : Form
    {
        private readonly ListView list = new ListView();
        private readonly CheckBox standAlone = new CheckBox();

        public AppSelectorForm(List<AppInfo> apps)
        {
            Text = "Select an application";
            StartPosition = FormStartPosition.CenterScreen;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new Size(360, 250);

            var images = new ImageList { ImageSize = new Size(32, 32), ColorDepth = ColorDepth.Depth32Bit };
            list.SetBounds(10, 10, 340, 170);
            list.LargeImageList = images;
            list.MultiSelect = false;
            list.HideSelection = false;
            foreach (AppInfo app in apps)
            {
                images.Images.Add(app.Image);
                // Each image is added just before its item, so Count - 1 is that item's icon
                // index, and the AppInfo is kept in Tag for Selection.
                list.Items.Add(new ListViewItem(app.Name, images.Images.Count - 1) { Tag = app });
            }
            // The first entry starts selected, so apps must hold at least one entry.
            list.Items[0].Selected = true;
            list.DoubleClick += (s, e) => { if (list.SelectedItems.Count > 0) DialogResult = DialogResult.OK; };

            standAlone.Text = "Run without hardware (stand-alone)";
            standAlone.SetBounds(10, 186, 340, 24);

            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            ok.SetBounds(194, 216, 75, 25);
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            cancel.SetBounds(275, 216, 75, 25);
            AcceptButton = ok;
            CancelButton = cancel;
            Controls.AddRange(new Control[] { list, standAlone, ok, cancel });
        }

        /// <summary>
        /// Null when no item is selected.
        /// </summary>
        public AppToStart Selection =>
            list.SelectedItems.Count == 0 ? null : new AppToStart((AppInfo)list.SelectedItems[0].Tag, standAlone.Checked);
    }
}
