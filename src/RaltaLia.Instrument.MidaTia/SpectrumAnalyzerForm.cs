/*
 * Hosts a spectrum analyzer window that docks a graphic panel as the document and two
 * property-grid panels for the analyzer settings and the color settings, both fed from
 * Instrument.Current. Menu handlers toggle the panels' visibility and store traces into two
 * memories on the graphic panel. On load the color settings are copied into a black-and-white
 * variant kept in save slot 2, while slot 1 restores the on-screen colors. Printing loads slot 2
 * for each page and reloads the screen colors at the end. Landscape pages put the graph and the
 * data on two pages, tracked by printedPanel, and portrait pages put both on one.
 */
using RaltaLia.Settings;
using RaltaLia.App;
using RaltaLia.Instrument;
using RaltaLia.Instrument.MidaTia.Resources.Translation;
using RaltaLia.Instrument.MidaTia.Resources;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using WeifenLuo.WinFormsUI.Docking;
using System.Drawing.Printing;

namespace RaltaLia.Instrument.MidaTia
{
     public class SpectrumAnalyzerForm : InstrumentForm
    {
        // ******************************************************************
 
        protected bool printedPanel;
        /// <summary>
        /// Graphic panel shown as the dock document; it receives the memory commands and draws both
        /// the graph and the data table when printing.
        /// </summary>
        protected SpectrumAnalyzerGraphicPanel panel;
        protected SettingPanel settingPanel;
        protected SettingPanel colorSettingPanel;
        /// <summary>
        /// Slot numbers passed to SaveSettings and LoadSettings. OnPrintPage uses the same slots.
        /// </summary>
        protected const int SAVEDCOLOR = 1;
        protected const int SAVEDBLACKANDWHITE = 2;

        public SpectrumAnalyzerForm()
        {
            // design time
            InitializeComponent();
        }
        
        /// <summary>
        /// Run-time constructor; only this one creates the panels, so the parameterless designer
        /// constructor leaves them null.
        /// </summary>
        public SpectrumAnalyzerForm(IntPtr hParent) : base(hParent)
        {
            // run time
            InitializeComponent();

            Assembly assembly = typeof(SpectrumAnalyzerForm).Assembly;
            string path = "RaltaLia.Instrument.MidaTia.Resources.Translation.Strings";
            // Both panels take their titles and texts from the Strings resource in this assembly
            // and are added to the base's settingPanels list.
            settingPanel = new SettingPanel(assembly, path, "SpectrumAnalyzerSettings");
            this.settingPanels.Add(settingPanel);
            colorSettingPanel = new SettingPanel(assembly, path, "SpectrumAnalyzerColorSettings");
            this.settingPanels.Add(colorSettingPanel);
            panel = new SpectrumAnalyzerGraphicPanel();
        }

        // ******************************************************************

        public override void Translate()
        {
            base.Translate();
            // Replaces the Font scaling mode set in InitializeComponent once the base translation
            // has run.
            this.AutoScaleMode = AutoScaleMode.Inherit;
        }

        // ******************************************************************
        protected void CreateBlackAndWhiteSettings()
        {
            SpectrumAnalyzerColorSettings colorSettings = Instrument.Current.GetSetting<SpectrumAnalyzerColorSettings>();
            if (colorSettings != null)
            {
                // Slot 1 keeps the user's colors while they are overwritten, and slot 2 receives
                // the black-and-white set; reloading slot 1 leaves the screen colors unchanged.
                // OnPrintPage relies on slot 2 being filled here, and nothing is saved when
                // GetSetting returns null.
                colorSettings.SaveSettings(SAVEDCOLOR);
                colorSettings.BackColor = Color.White;
                colorSettings.AxisColor = Color.Black;
                colorSettings.Cursor1Color = Color.Black;
                colorSettings.Cursor2Color = Color.Black;

                colorSettings.GridColor = Color.Silver;
                colorSettings.Memory1Color = Color.Black;
                colorSettings.Memory2Color = Color.Black;
                colorSettings.SaveSettings(SAVEDBLACKANDWHITE);
                colorSettings.LoadSettings(SAVEDCOLOR);
            }
        }
        
        // ******************************************************************

        protected override void OnItemOpening(object sender, System.EventArgs e)
        {
            if (sender is ToolStripItem &&
                ((ToolStripItem)sender).Tag is string &&
                (string)((ToolStripItem)sender).Tag == "View")
            {
                // Check marks are read back from the panels' IsHidden state each time the View
                // menu opens, rather than kept from the last click.
                this.setting1MenuItem.Checked = !this.settingPanel.IsHidden;
                this.setting2MenuItem.Checked = !this.colorSettingPanel.IsHidden;
            }
        }

