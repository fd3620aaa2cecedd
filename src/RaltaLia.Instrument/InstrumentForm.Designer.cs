namespace RaltaLia.Instrument
{
  partial class InstrumentForm
  {
    /// <summary>
    /// Variable nécessaire au concepteur.
    /// </summary>
    protected System.ComponentModel.IContainer components = null;
    protected System.Windows.Forms.StatusStrip statusStrip;
    protected System.Windows.Forms.ToolStrip refreshToolStrip;
    protected System.Windows.Forms.ToolStrip fileToolStrip;
    protected System.Windows.Forms.MenuStrip menuStrip;
    protected System.Windows.Forms.ToolStripMenuItem fileMenuItem;
    protected System.Windows.Forms.ToolStripMenuItem printMenuItem;
    protected System.Windows.Forms.ToolStripMenuItem printPreviewMenuItem;
    protected System.Windows.Forms.ToolStripSeparator separator1MenuItem;
    protected System.Windows.Forms.ToolStripMenuItem exitMenuItem;
    protected System.Windows.Forms.ToolStripMenuItem viewMenuItem;
    protected System.Windows.Forms.ToolStripMenuItem statusBarMenuItem;
    protected System.Windows.Forms.ToolStripSeparator separator2MenuItem;
    protected System.Windows.Forms.ToolStripMenuItem setting1MenuItem;
    protected System.Windows.Forms.ToolStripSeparator separator3MenuItem;
    protected System.Windows.Forms.ToolStripMenuItem refreshMenuItem;
    protected System.Windows.Forms.ToolStripMenuItem toolsMenuItem;
    protected System.Windows.Forms.ToolStripMenuItem optionsMenuItem;
    protected System.Windows.Forms.ToolStripMenuItem helpMenuItem;
    protected System.Windows.Forms.ToolStripMenuItem contentAndIndexMenuItem;
    protected WeifenLuo.WinFormsUI.Docking.DockPanel dockPanel;
    protected System.Windows.Forms.ToolStripPanel toolStripPanel2;
    protected System.Windows.Forms.ToolStripPanel TopToolStripPanel;
    protected System.Windows.Forms.ToolStripPanel RightToolStripPanel;
    protected System.Windows.Forms.ToolStripPanel LeftToolStripPanel;
    protected System.Windows.Forms.ToolStripContentPanel ContentPanel;
    protected System.Windows.Forms.ToolStripPanel toolStripPanel1;
    protected System.Windows.Forms.ToolStripPanel BottomToolStripPanel;
    protected System.Windows.Forms.ToolStripButton printToolButton;
    protected System.Windows.Forms.ToolStripButton refreshToolButton;
    protected System.Windows.Forms.ToolStripButton continuousToolButton;
    protected System.Windows.Forms.ToolStrip autoScaleToolStrip;
    protected System.Windows.Forms.ToolStripButton autoScaleToolButton;
    protected System.Windows.Forms.ToolStrip memoriesToolStrip;
    protected System.Windows.Forms.ToolStripButton mem1ToolButton;
    protected System.Windows.Forms.ToolStripButton mem2ToolButton;
    protected System.Windows.Forms.ToolStripMenuItem setting2MenuItem;
    protected System.Windows.Forms.ToolStripMenuItem setting3MenuItem;
    protected System.Windows.Forms.ToolStripMenuItem contRefreshMenuItem;
    protected System.Windows.Forms.ToolStripMenuItem printSetupMenuItem;
    protected System.Windows.Forms.ToolStripMenuItem autoScaleMenuItem;
    protected System.Windows.Forms.ToolStripMenuItem mem1MenuItem;
    protected System.Windows.Forms.ToolStripMenuItem mem2MenuItem;
    protected System.Windows.Forms.ToolStripSeparator separator5MenuItem;
    protected System.Windows.Forms.ToolStripSeparator separator4MenuItem;
    protected System.Windows.Forms.ToolStrip startStopToolStrip;
    protected System.Windows.Forms.ToolStripButton startToolButton;
    protected System.Windows.Forms.ToolStripButton stopToolButton;
    protected System.Windows.Forms.ToolStripSeparator separator6MenuItem;
    protected System.Windows.Forms.ToolStripMenuItem startMenuItem;
    protected System.Windows.Forms.ToolStripMenuItem stopMenuItem;
    protected System.Windows.Forms.ToolStripButton cancelToolButton;
    protected System.Windows.Forms.ToolStripMenuItem cancelMenuItem;
    private System.Windows.Forms.ToolStrip activateToolStrip;
    protected System.Windows.Forms.ToolStripButton activateToolStripButton;
    protected System.Windows.Forms.ToolStripSeparator separator7MenuItem;
    protected System.Windows.Forms.ToolStripMenuItem activateMenuItem;

    /// <summary>
    /// Nettoyage des ressources utilisées.
    /// </summary>
    /// <param name="disposing">true si les ressources managées doivent être supprimées ; sinon, false.</param>
    protected override void Dispose( bool disposing )
    {
      if( disposing && ( components != null ) )
      {
        components.Dispose();
      }
      base.Dispose( disposing );
    }

    #region Code généré par le Concepteur Windows Form

    /// <summary>
    /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
    /// le contenu de cette méthode avec l'éditeur de code.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( InstrumentForm ) );
      WeifenLuo.WinFormsUI.Docking.DockPanelSkin dockPanelSkin1 = new WeifenLuo.WinFormsUI.Docking.DockPanelSkin();
      WeifenLuo.WinFormsUI.Docking.AutoHideStripSkin autoHideStripSkin1 = new WeifenLuo.WinFormsUI.Docking.AutoHideStripSkin();
      WeifenLuo.WinFormsUI.Docking.DockPanelGradient dockPanelGradient1 = new WeifenLuo.WinFormsUI.Docking.DockPanelGradient();
      WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient1 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
      WeifenLuo.WinFormsUI.Docking.DockPaneStripSkin dockPaneStripSkin1 = new WeifenLuo.WinFormsUI.Docking.DockPaneStripSkin();
      WeifenLuo.WinFormsUI.Docking.DockPaneStripGradient dockPaneStripGradient1 = new WeifenLuo.WinFormsUI.Docking.DockPaneStripGradient();
      WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient2 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
      WeifenLuo.WinFormsUI.Docking.DockPanelGradient dockPanelGradient2 = new WeifenLuo.WinFormsUI.Docking.DockPanelGradient();
      WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient3 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
      WeifenLuo.WinFormsUI.Docking.DockPaneStripToolWindowGradient dockPaneStripToolWindowGradient1 = new WeifenLuo.WinFormsUI.Docking.DockPaneStripToolWindowGradient();
      WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient4 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
      WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient5 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
      WeifenLuo.WinFormsUI.Docking.DockPanelGradient dockPanelGradient3 = new WeifenLuo.WinFormsUI.Docking.DockPanelGradient();
      WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient6 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
      WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient7 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
      this.statusStrip = new System.Windows.Forms.StatusStrip();
      this.BottomToolStripPanel = new System.Windows.Forms.ToolStripPanel();
      this.TopToolStripPanel = new System.Windows.Forms.ToolStripPanel();
      this.refreshToolStrip = new System.Windows.Forms.ToolStrip();
      this.refreshToolButton = new System.Windows.Forms.ToolStripButton();
      this.continuousToolButton = new System.Windows.Forms.ToolStripButton();
      this.fileToolStrip = new System.Windows.Forms.ToolStrip();
      this.printToolButton = new System.Windows.Forms.ToolStripButton();
      this.menuStrip = new System.Windows.Forms.MenuStrip();
      this.fileMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.printMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.printPreviewMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.printSetupMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.separator1MenuItem = new System.Windows.Forms.ToolStripSeparator();
      this.exitMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.viewMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.statusBarMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.separator2MenuItem = new System.Windows.Forms.ToolStripSeparator();
      this.setting1MenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.setting2MenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.setting3MenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.separator3MenuItem = new System.Windows.Forms.ToolStripSeparator();
      this.refreshMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.contRefreshMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.separator6MenuItem = new System.Windows.Forms.ToolStripSeparator();
      this.startMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.stopMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.cancelMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.separator7MenuItem = new System.Windows.Forms.ToolStripSeparator();
      this.activateMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.toolsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.autoScaleMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.separator4MenuItem = new System.Windows.Forms.ToolStripSeparator();
      this.mem1MenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.mem2MenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.separator5MenuItem = new System.Windows.Forms.ToolStripSeparator();
      this.optionsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.helpMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.contentAndIndexMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.RightToolStripPanel = new System.Windows.Forms.ToolStripPanel();
      this.LeftToolStripPanel = new System.Windows.Forms.ToolStripPanel();
      this.ContentPanel = new System.Windows.Forms.ToolStripContentPanel();
      this.dockPanel = new WeifenLuo.WinFormsUI.Docking.DockPanel();
      this.toolStripPanel1 = new System.Windows.Forms.ToolStripPanel();
      this.activateToolStrip = new System.Windows.Forms.ToolStrip();
      this.activateToolStripButton = new System.Windows.Forms.ToolStripButton();
      this.autoScaleToolStrip = new System.Windows.Forms.ToolStrip();
      this.autoScaleToolButton = new System.Windows.Forms.ToolStripButton();
      this.memoriesToolStrip = new System.Windows.Forms.ToolStrip();
      this.mem1ToolButton = new System.Windows.Forms.ToolStripButton();
      this.mem2ToolButton = new System.Windows.Forms.ToolStripButton();
      this.startStopToolStrip = new System.Windows.Forms.ToolStrip();
      this.startToolButton = new System.Windows.Forms.ToolStripButton();
      this.stopToolButton = new System.Windows.Forms.ToolStripButton();
      this.cancelToolButton = new System.Windows.Forms.ToolStripButton();
      this.toolStripPanel2 = new System.Windows.Forms.ToolStripPanel();
      this.refreshToolStrip.SuspendLayout();
      this.fileToolStrip.SuspendLayout();
      this.menuStrip.SuspendLayout();
      this.toolStripPanel1.SuspendLayout();
      this.activateToolStrip.SuspendLayout();
      this.autoScaleToolStrip.SuspendLayout();
      this.memoriesToolStrip.SuspendLayout();
      this.startStopToolStrip.SuspendLayout();
      this.toolStripPanel2.SuspendLayout();
      this.SuspendLayout();
      // 
      // statusStrip
      // 
      resources.ApplyResources( this.statusStrip, "statusStrip" );
      this.statusStrip.ImageScalingSize = new System.Drawing.Size( 20, 20 );
      this.statusStrip.Name = "statusStrip";
      resources.ApplyResources( this.BottomToolStripPanel, "BottomToolStripPanel" );
      this.BottomToolStripPanel.Name = "BottomToolStripPanel";
      this.BottomToolStripPanel.Orientation = System.Windows.Forms.Orientation.Horizontal;
      this.BottomToolStripPanel.RowMargin = new System.Windows.Forms.Padding( 3, 0, 0, 0 );
      // 
      // TopToolStripPanel
      // 
      resources.ApplyResources( this.TopToolStripPanel, "TopToolStripPanel" );
      this.TopToolStripPanel.Name = "TopToolStripPanel";
      this.TopToolStripPanel.Orientation = System.Windows.Forms.Orientation.Horizontal;
      this.TopToolStripPanel.RowMargin = new System.Windows.Forms.Padding( 3, 0, 0, 0 );
      // 
      // refreshToolStrip
      // 
      resources.ApplyResources( this.refreshToolStrip, "refreshToolStrip" );
      this.refreshToolStrip.ImageScalingSize = new System.Drawing.Size( 20, 20 );
      this.refreshToolStrip.Items.AddRange( new System.Windows.Forms.ToolStripItem[] {
            this.refreshToolButton,
            this.continuousToolButton} );
      this.refreshToolStrip.Name = "refreshToolStrip";
      this.refreshToolStrip.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler( this.OnItemClick );
      // 
      // refreshToolButton
      // 
      this.refreshToolButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.refreshToolButton.Image = global::RaltaLia.Instrument.Properties.Resources.refresh;
      resources.ApplyResources( this.refreshToolButton, "refreshToolButton" );
      this.refreshToolButton.Name = "refreshToolButton";
      this.refreshToolButton.Tag = "View.Refresh";
      // 
      // continuousToolButton
      // 
      this.continuousToolButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.continuousToolButton.Image = global::RaltaLia.Instrument.Properties.Resources.cont_refresh;
      resources.ApplyResources( this.continuousToolButton, "continuousToolButton" );
      this.continuousToolButton.Name = "continuousToolButton";
      this.continuousToolButton.Tag = "View.ContinuousRefresh";
      // 
      // fileToolStrip
      // 
      resources.ApplyResources( this.fileToolStrip, "fileToolStrip" );
      this.fileToolStrip.ImageScalingSize = new System.Drawing.Size( 20, 20 );
      this.fileToolStrip.Items.AddRange( new System.Windows.Forms.ToolStripItem[] {
            this.printToolButton} );
      this.fileToolStrip.Name = "fileToolStrip";
      this.fileToolStrip.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler( this.OnItemClick );
      // 
      // printToolButton
      // 
      this.printToolButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.printToolButton.Image = global::RaltaLia.Instrument.Properties.Resources.print;
      resources.ApplyResources( this.printToolButton, "printToolButton" );
      this.printToolButton.Name = "printToolButton";
      this.printToolButton.Tag = "File.Print";
      // 
      // menuStrip
      // 
      resources.ApplyResources( this.menuStrip, "menuStrip" );
      this.menuStrip.ImageScalingSize = new System.Drawing.Size( 94, 18 );
      this.menuStrip.Items.AddRange( new System.Windows.Forms.ToolStripItem[] {
            this.fileMenuItem,
            this.viewMenuItem,
            this.toolsMenuItem,
            this.helpMenuItem} );
      this.menuStrip.Name = "menuStrip";
      this.menuStrip.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler( this.OnItemClick );
      // 
      // fileMenuItem
      // 
      this.fileMenuItem.DropDownItems.AddRange( new System.Windows.Forms.ToolStripItem[] {
            this.printMenuItem,
            this.printPreviewMenuItem,
            this.printSetupMenuItem,
            this.separator1MenuItem,
            this.exitMenuItem} );
      resources.ApplyResources( this.fileMenuItem, "fileMenuItem" );
      this.fileMenuItem.Name = "fileMenuItem";
      this.fileMenuItem.Tag = "File";
      this.fileMenuItem.DropDownOpening += new System.EventHandler( this.OnItemOpening );
      this.fileMenuItem.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler( this.OnItemClick );
      // 
      // printMenuItem
      // 
      resources.ApplyResources( this.printMenuItem, "printMenuItem" );
      this.printMenuItem.Name = "printMenuItem";
      this.printMenuItem.Tag = "File.Print";
      // 
      // printPreviewMenuItem
      // 
      resources.ApplyResources( this.printPreviewMenuItem, "printPreviewMenuItem" );
      this.printPreviewMenuItem.Name = "printPreviewMenuItem";
      this.printPreviewMenuItem.Tag = "File.PrintPreview";
      // 
      // printSetupMenuItem
      // 
      resources.ApplyResources( this.printSetupMenuItem, "printSetupMenuItem" );
      this.printSetupMenuItem.Name = "printSetupMenuItem";
      this.printSetupMenuItem.Tag = "File.PrintSetup";
      // 
      // separator1MenuItem
      // 
      this.separator1MenuItem.Name = "separator1MenuItem";
      resources.ApplyResources( this.separator1MenuItem, "separator1MenuItem" );
      // 
      // exitMenuItem
      // 
      resources.ApplyResources( this.exitMenuItem, "exitMenuItem" );
      this.exitMenuItem.Name = "exitMenuItem";
      this.exitMenuItem.Tag = "File.Exit";
      // 
      // viewMenuItem
      // 
      this.viewMenuItem.DropDownItems.AddRange( new System.Windows.Forms.ToolStripItem[] {
            this.statusBarMenuItem,
            this.separator2MenuItem,
            this.setting1MenuItem,
            this.setting2MenuItem,
            this.setting3MenuItem,
            this.separator3MenuItem,
            this.refreshMenuItem,
            this.contRefreshMenuItem,
            this.separator6MenuItem,
            this.startMenuItem,
            this.stopMenuItem,
            this.cancelMenuItem,
            this.separator7MenuItem,
            this.activateMenuItem} );
      resources.ApplyResources( this.viewMenuItem, "viewMenuItem" );
      this.viewMenuItem.Name = "viewMenuItem";
      this.viewMenuItem.Tag = "View";
      this.viewMenuItem.DropDownOpening += new System.EventHandler( this.OnItemOpening );
      this.viewMenuItem.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler( this.OnItemClick );
      // 
      // statusBarMenuItem
      // 
      resources.ApplyResources( this.statusBarMenuItem, "statusBarMenuItem" );
      this.statusBarMenuItem.Name = "statusBarMenuItem";
      this.statusBarMenuItem.Tag = "View.StatusBar";
      // 
      // separator2MenuItem
      // 
      this.separator2MenuItem.Name = "separator2MenuItem";
      resources.ApplyResources( this.separator2MenuItem, "separator2MenuItem" );
      // 
      // setting1MenuItem
      // 
      resources.ApplyResources( this.setting1MenuItem, "setting1MenuItem" );
      this.setting1MenuItem.Name = "setting1MenuItem";
      this.setting1MenuItem.Tag = "View.Setting1";
      // 
      // setting2MenuItem
      // 
      resources.ApplyResources( this.setting2MenuItem, "setting2MenuItem" );
      this.setting2MenuItem.Name = "setting2MenuItem";
      this.setting2MenuItem.Tag = "View.Setting2";
      // 
      // setting3MenuItem
      // 
      resources.ApplyResources( this.setting3MenuItem, "setting3MenuItem" );
      this.setting3MenuItem.Name = "setting3MenuItem";
      this.setting3MenuItem.Tag = "View.Setting3";
      // 
      // separator3MenuItem
      // 
      this.separator3MenuItem.Name = "separator3MenuItem";
      resources.ApplyResources( this.separator3MenuItem, "separator3MenuItem" );
      // 
      // refreshMenuItem
      // 
      resources.ApplyResources( this.refreshMenuItem, "refreshMenuItem" );
      this.refreshMenuItem.Name = "refreshMenuItem";
      this.refreshMenuItem.Tag = "View.Refresh";
      // 
      // contRefreshMenuItem
      // 
      resources.ApplyResources( this.contRefreshMenuItem, "contRefreshMenuItem" );
      this.contRefreshMenuItem.Name = "contRefreshMenuItem";
      this.contRefreshMenuItem.Tag = "View.ContinuousRefresh";
      // 
      // separator6MenuItem
      // 
      this.separator6MenuItem.Name = "separator6MenuItem";
      resources.ApplyResources( this.separator6MenuItem, "separator6MenuItem" );
      // 
      // startMenuItem
      // 
      resources.ApplyResources( this.startMenuItem, "startMenuItem" );
      this.startMenuItem.Name = "startMenuItem";
      this.startMenuItem.Tag = "View.Start";
      // 
      // stopMenuItem
      // 
      resources.ApplyResources( this.stopMenuItem, "stopMenuItem" );
      this.stopMenuItem.Name = "stopMenuItem";
      this.stopMenuItem.Tag = "View.Stop";
      // 
      // cancelMenuItem
      // 
      resources.ApplyResources( this.cancelMenuItem, "cancelMenuItem" );
      this.cancelMenuItem.Name = "cancelMenuItem";
      this.cancelMenuItem.Tag = "View.Cancel";
      // 
      // separator7MenuItem
      // 
      this.separator7MenuItem.Name = "separator7MenuItem";
      resources.ApplyResources( this.separator7MenuItem, "separator7MenuItem" );
      // 
      // activateMenuItem
      // 
      resources.ApplyResources( this.activateMenuItem, "activateMenuItem" );
      this.activateMenuItem.Name = "activateMenuItem";
      this.activateMenuItem.Tag = "View.Activate";
      // 
      // toolsMenuItem
      // 
      this.toolsMenuItem.DropDownItems.AddRange( new System.Windows.Forms.ToolStripItem[] {
            this.autoScaleMenuItem,
            this.separator4MenuItem,
            this.mem1MenuItem,
            this.mem2MenuItem,
            this.separator5MenuItem,
            this.optionsMenuItem} );
      resources.ApplyResources( this.toolsMenuItem, "toolsMenuItem" );
      this.toolsMenuItem.Name = "toolsMenuItem";
      this.toolsMenuItem.Tag = "Tools";
      this.toolsMenuItem.DropDownOpening += new System.EventHandler( this.OnItemOpening );
      this.toolsMenuItem.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler( this.OnItemClick );
      // 
      // autoScaleMenuItem
      // 
      resources.ApplyResources( this.autoScaleMenuItem, "autoScaleMenuItem" );
      this.autoScaleMenuItem.Name = "autoScaleMenuItem";
      this.autoScaleMenuItem.Tag = "Tools.AutoScale";
      // 
      // separator4MenuItem
      // 
      this.separator4MenuItem.Name = "separator4MenuItem";
      resources.ApplyResources( this.separator4MenuItem, "separator4MenuItem" );
      // 
      // mem1MenuItem
      // 
      resources.ApplyResources( this.mem1MenuItem, "mem1MenuItem" );
      this.mem1MenuItem.Name = "mem1MenuItem";
      this.mem1MenuItem.Tag = "Tools.Memory1";
      // 
      // mem2MenuItem
      // 
      resources.ApplyResources( this.mem2MenuItem, "mem2MenuItem" );
      this.mem2MenuItem.Name = "mem2MenuItem";
      this.mem2MenuItem.Tag = "Tools.Memory2";
      // 
      // separator5MenuItem
      // 
      this.separator5MenuItem.Name = "separator5MenuItem";
      resources.ApplyResources( this.separator5MenuItem, "separator5MenuItem" );
      // 
      // optionsMenuItem
      // 
      resources.ApplyResources( this.optionsMenuItem, "optionsMenuItem" );
      this.optionsMenuItem.Name = "optionsMenuItem";
      this.optionsMenuItem.Tag = "Tools.Options";
      // 
      // helpMenuItem
      // 
      this.helpMenuItem.DropDownItems.AddRange( new System.Windows.Forms.ToolStripItem[] {
            this.contentAndIndexMenuItem} );
      resources.ApplyResources( this.helpMenuItem, "helpMenuItem" );
      this.helpMenuItem.Name = "helpMenuItem";
      this.helpMenuItem.Tag = "Help";
      this.helpMenuItem.DropDownOpening += new System.EventHandler( this.OnItemOpening );
      this.helpMenuItem.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler( this.OnItemClick );
      // 
      // contentAndIndexMenuItem
      // 
      resources.ApplyResources( this.contentAndIndexMenuItem, "contentAndIndexMenuItem" );
      this.contentAndIndexMenuItem.Name = "contentAndIndexMenuItem";
      this.contentAndIndexMenuItem.Tag = "Help.Contents";
      // 
      // RightToolStripPanel
      // 
      resources.ApplyResources( this.RightToolStripPanel, "RightToolStripPanel" );
      this.RightToolStripPanel.Name = "RightToolStripPanel";
      this.RightToolStripPanel.Orientation = System.Windows.Forms.Orientation.Horizontal;
      this.RightToolStripPanel.RowMargin = new System.Windows.Forms.Padding( 3, 0, 0, 0 );
      // 
      // LeftToolStripPanel
      // 
      resources.ApplyResources( this.LeftToolStripPanel, "LeftToolStripPanel" );
      this.LeftToolStripPanel.Name = "LeftToolStripPanel";
      this.LeftToolStripPanel.Orientation = System.Windows.Forms.Orientation.Horizontal;
      this.LeftToolStripPanel.RowMargin = new System.Windows.Forms.Padding( 3, 0, 0, 0 );
      // 
      // ContentPanel
      // 
      resources.ApplyResources( this.ContentPanel, "ContentPanel" );
      // 
      // dockPanel
      // 
      this.dockPanel.ActiveAutoHideContent = null;
      resources.ApplyResources( this.dockPanel, "dockPanel" );
      this.dockPanel.DockBackColor = System.Drawing.SystemColors.Control;
      this.dockPanel.DocumentStyle = WeifenLuo.WinFormsUI.Docking.DocumentStyle.DockingSdi;
      this.dockPanel.Name = "dockPanel";
      dockPanelGradient1.EndColor = System.Drawing.SystemColors.ControlLight;
      dockPanelGradient1.StartColor = System.Drawing.SystemColors.ControlLight;
      autoHideStripSkin1.DockStripGradient = dockPanelGradient1;
      tabGradient1.EndColor = System.Drawing.SystemColors.Control;
      tabGradient1.StartColor = System.Drawing.SystemColors.Control;
      tabGradient1.TextColor = System.Drawing.SystemColors.ControlDarkDark;
      autoHideStripSkin1.TabGradient = tabGradient1;
      dockPanelSkin1.AutoHideStripSkin = autoHideStripSkin1;
      tabGradient2.EndColor = System.Drawing.SystemColors.ControlLightLight;
      tabGradient2.StartColor = System.Drawing.SystemColors.ControlLightLight;
      tabGradient2.TextColor = System.Drawing.SystemColors.ControlText;
      dockPaneStripGradient1.ActiveTabGradient = tabGradient2;
      dockPanelGradient2.EndColor = System.Drawing.SystemColors.Control;
      dockPanelGradient2.StartColor = System.Drawing.SystemColors.Control;
      dockPaneStripGradient1.DockStripGradient = dockPanelGradient2;
      tabGradient3.EndColor = System.Drawing.SystemColors.ControlLight;
      tabGradient3.StartColor = System.Drawing.SystemColors.ControlLight;
      tabGradient3.TextColor = System.Drawing.SystemColors.ControlText;
      dockPaneStripGradient1.InactiveTabGradient = tabGradient3;
      dockPaneStripSkin1.DocumentGradient = dockPaneStripGradient1;
      tabGradient4.EndColor = System.Drawing.SystemColors.ActiveCaption;
      tabGradient4.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
      tabGradient4.StartColor = System.Drawing.SystemColors.GradientActiveCaption;
      tabGradient4.TextColor = System.Drawing.SystemColors.ActiveCaptionText;
      dockPaneStripToolWindowGradient1.ActiveCaptionGradient = tabGradient4;
      tabGradient5.EndColor = System.Drawing.SystemColors.Control;
      tabGradient5.StartColor = System.Drawing.SystemColors.Control;
      tabGradient5.TextColor = System.Drawing.SystemColors.ControlText;
      dockPaneStripToolWindowGradient1.ActiveTabGradient = tabGradient5;
      dockPanelGradient3.EndColor = System.Drawing.SystemColors.ControlLight;
      dockPanelGradient3.StartColor = System.Drawing.SystemColors.ControlLight;
      dockPaneStripToolWindowGradient1.DockStripGradient = dockPanelGradient3;
      tabGradient6.EndColor = System.Drawing.SystemColors.GradientInactiveCaption;
      tabGradient6.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
      tabGradient6.StartColor = System.Drawing.SystemColors.GradientInactiveCaption;
      tabGradient6.TextColor = System.Drawing.SystemColors.ControlText;
      dockPaneStripToolWindowGradient1.InactiveCaptionGradient = tabGradient6;
      tabGradient7.EndColor = System.Drawing.Color.Transparent;
      tabGradient7.StartColor = System.Drawing.Color.Transparent;
      tabGradient7.TextColor = System.Drawing.SystemColors.ControlDarkDark;
      dockPaneStripToolWindowGradient1.InactiveTabGradient = tabGradient7;
      dockPaneStripSkin1.ToolWindowGradient = dockPaneStripToolWindowGradient1;
      dockPanelSkin1.DockPaneStripSkin = dockPaneStripSkin1;
      this.dockPanel.Theme = new WeifenLuo.WinFormsUI.Docking.PlainTheme( dockPanelSkin1 );
      // 
      // toolStripPanel1
      // 
      this.toolStripPanel1.Controls.Add( this.menuStrip );
      this.toolStripPanel1.Controls.Add( this.activateToolStrip );
      this.toolStripPanel1.Controls.Add( this.autoScaleToolStrip );
      this.toolStripPanel1.Controls.Add( this.memoriesToolStrip );
      this.toolStripPanel1.Controls.Add( this.fileToolStrip );
      this.toolStripPanel1.Controls.Add( this.refreshToolStrip );
      this.toolStripPanel1.Controls.Add( this.startStopToolStrip );
      resources.ApplyResources( this.toolStripPanel1, "toolStripPanel1" );
      this.toolStripPanel1.Name = "toolStripPanel1";
      this.toolStripPanel1.Orientation = System.Windows.Forms.Orientation.Horizontal;
      this.toolStripPanel1.RowMargin = new System.Windows.Forms.Padding( 3, 0, 0, 0 );
      // 
      // activateToolStrip
      // 
      resources.ApplyResources( this.activateToolStrip, "activateToolStrip" );
      this.activateToolStrip.ImageScalingSize = new System.Drawing.Size( 20, 20 );
      this.activateToolStrip.Items.AddRange( new System.Windows.Forms.ToolStripItem[] {
            this.activateToolStripButton} );
      this.activateToolStrip.Name = "activateToolStrip";
      this.activateToolStrip.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler( this.OnItemClick );
      // 
      // activateToolStripButton
      // 
      this.activateToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.activateToolStripButton.Image = global::RaltaLia.Instrument.Properties.Resources.Activate;
      resources.ApplyResources( this.activateToolStripButton, "activateToolStripButton" );
      this.activateToolStripButton.Name = "activateToolStripButton";
      this.activateToolStripButton.Tag = "View.Activate";
      // 
      // autoScaleToolStrip
      // 
      resources.ApplyResources( this.autoScaleToolStrip, "autoScaleToolStrip" );
      this.autoScaleToolStrip.ImageScalingSize = new System.Drawing.Size( 20, 20 );
      this.autoScaleToolStrip.Items.AddRange( new System.Windows.Forms.ToolStripItem[] {
            this.autoScaleToolButton} );
      this.autoScaleToolStrip.Name = "autoScaleToolStrip";
      this.autoScaleToolStrip.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler( this.OnItemClick );
      // 
      // autoScaleToolButton
      // 
      this.autoScaleToolButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.autoScaleToolButton.Image = global::RaltaLia.Instrument.Properties.Resources.autoscal;
      resources.ApplyResources( this.autoScaleToolButton, "autoScaleToolButton" );
      this.autoScaleToolButton.Name = "autoScaleToolButton";
      this.autoScaleToolButton.Tag = "Tools.AutoScale";
      // 
      // memoriesToolStrip
      // 
      resources.ApplyResources( this.memoriesToolStrip, "memoriesToolStrip" );
      this.memoriesToolStrip.ImageScalingSize = new System.Drawing.Size( 20, 20 );
      this.memoriesToolStrip.Items.AddRange( new System.Windows.Forms.ToolStripItem[] {
            this.mem1ToolButton,
            this.mem2ToolButton} );
      this.memoriesToolStrip.Name = "memoriesToolStrip";
      this.memoriesToolStrip.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler( this.OnItemClick );
      // 
      // mem1ToolButton
      // 
      this.mem1ToolButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.mem1ToolButton.Image = global::RaltaLia.Instrument.Properties.Resources.memory1;
      resources.ApplyResources( this.mem1ToolButton, "mem1ToolButton" );
      this.mem1ToolButton.Name = "mem1ToolButton";
      this.mem1ToolButton.Tag = "Tools.Memory1";
      // 
      // mem2ToolButton
      // 
      this.mem2ToolButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.mem2ToolButton.Image = global::RaltaLia.Instrument.Properties.Resources.memory2;
      resources.ApplyResources( this.mem2ToolButton, "mem2ToolButton" );
      this.mem2ToolButton.Name = "mem2ToolButton";
      this.mem2ToolButton.Tag = "Tools.Memory2";
      // 
      // startStopToolStrip
      // 
      resources.ApplyResources( this.startStopToolStrip, "startStopToolStrip" );
      this.startStopToolStrip.ImageScalingSize = new System.Drawing.Size( 20, 20 );
      this.startStopToolStrip.Items.AddRange( new System.Windows.Forms.ToolStripItem[] {
            this.startToolButton,
            this.stopToolButton,
            this.cancelToolButton} );
      this.startStopToolStrip.Name = "startStopToolStrip";
      this.startStopToolStrip.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler( this.OnItemClick );
      // 
      // startToolButton
      // 
      this.startToolButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.startToolButton.Image = global::RaltaLia.Instrument.Properties.Resources.start;
      resources.ApplyResources( this.startToolButton, "startToolButton" );
      this.startToolButton.Name = "startToolButton";
      this.startToolButton.Tag = "View.Start";
      // 
      // stopToolButton
      // 
      this.stopToolButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.stopToolButton.Image = global::RaltaLia.Instrument.Properties.Resources.stop;
      resources.ApplyResources( this.stopToolButton, "stopToolButton" );
      this.stopToolButton.Name = "stopToolButton";
      this.stopToolButton.Tag = "View.Stop";
      // 
      // cancelToolButton
      // 
      this.cancelToolButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.cancelToolButton.Image = global::RaltaLia.Instrument.Properties.Resources.cancel;
      resources.ApplyResources( this.cancelToolButton, "cancelToolButton" );
      this.cancelToolButton.Name = "cancelToolButton";
      this.cancelToolButton.Tag = "View.Cancel";
      // 
      // toolStripPanel2
      // 
      this.toolStripPanel2.Controls.Add( this.statusStrip );
      resources.ApplyResources( this.toolStripPanel2, "toolStripPanel2" );
      this.toolStripPanel2.Name = "toolStripPanel2";
      this.toolStripPanel2.Orientation = System.Windows.Forms.Orientation.Horizontal;
      this.toolStripPanel2.RowMargin = new System.Windows.Forms.Padding( 3, 0, 0, 0 );
      // 
      // InstrumentForm
      // 
      resources.ApplyResources( this, "$this" );
      this.Controls.Add( this.dockPanel );
      this.Controls.Add( this.toolStripPanel1 );
      this.Controls.Add( this.toolStripPanel2 );
      this.IsMdiContainer = true;
      this.MainMenuStrip = this.menuStrip;
      this.Name = "InstrumentForm";
      this.Shown += new System.EventHandler( this.OnFormShown );
      this.refreshToolStrip.ResumeLayout( false );
      this.refreshToolStrip.PerformLayout();
      this.fileToolStrip.ResumeLayout( false );
      this.fileToolStrip.PerformLayout();
      this.menuStrip.ResumeLayout( false );
      this.menuStrip.PerformLayout();
      this.toolStripPanel1.ResumeLayout( false );
      this.toolStripPanel1.PerformLayout();
      this.activateToolStrip.ResumeLayout( false );
      this.activateToolStrip.PerformLayout();
      this.autoScaleToolStrip.ResumeLayout( false );
      this.autoScaleToolStrip.PerformLayout();
      this.memoriesToolStrip.ResumeLayout( false );
      this.memoriesToolStrip.PerformLayout();
      this.startStopToolStrip.ResumeLayout( false );
      this.startStopToolStrip.PerformLayout();
      this.toolStripPanel2.ResumeLayout( false );
      this.toolStripPanel2.PerformLayout();
      this.ResumeLayout( false );
      this.PerformLayout();

    }

    #endregion
  }
}
