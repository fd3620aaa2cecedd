namespace RaltaLia.Instrument.IxbeRa
{
    using System;
    using System.ComponentModel;
    using RaltaLia.App;
    using RaltaLia.Instrument;
    using RaltaLia.Settings;
    using RaltaLia.Instrument.IxbeRa.Properties;

    public class OscilloscopeForm : InstrumentForm
    {
        protected bool printedPanel;
        protected OscilloscopeGraphicPanel panel;
        protected SettingPanel settingPanel;
        protected SettingPanel colorSettingPanel;

        protected const int SAVEDCOLOR = 1;
        protected const int SAVEDBLACKANDWHITE = 2;

        /// <summary>
        /// Constructeur par défaut. 
        /// </summary>
        public OscilloscopeForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Constructor capable d'instancier une fenêtre ActiveX.
        /// </summary>
        /// <param name="hParent">le handle de la fenêtre parent.</param>
        public OscilloscopeForm(IntPtr hParent)
            : base(hParent)
        {
            InitializeComponent();
            System.Reflection.Assembly assembly = typeof(OscilloscopeForm).Assembly;
            string resourceName = "RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings";
            this.settingPanel = new SettingPanel(assembly, resourceName, "OscilloscopeSettings");
            this.settingPanels.Add(this.settingPanel);

            this.colorSettingPanel = new SettingPanel(assembly, resourceName, "OscilloscopeColorSettings");
            this.settingPanels.Add(this.colorSettingPanel);

            this.panel = new OscilloscopeGraphicPanel();
        }

        //Create the Black and White color scheme in 2 memory setting (1 : color scheme in memory, 2 : blak and white settings in memory)
        protected void CreateBlackAndWhiteSettings()
        {
            OscilloscopeColorSettings settings = Instrument.Current.GetSetting<OscilloscopeColorSettings>();
            if (settings is OscilloscopeColorSettings)
            {
                settings.SaveSettings(SAVEDCOLOR);

                settings.BackColor = System.Drawing.Color.White;
                settings.AxisColor = System.Drawing.Color.Black;
                settings.Cursor1Color = System.Drawing.Color.Black;
                settings.Cursor2Color = System.Drawing.Color.Black;
                settings.ExtColor = System.Drawing.Color.Black;
                settings.GridColor = System.Drawing.Color.Silver;
                settings.LastAcq1Color = System.Drawing.Color.Black;
                settings.LastAcq2Color = System.Drawing.Color.Black;
                settings.MathColor = System.Drawing.Color.Black;
                settings.Mem1Ch1Color = System.Drawing.Color.Black;
                settings.Mem1Ch2Color = System.Drawing.Color.Black;
                settings.Mem2Ch1Color = System.Drawing.Color.Black;
                settings.Mem2Ch2Color = System.Drawing.Color.Black;
                settings.XyColor = System.Drawing.Color.Black;

                settings.SaveSettings(SAVEDBLACKANDWHITE);
                settings.LoadSettings(SAVEDCOLOR);
            }
        }

        /// <summary>
        /// On Load Event. 
        /// </summary>
        /// <param name="e">Instance containing the event data.</param>
        protected override void OnLoad(EventArgs e)
        {
            if (this.DesignMode)
            {
                return;
            }

            this.panel.Show(this.dockPanel, WeifenLuo.WinFormsUI.Docking.DockState.Document);

            this.settingPanel.PropertyGrid.HelpVisible = false;
            this.settingPanel.Text = Resources.Translation.Strings.OscilloscopeSettings;
            this.settingPanel.DockAreas = WeifenLuo.WinFormsUI.Docking.DockAreas.Float
                                                    | WeifenLuo.WinFormsUI.Docking.DockAreas.DockLeft
                                                    | WeifenLuo.WinFormsUI.Docking.DockAreas.DockRight
                                                    | WeifenLuo.WinFormsUI.Docking.DockAreas.DockTop
                                                    | WeifenLuo.WinFormsUI.Docking.DockAreas.DockBottom;
            this.settingPanel.InitGrid(Instrument.Current.GetSetting<OscilloscopeSettings>());
            this.settingPanel.Show(this.dockPanel, WeifenLuo.WinFormsUI.Docking.DockState.DockLeft);

            this.colorSettingPanel.PropertyGrid.HelpVisible = false;
            this.colorSettingPanel.Text = Resources.Translation.Strings.OscilloscopeColorSettings;
            this.colorSettingPanel.DockAreas = WeifenLuo.WinFormsUI.Docking.DockAreas.Float
                                                    | WeifenLuo.WinFormsUI.Docking.DockAreas.DockLeft
                                                    | WeifenLuo.WinFormsUI.Docking.DockAreas.DockRight
                                                    | WeifenLuo.WinFormsUI.Docking.DockAreas.DockTop
                                                    | WeifenLuo.WinFormsUI.Docking.DockAreas.DockBottom;
            this.colorSettingPanel.InitGrid(Instrument.Current.GetSetting<OscilloscopeColorSettings>());
            this.colorSettingPanel.Show(this.dockPanel, WeifenLuo.WinFormsUI.Docking.DockState.Float);
            this.colorSettingPanel.Hide();
            this.CreateBlackAndWhiteSettings();

            base.OnLoad(e);
        }

        /// <summary>
        /// Raises the <see cref="E:PrintPage" /> event.
        /// </summary>
        /// <param name="sender">The <see cref="PrintDocument" /> used to print the current page.</param>
        /// <param name="e">The <see cref="PrintPageEventArgs" /> instance containing the event data.</param>
        protected override void OnPrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {

            OscilloscopeColorSettings colors = Instrument.Current.GetSetting<OscilloscopeColorSettings>();
            System.Drawing.SolidBrush drawBrush = new System.Drawing.SolidBrush(System.Drawing.Color.Black);
            System.Drawing.RectangleF marginBounds;
            if (((e.Graphics.VisibleClipBounds.Width > e.PageBounds.Width)
                || (e.Graphics.VisibleClipBounds.Height > e.PageBounds.Height)))
            {
                marginBounds = new System.Drawing.RectangleF(e.MarginBounds.Left, e.MarginBounds.Top, e.MarginBounds.Width, e.MarginBounds.Height);
            }
            else
            {
                marginBounds = new System.Drawing.RectangleF(e.MarginBounds.Left, e.MarginBounds.Top, e.Graphics.VisibleClipBounds.Width - e.MarginBounds.Left, e.Graphics.VisibleClipBounds.Height - e.MarginBounds.Top);
            }
            
            string line = "";
            System.Drawing.Font printFont = new System.Drawing.Font("LVSoft", 30, System.Drawing.FontStyle.Regular);

            //Print logo
            System.Drawing.Image img = Properties.Resources.zalleviaLogo;
            float ratio_image = ((float)img.Width / (float)img.Height);
            float hauteur = 150 / ratio_image;

            e.Graphics.DrawImage(img, (marginBounds.Width - (img.Width + 20)), 25, 150, hauteur);

            colors.SaveSettings(SAVEDCOLOR);
            colors.LoadSettings(SAVEDBLACKANDWHITE);

            //Print the scope print
            int MarginBetweenElement = 15;
            if((marginBounds.Width > marginBounds.Height))
            {

                //if the dosplay haven't currently already printed
                if(this.printedPanel)
                {
                    this.panel.PrintData(e.Graphics, new System.Drawing.Point(100, (25 + (int)e.Graphics.MeasureString(line, printFont).Height + 25)));
                    e.HasMorePages = false;
                    this.printedPanel = false;
                } 
                else
                {
                    int display_height = (int)marginBounds.Height - ((int)(25 + e.Graphics.MeasureString(line, printFont).Height + 25 + (2 * MarginBetweenElement)));

                    this.panel.PrintScopeGraphicPanel(e, new System.Drawing.Point(MarginBetweenElement, (int)(25 + e.Graphics.MeasureString(line, printFont).Height + 25)), new System.Drawing.Size((int)((display_height) * (4.0f / 3.0f)), display_height));
                    e.HasMorePages = true;
                    this.printedPanel = true;
                }
            } 
            else
            {
                this.panel.PrintScopeGraphicPanel(e, new System.Drawing.Point(MarginBetweenElement, (int)(25 + e.Graphics.MeasureString(line, printFont).Height + 25)), new System.Drawing.Size((int)(marginBounds.Width - (2 * MarginBetweenElement)), (int)((marginBounds.Width - (2 * MarginBetweenElement)) * (3.0f / 4.0f))));
                this.panel.PrintData(e.Graphics, new System.Drawing.Point(57, ((int)(25 + e.Graphics.MeasureString(line, printFont).Height + 25 + (int)((marginBounds.Width - (2 * MarginBetweenElement)) * (3.0f / 4.0f)) + 25))));
                e.HasMorePages = false;
            }

            colors.LoadSettings(SAVEDCOLOR);
            drawBrush.Dispose();
            printFont.Dispose();

        }

        /// <summary>
        /// Raises the <see cref="E:ItemOpening" /> event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        protected override void OnItemOpening(object sender, EventArgs e)
        {
            if (sender is System.Windows.Forms.ToolStripItem && (sender as System.Windows.Forms.ToolStripItem).Tag is string && ((sender as System.Windows.Forms.ToolStripItem).Tag as string) == "View")
            {
                this.setting1MenuItem.Checked = !this.settingPanel.IsHidden;
                this.setting2MenuItem.Checked = !this.colorSettingPanel.IsHidden;
            }
        } 

        /// <summary>
        /// Raises the <see cref="E:ItemClick" /> event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        protected override void OnItemClick(object sender, System.Windows.Forms.ToolStripItemClickedEventArgs e)
        {
            if (e.ClickedItem.Tag is string)
            {
                switch (e.ClickedItem.Tag as string)
                {
                    case "View.Setting1":
                        this.setting1MenuItem.Checked = !this.setting1MenuItem.Checked;
                        if (this.setting1MenuItem.Checked)
                        {
                            this.settingPanel.Show();
                        }
                        else
                        {
                            this.settingPanel.Hide();
                        }

                        return;

                    case "View.Setting2":
                        this.setting2MenuItem.Checked = !this.setting2MenuItem.Checked;
                        if (this.setting2MenuItem.Checked)
                        {
                            this.colorSettingPanel.Show();
                        }
                        else
                        {
                            this.colorSettingPanel.Hide();
                        }

                        return;

                    case "Tools.Memory1":
                        this.panel.StoreMemory(Memories.Memory1);
                        return;

                    case "Tools.Memory2":
                        this.panel.StoreMemory(Memories.Memory2);
                        return;
                }

                base.OnItemClick(sender, e);
            }
        }

        /// <summary>
        /// Override Translate : apply the change of language in the view.
        /// </summary>
        public override void Translate()
        {
            base.Translate();
            this.panel.Translate();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
        }               

        /// <summary>
        /// Sets a value indicating whether [pre acq triggered].
        /// </summary>
        /// <value><c>true</c> if [pre acq triggered]; otherwise, <c>false</c>.</value>
        public bool PreAcqTriggered
        {
            get
            {
                return this.panel.PreAcqTriggered;
            }
            set
            {
                this.panel.PreAcqTriggered = value;
            }
        }

        public SettingPanel SettingPanel
        {
            get
            {
                return settingPanel;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Méthode nécessaire pour la prise en charge du concepteur - ne modifiez pas
        /// le contenu de cette méthode avec l'éditeur de code.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OscilloscopeForm));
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
            // toolStripPanel1
            // 
            resources.ApplyResources(this.toolStripPanel1, "toolStripPanel1");
            // 
            // OscilloscopeForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMenus = true;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.MemoryMenus = true;
            this.MenuPrint = true;
            this.Name = "OscilloscopeForm";
            this.RefreshMenus = true;
            this.ResKeySetting1 = "MenuSetting1";
            this.ResKeySetting2 = "MenuSetting2";
            this.ResourceObject = "RaltaLia.Instrument.IxbeRa.Resources.Translation.Strings";
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