        // ******************************************************************

        protected override void OnItemClick(object sender, ToolStripItemClickedEventArgs e)
        {
            // Items whose Tag is not a string are ignored entirely, without reaching the base
            // handler.
            if( e.ClickedItem.Tag is string)
            {
                switch( (string) e.ClickedItem.Tag)
                {
                    case "View.Setting1":
                        
                        // The check mark is flipped first, and its new state then decides whether
                        // the panel is shown or hidden.
                        setting1MenuItem.Checked = !setting1MenuItem.Checked;
                        if (this.setting1MenuItem.Checked == true)
                            this.settingPanel.Show();
                        else
                            this.settingPanel.Hide();
                        break;

                    case "View.Setting2":
                        setting2MenuItem.Checked = !setting2MenuItem.Checked;
                        if (this.setting2MenuItem.Checked == true)
                            this.colorSettingPanel.Show();
                        else
                            this.colorSettingPanel.Hide();
                        break;
                    case "Tools.Memory1":
                        // Memory1 and Memory2 are held by the graphic panel; any other tag falls
                        // through to the base handler.
                        panel.StoreMemory(Memories.Memory1);
                        break;
                    case "Tools.Memory2":
                        panel.StoreMemory(Memories.Memory2);
                        break;
                    default:
                        base.OnItemClick(sender, e);
                        break;
                }
            }
        }

        // ******************************************************************

        protected override void OnLoad(EventArgs e)
        {
            // Designer instances have no panels, so loading stops here, before base.OnLoad.
            if (this.DesignMode)
                return;
           
            // The graphic panel fills the document area before the setting panels dock around it.
            panel.Show(this.dockPanel, DockState.Document);

            #region load setting panel
            settingPanel.PropertyGrid.HelpVisible = false;
            this.settingPanel.Text = Strings.SpectrumAnalyzerSettings;
            this.settingPanel.DockAreas = DockAreas.Float | DockAreas.DockLeft | DockAreas.DockTop | DockAreas.DockRight | DockAreas.DockBottom;
            this.settingPanel.InitGrid(Instrument.Current.GetSetting<SpectrumAnalyzerSettings>());
            this.settingPanel.Show(this.dockPanel, DockState.DockLeft);
            #endregion.

            #region load color settings panel
            colorSettingPanel.PropertyGrid.HelpVisible = false;
            this.colorSettingPanel.Text = Strings.SpectrumAnalyzerColorSettings;
            this.colorSettingPanel.DockAreas = DockAreas.Float | DockAreas.DockLeft | DockAreas.DockTop | DockAreas.DockRight | DockAreas.DockBottom;
            this.colorSettingPanel.InitGrid(Instrument.Current.GetSetting<SpectrumAnalyzerColorSettings>());
            // The color panel is shown floating and then hidden at once, so it is attached to
            // dockPanel and can later be shown by View.Setting2, but it starts invisible.
            this.colorSettingPanel.Show(this.dockPanel, DockState.Float);
            this.colorSettingPanel.Hide();
            #endregion

            // Must run after the color grid is bound and before any printing, because OnPrintPage
            // loads slot 2.
            CreateBlackAndWhiteSettings();
            

            base.OnLoad(e);
        }

        protected override void OnPrintPage(object sender, PrintPageEventArgs e)
        {
            SpectrumAnalyzerColorSettings colorSetting = Instrument.Current.GetSetting<SpectrumAnalyzerColorSettings>();
            
            RectangleF marginBounds;
            // When the printer's clip area exceeds the page, the margin rectangle is used as is;
            // otherwise the area runs from the top-left margin to the clip edge. Example: a clip
            // of 850x1100 with margins at 100,100 gives a 750x1000 area, which the height test
            // below treats as portrait.
            if (e.Graphics.VisibleClipBounds.Width > e.PageBounds.Width || e.Graphics.VisibleClipBounds.Height > e.PageBounds.Height)
            { marginBounds = new RectangleF(e.MarginBounds.Left, e.MarginBounds.Top, e.MarginBounds.Width,e.MarginBounds.Height); }
            else { marginBounds = new RectangleF(e.MarginBounds.Left, e.MarginBounds.Top, e.Graphics.VisibleClipBounds.Width-e.MarginBounds.Left, e.Graphics.VisibleClipBounds.Height-e.MarginBounds.Top); }

            // Set up print fonts.
            string instrumentName = "";
            Font printFont = new Font("CyleMex", 30, FontStyle.Regular);

            // Draw the logo in the header.
            Image logo = Properties.Resources.zalleviaLogo;
            // The ratio is taken in floats, so the logo keeps its shape at 150 wide: a 250x100
            // logo is drawn 150x60, 20 from the right edge.
            float logoRatio = (float)logo.Width / logo.Height;
            float logoWidth = 150;
            float logoHeight = logoWidth / logoRatio;
            // The logo's right edge sits 20 inside the printable width, and its top is 25 from the
            // page top.
            e.Graphics.DrawImage(logo, marginBounds.Width - ( logoWidth + 20), 25, logoWidth, logoHeight);
            // Save the settings before putting them in B&W.
            colorSetting.SaveSettings(SAVEDCOLOR);
            // Load the B&W settings.
            colorSetting.LoadSettings(SAVEDBLACKANDWHITE);
            
            // Content starts below the header, at y = 25 + the measured height of instrumentName
            // in printFont + 25.
            int indent = 15;
            // Landscape splits over two pages. The first call prints the graph and requests
            // another page; the second prints the data and resets printedPanel, so the next print
            // job starts with the graph again.
            if (marginBounds.Width > marginBounds.Height)
            {
                if (printedPanel)
                {
                    panel.PrintData(e.Graphics, new Point(100, 25 + (int)e.Graphics.MeasureString(instrumentName, printFont).Height + 25));
                    e.HasMorePages = false;
                    printedPanel = false;
                }
                else 
                {
                    int frameHeight;
                    // Frame height is the printable height less the header offset and an indent
                    // above and below. The width follows at 4:3, so a 600-high frame is 800 wide.
                    frameHeight = (int)marginBounds.Height - (25 + (int)e.Graphics.MeasureString(instrumentName, printFont).Height + 25 + 2*indent);
                    panel.PrintSpectrumGraphicPanel(e, 
                        new Point(indent, 25 + (int)e.Graphics.MeasureString(instrumentName, printFont).Height + 25),
                        new Size((int)(frameHeight * 4.0f / 3.0f), frameHeight));

                    e.HasMorePages = true;
                    printedPanel = true;
                }            
            }
            else
            {
                // Portrait fits the graph and the data on one page. The graph spans the width less
                // two indents at 4:3, so a 750-wide area gives 720x540, and the data starts 25
                // below it at x 57.
                panel.PrintSpectrumGraphicPanel(e,
                    new Point(indent, 25 + (int)e.Graphics.MeasureString(instrumentName, printFont).Height + 25),
                    new Size((int)(marginBounds.Width - 2 * indent), (int)((marginBounds.Width - 2 * indent) * 3.0f / 4.0f)));
                panel.PrintData(e.Graphics, new Point(57, 25 + (int)e.Graphics.MeasureString(instrumentName, printFont).Height + 25 + (int)((marginBounds.Width - 2 * indent) * 3.0f / 4.0f) + 25));
                e.HasMorePages = false;
            }
            // Restores the on-screen colors saved at the start of this page, on each page call.
            colorSetting.LoadSettings(SAVEDCOLOR);
        }

        // ******************************************************************

        protected override void Dispose(bool disposing)
        {
            // components is the designer container; it is disposed only on explicit disposal.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        // ******************************************************************

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SpectrumAnalyzerForm));
            this.SuspendLayout();
            // 
            // dockPanel
            // 
            resources.ApplyResources(this.dockPanel, "dockPanel");
            // 
            // toolStripPanel2
            // 
            resources.ApplyResources(this.toolStripPanel2, "toolStripPanel2");
            // 
            // TopToolStripPanel
            // 
            resources.ApplyResources(this.TopToolStripPanel, "TopToolStripPanel");
            // 
            // RightToolStripPanel
            // 
            resources.ApplyResources(this.RightToolStripPanel, "RightToolStripPanel");
            // 
            // LeftToolStripPanel
            // 
            resources.ApplyResources(this.LeftToolStripPanel, "LeftToolStripPanel");
            // 
            // ContentPanel
            // 
            resources.ApplyResources(this.ContentPanel, "ContentPanel");
            // 
            // toolStripPanel1
            // 
            resources.ApplyResources(this.toolStripPanel1, "toolStripPanel1");
            // 
            // BottomToolStripPanel
            // 
            resources.ApplyResources(this.BottomToolStripPanel, "BottomToolStripPanel");
            // 
            // SpectrumAnalyzerForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMenus = true;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.MemoryMenus = true;
            this.MenuPrint = true;
            this.Name = "SpectrumAnalyzerForm";
            this.RefreshMenus = true;
            this.ResKeySetting1 = "MenuSetting1";
            this.ResKeySetting2 = "MenuSetting2";
            this.ResourceObject = "RaltaLia.Instrument.MidaTia.Resources.Translation.Strings";
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
