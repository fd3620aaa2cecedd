/*
 * Provides a base form for instrument windows: an MDI container with a docking panel,
 * File/View/Tools/Help menus and matching toolbars, each group shown or hidden by a
 * designer-visible flag. Every menu and toolbar click carries a string tag and goes through
 * OnItemClick into one switch that runs the print, preview and page-setup dialogs, toggles the
 * status bar, or calls virtual hooks (refresh, start, stop, cancel, activate, auto-scale) that
 * derived forms override. Pages are drawn by the virtual OnPrintPage on one shared PrintDocument.
 * On load and on each Translate, the client size saved beforehand is put back and the three
 * setting items get their texts from a named resource; Translate also moves the visible toolbars
 * to a DPI-dependent position.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Resources;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using RaltaLia.App;

namespace RaltaLia.Instrument
{
  public partial class InstrumentForm : LocalizableForm
  {
    #region DLL Import
    /// <summary>
    /// Used only in OnFormShown to set the owner of this window to a native handle passed to the
    /// constructor.
    /// </summary>
    [DllImport( "user32.dll", EntryPoint = "SetWindowLong" )]
    public static extern int SetWindowLong( IntPtr hwnd, int index, int newValue );
    #endregion

    #region Properties
    /// <summary>
    /// Base name of the resource that AssignMenuTexts looks up; while empty, the setting items keep
    /// their designer texts.
    /// </summary>
    [Browsable( true ), Category( "Menus and Toolbars" ), DisplayName( "Resource Object Name" )]
    public string ResourceObject
    {
      get
      {
        return resourceObject;
      }
      set
      {
        resourceObject = value;
      }
    }

    /// <summary>
    /// Key of the Setting 1 item's text; a non-empty key also makes the item visible the next time
    /// RefreshMenuVisibility runs, because this setter does not call it.
    /// </summary>
    [Browsable( true ), Category( "Menus and Toolbars" ), DisplayName( "Res Key for Setting 1" )]
    public string ResKeySetting1
    {
      get
      {
        return resKeySetting1;
      }
      set
      {
        resKeySetting1 = value;
      }
    }

    [Browsable( true ), Category( "Menus and Toolbars" ), DisplayName( "Res Key for Setting 2" )]
    public string ResKeySetting2
    {
      get
      {
        return resKeySetting2;
      }
      set
      {
        resKeySetting2 = value;
      }
    }

    [Browsable( true ), Category( "Menus and Toolbars" ), DisplayName( "Res Key for Setting 3" )]
    public string ResKeySetting3
    {
      get
      {
        return resKeySetting3;
      }
      set
      {
        resKeySetting3 = value;
      }
    }

    [Browsable( true ), Category( "Menus and Toolbars" ), DisplayName( "Print" )]
    public bool MenuPrint
    {
      get
      {
        return printMenus;
      }
      // Like the other flag setters, this one refreshes visibility at once, so a change made in
      // the designer or at run time shows immediately.
      set
      {
        printMenus = value;
        RefreshMenuVisibility();
      }
    }

    [Browsable( true ), Category( "Menus and Toolbars" ), DisplayName( "Activate" )]
    public bool ActivateMenus
    {
      get
      {
        return activateMenus;
      }
      set
      {
        activateMenus = value;
        RefreshMenuVisibility();
      }
    }

    [Browsable( true ), Category( "Menus and Toolbars" ), DisplayName( "Refresh" )]
    public bool RefreshMenus
    {
      get
      {
        return refreshMenus;
      }
      set
      {
        refreshMenus = value;
        RefreshMenuVisibility();
      }
    }

    [Browsable( true ), Category( "Menus and Toolbars" ), DisplayName( "Auto Scale" )]
    public bool AutoScaleMenus
    {
      get
      {
        return autoScaleMenus;
      }
      set
      {
        autoScaleMenus = value;
        RefreshMenuVisibility();
      }
    }

    [Browsable( true ), Category( "Menus and Toolbars" ), DisplayName( "Memories" )]
    public bool MemoryMenus
    {
      get
      {
        return memoryMenus;
      }
      set
      {
        memoryMenus = value;
        RefreshMenuVisibility();
      }
    }

    [Browsable( true ), Category( "Menus and Toolbars" ), DisplayName( "Options" )]
    public bool OptionsMenus
    {
      get
      {
        return optionsMenus;
      }
      set
      {
        optionsMenus = value;
        RefreshMenuVisibility();
      }
    }

    [Browsable( true ), Category( "Menus and Toolbars" ), DisplayName( "StartStop" )]
    public bool StartStopMenus
    {
      get
      {
        return startStopMenus;
      }
      set
      {
        startStopMenus = value;
        RefreshMenuVisibility();
      }
    }

    [Browsable( true ), Category( "Menus and Toolbars" ), DisplayName( "StartStop" )]
    public bool CancelMenu
    {
      get
      {
        return cancelMenu;
      }
      // Cancel shares the start/stop toolbar: that strip stays visible when either this flag or
      // StartStopMenus is set.
      set
      {
        cancelMenu = value;
        RefreshMenuVisibility();
      }
    }
    #endregion

    #region Private Fields
    private string resourceObject = "";
    private string resKeySetting1 = "";
    private string resKeySetting2 = "";
    private string resKeySetting3 = "";
    private bool printMenus = false;
    private bool activateMenus = false;
    private bool refreshMenus = false;
    private bool autoScaleMenus = false;
    private bool memoryMenus = false;
    private bool optionsMenus = false;
    private bool startStopMenus = false;
    private bool cancelMenu = false;
    /// <summary>
    /// Native owner window; zero when the parameterless constructor is used, which makes
    /// OnFormShown skip the reparenting.
    /// </summary>
    private IntPtr ownerHandle;
    #endregion

    #region Protected Fields
    /// <summary>
    /// Shared by the print, preview and page-setup actions, so a page setup chosen once carries
    /// over to the later prints and previews.
    /// </summary>
    protected PrintDocument printDocument;
    /// <summary>
    /// Panels registered here by derived forms are retranslated in Translate after the form's own
    /// resources.
    /// </summary>
    protected List<SettingPanel> settingPanels = new List<SettingPanel>();
    #endregion

    #region Private Fields
    private Size initClientSize;
    /// <summary>
    /// Static, so every instance shares the last value computed by InitDefaultToolStripLocation.
    /// </summary>
    private static Point DEFAULT_TOOLSTRIP_LOCATION;
    #endregion

    #region Constructors
    public InstrumentForm()
    {
      InitializeComponent();

      // Margins are zero so OnPrintPage can use the whole page; the page-setup dialog keeps them
      // there by disallowing margin edits.
      printDocument = new PrintDocument();
      printDocument.DefaultPageSettings.Margins = new Margins( 0, 0, 0, 0 );
      printDocument.PrintPage += new PrintPageEventHandler( OnPrintPage );
    }

    public InstrumentForm( IntPtr hParent ) : this()
    {
      ownerHandle = hParent;
    }
    #endregion

    #region Public Methods
    /// <summary>
    /// Empty hook for derived forms, called around a restore of default settings.
    /// </summary>
    public virtual void DefaultSettingRetoring()
    {
    }

    public virtual void DefaultSettingRetored()
    {
    }
    #endregion

    #region Protected Methods
    /// <summary>
    /// Walks from the runtime type up through its base types, trying each type's assembly for a
    /// resource named resourceObject. The first assembly that yields an invariant-culture resource
    /// set supplies the setting texts and ends the loop; if none does, the loop stops once BaseType
    /// becomes null and the texts are left unchanged.
    /// </summary>
    protected void AssignMenuTexts()
    {
      if( resourceObject == "" )
        return;

      System.Reflection.Assembly asm = null;
      ResourceManager resMgr = null;
      Type currentType = this.GetType();
      bool resMgrCreated = false;

      while( currentType != null && !resMgrCreated )
      {
        asm = currentType.Assembly;
        resMgr = new ResourceManager( resourceObject, asm );
        // tryParents is false, so only a set for the invariant culture itself counts; a null
        // result sends the search to the base type's assembly.
        var resSet = resMgr.GetResourceSet( System.Globalization.CultureInfo.GetCultureInfo( "" ), true, false );

        if( resMgr != null )
        {
          resMgrCreated = true;
          if( resSet != null )
          {
            AssignMenuTexts( resMgr );
          }
          else
          {
            resMgrCreated = false;
            currentType = currentType.BaseType;
          }
        }
        else
        {
          resMgrCreated = false;
          currentType = currentType.BaseType;
        }
      }
    }

    private void AssignMenuTexts( ResourceManager resMgr )
    {
      if( resMgr != null )
      {
        setting1MenuItem.Text = resMgr.GetString( resKeySetting1 );
        setting2MenuItem.Text = resMgr.GetString( resKeySetting2 );
        setting3MenuItem.Text = resMgr.GetString( resKeySetting3 );
      }
    }

    /// <summary>
    /// Each flag drives Enabled and Visible together on every menu item, separator and toolbar of
    /// its group, so a hidden command cannot be reached by its shortcut either.
    /// </summary>
    protected void RefreshMenuVisibility()
    {
      printMenuItem.Enabled = printMenus;
      printMenuItem.Visible = printMenus;
      printPreviewMenuItem.Enabled = printMenus;
      printPreviewMenuItem.Visible = printMenus;
      printSetupMenuItem.Enabled = printMenus;
      printSetupMenuItem.Visible = printMenus;
      separator1MenuItem.Enabled = printMenus;
      separator1MenuItem.Visible = printMenus;
      fileToolStrip.Enabled = printMenus;
      fileToolStrip.Visible = printMenus;

      activateMenuItem.Enabled = activateMenus;
      activateMenuItem.Visible = activateMenus;
      activateToolStrip.Enabled = activateMenus;
      activateToolStrip.Visible = activateMenus;
      separator7MenuItem.Visible = activateMenus;
      separator7MenuItem.Enabled = activateMenus;

      refreshToolStrip.Enabled = refreshMenus;
      refreshToolStrip.Visible = refreshMenus;
      separator3MenuItem.Enabled = refreshMenus;
      separator3MenuItem.Visible = refreshMenus;
      refreshMenuItem.Enabled = refreshMenus;
      refreshMenuItem.Visible = refreshMenus;
      contRefreshMenuItem.Enabled = refreshMenus;
      contRefreshMenuItem.Visible = refreshMenus;

      // The separator between the memory items and Options appears only when both groups are
      // shown, while the Tools menu itself needs just one of them.
      separator5MenuItem.Enabled = memoryMenus && optionsMenus;
      separator5MenuItem.Visible = memoryMenus && optionsMenus;
      toolsMenuItem.Enabled = memoryMenus || optionsMenus;
      toolsMenuItem.Visible = memoryMenus || optionsMenus;
      memoriesToolStrip.Enabled = memoryMenus;
      memoriesToolStrip.Visible = memoryMenus;
      mem1MenuItem.Enabled = memoryMenus;
      mem1MenuItem.Visible = memoryMenus;
      mem2MenuItem.Enabled = memoryMenus;
      mem2MenuItem.Visible = memoryMenus;
      optionsMenuItem.Enabled = optionsMenus;
      optionsMenuItem.Visible = optionsMenus;

      startStopToolStrip.Enabled = startStopMenus || cancelMenu;
      startStopToolStrip.Visible = startStopMenus || cancelMenu;
      separator6MenuItem.Enabled = startStopMenus || cancelMenu;
      separator6MenuItem.Visible = startStopMenus || cancelMenu;

      startMenuItem.Enabled = startStopMenus;
      startMenuItem.Visible = startStopMenus;
      startToolButton.Enabled = startStopMenus;
      startToolButton.Visible = startStopMenus;

      // With start/stop on, Stop starts visible but disabled; OnStart enables it and disables
      // Start, and OnStop swaps them back.
      stopMenuItem.Enabled = !startStopMenus;
      stopMenuItem.Visible = startStopMenus;
      stopToolButton.Enabled = !startStopMenus;
      stopToolButton.Visible = startStopMenus;

      cancelMenuItem.Enabled = cancelMenu;
      cancelMenuItem.Visible = cancelMenu;
      cancelToolButton.Enabled = cancelMenu;
      cancelToolButton.Visible = cancelMenu;

      autoScaleToolStrip.Enabled = autoScaleMenus;
      autoScaleToolStrip.Visible = autoScaleMenus;
      autoScaleMenuItem.Enabled = autoScaleMenus;
      autoScaleMenuItem.Visible = autoScaleMenus;
      separator4MenuItem.Enabled = autoScaleMenus;
      separator4MenuItem.Visible = autoScaleMenus;

      // An empty resource key hides and disables its setting item, so a form with no key set shows
      // none of the three.
      setting1MenuItem.Enabled = resKeySetting1 != "";
      setting1MenuItem.Visible = resKeySetting1 != "";
      setting2MenuItem.Enabled = resKeySetting2 != "";
      setting2MenuItem.Visible = resKeySetting2 != "";
      setting3MenuItem.Enabled = resKeySetting3 != "";
      setting3MenuItem.Visible = resKeySetting3 != "";
    }
    #endregion

    #region Public Overrides
    protected override void OnLayout( LayoutEventArgs levent )
    {
      // In the designer OnLoad does not run for the edited form, so visibility is reapplied on
      // layout to show the flags' effect there.
      if( DesignMode )
      {
        RefreshMenuVisibility();
      }

      base.OnLayout( levent );
    }

    protected override void OnLoad( EventArgs e )
    {
      // Saves the size before base.OnLoad raises the Load handlers, giving Translate a size to
      // restore before later layout changes.
      InitClientSize();
      base.OnLoad( e );

      RefreshMenuVisibility();
      AssignMenuTexts();
      // The status strip starts shown, so the check mark is set to match before the first toggle.
      statusBarMenuItem.Checked = true;
    }
    #endregion

    #region Protected Virtual Event Handler
    protected virtual void OnItemOpening( object sender, EventArgs e )
    {
      if( sender is ToolStripItem && ((ToolStripItem)sender).Tag is string )
      {
        string tagStr = (string)((ToolStripItem)sender).Tag;
      }
    }

    /// <summary>
    /// Menu items and toolbar buttons for the same command share one tag, so a single case serves
    /// both; top-level tags such as "File", and tags with no case, do nothing.
    /// </summary>
    private void UseItemByTag( string tag )
    {
      switch( tag )
      {
        case "File.Exit":
          // Closing the drop-down first keeps the open menu from staying over the modal dialog
          // that follows.
          fileMenuItem.HideDropDown();
          Close();
          break;
        case "File.Print":
          fileMenuItem.HideDropDown();
          PrintDialog printDialog = new PrintDialog();
          printDialog.Document = printDocument;
          // Mono's dialog wraps the document's controller in a status dialog on OK, which would make
          // the next preview print, so the controller is put back after printing.
          PrintController printController = printDocument.PrintController;
          if( printDialog.ShowDialog() == DialogResult.OK )
          {
            // libgdiplus misplaces text on a printer page and leaves its VisibleClipBounds empty, so
            // the pages are drawn as for the preview and their images are printed.
            PreviewPrintController pageController = new PreviewPrintController();
            printDocument.PrintController = pageController;
            printDocument.Print();
            printDocument.PrintController = printController;
            // One image is captured per page; the second document prints them in order, stretched
            // to each page's bounds. For three pages: page 0 prints and ++page gives 1 < 3, so
            // more follow; after page 2, ++page gives 3, HasMorePages turns false and printing
            // ends.
            PreviewPageInfo[] pages = pageController.GetPreviewPageInfo();
            int page = 0;
            // The page document uses the dialog's printer and page settings, so the pages go to
            // the printer the user picked.
            PrintDocument pageDocument = new PrintDocument { PrinterSettings = printDocument.PrinterSettings, DefaultPageSettings = printDocument.DefaultPageSettings };
            pageDocument.PrintPage += ( s, pe ) => { pe.Graphics.DrawImage( pages[page].Image, pe.PageBounds ); pe.HasMorePages = ++page < pages.Length; };
            pageDocument.Print();
          }
          break;
        case "File.PrintPreview":
          fileMenuItem.HideDropDown();
          PrintPreviewDialog printPreviewDialog = new PrintPreviewDialog();
          printPreviewDialog.Document = printDocument;
          // Two pages side by side in one row.
          printPreviewDialog.PrintPreviewControl.Columns = 2;
          printPreviewDialog.PrintPreviewControl.Rows = 1;
          printPreviewDialog.FormBorderStyle = FormBorderStyle.Fixed3D;
          // The preview takes the form's maximized state, or otherwise the form's width and height
          // placed at 20,20.
          if( WindowState == FormWindowState.Maximized )
            printPreviewDialog.WindowState = FormWindowState.Maximized;
          else
            printPreviewDialog.SetBounds( 20, 20, Width, Height );
          PrintController previewedController = printDocument.PrintController;
          printPreviewDialog.ShowDialog();
          // Mono's preview leaves its own controller on the document: the next print would only
          // preview again, and the next preview would stay blank.
          printDocument.PrintController = previewedController;
          break;
        case "File.PrintSetup":
          fileMenuItem.HideDropDown();
          PageSetupDialog pageSetupDialog = new PageSetupDialog();
          pageSetupDialog.MinMargins = new Margins( 0, 0, 0, 0 );
          // Margins stay at the zero set in the constructor; the user can change only the paper
          // and orientation settings the dialog offers.
          pageSetupDialog.AllowMargins = false;
          pageSetupDialog.Document = printDocument;
          pageSetupDialog.ShowDialog();
          break;
        case "View.StatusBar":
          // The check mark flips first, and the strip's visibility follows its new value.
          statusBarMenuItem.Checked = !statusBarMenuItem.Checked;
          if( statusBarMenuItem.Checked )
            statusStrip.Show();
          else
            statusStrip.Hide();
          break;
        case "View.Refresh":
          RefreshEventRaised( RefreshEvents.SingleRefresh );
          break;
        case "View.ContinuousRefresh":
          // The menu item's check records whether continuous refresh is on, so each click turns it
          // off when on and on when off.
          if( contRefreshMenuItem.Checked )
            RefreshEventRaised( RefreshEvents.ContinuousRefreshOff );
          else
            RefreshEventRaised( RefreshEvents.ContinuousRefreshOn );
          break;
        case "View.Start":
          OnStart();
          break;
        case "View.Stop":
          OnStop();
          break;
        case "View.Cancel":
          OnCancel();
          break;
        case "View.Activate":
          OnActivate();
          break;
        case "Tools.AutoScale":
          AutoScaleEventRaised();
          break;
        case "Help.Contents":
          break;
      }
    }

    protected virtual void OnItemClick( object sender, ToolStripItemClickedEventArgs e )
    {
      if( e.ClickedItem.Tag is string )
      {
        UseItemByTag( (string)e.ClickedItem.Tag );
      }
    }

    /// <summary>
    /// Keeps the toolbar button's and menu item's checks in step, which the continuous-refresh
    /// toggle reads; a single refresh also clears them. Overrides should call this base so the next
    /// toggle reads the right state.
    /// </summary>
    protected virtual void RefreshEventRaised( RefreshEvents eventType )
    {
      switch( eventType )
      {
        case RefreshEvents.ContinuousRefreshOn:
          continuousToolButton.Checked = true;
          contRefreshMenuItem.Checked = true;
          break;

        case RefreshEvents.ContinuousRefreshOff:
        case RefreshEvents.SingleRefresh:
          continuousToolButton.Checked = false;
          contRefreshMenuItem.Checked = false;
          break;
      }
    }

    protected virtual void OnStart()
    {
      // Only sets the wait cursor and swaps Start and Stop; derived forms add the actual start
      // work.
      Cursor.Current = Cursors.WaitCursor;

      startMenuItem.Enabled = false;
      startToolButton.Enabled = false;

      stopMenuItem.Enabled = true;
      stopToolButton.Enabled = true;
    }

    protected virtual void OnActivate()
    {
      Cursor.Current = Cursors.WaitCursor;

      // The menu item's check is the state, and the toolbar button is set to match it.
      activateMenuItem.Checked = !activateMenuItem.Checked;
      activateToolStripButton.Checked = activateMenuItem.Checked;
    }

    protected virtual void OnStop()
    {
      Cursor.Current = Cursors.WaitCursor;

      startMenuItem.Enabled = true;
      startToolButton.Enabled = true;

      stopMenuItem.Enabled = false;
      stopToolButton.Enabled = false;
    }

    protected virtual void OnCancel()
    {
      Cursor.Current = Cursors.WaitCursor;
    }

    protected virtual void AutoScaleEventRaised()
    {
    }

    /// <summary>
    /// Empty here; derived forms draw their pages and set HasMorePages for multi-page output.
    /// </summary>
    protected virtual void OnPrintPage( object sender, PrintPageEventArgs e )
    {
    }

    /// <summary>
    /// The size is saved before base.Translate reapplies localized resources, then restored by
    /// ApplyLocAndSizeValues; the toolbar position is computed only after all texts are in place.
    /// </summary>
    public override void Translate()
    {
      InitClientSize();
      base.Translate();
      foreach( var sp in settingPanels )
      {
        sp.Translate();
      }
      AssignMenuTexts();
      InitDefaultToolStripLocation();
      ApplyLocAndSizeValues();
    }

    private void OnFormShown( object sender, EventArgs e )
    {
      if( ownerHandle.ToInt32() != 0 )
      {
        // Index -8 of SetWindowLong is GWL_HWNDPARENT, which makes the native window the owner of
        // this form; it is done on Shown, once the form's handle exists.
        SetWindowLong( Handle, -8, ownerHandle.ToInt32() );
      }
    }

    private void InitDefaultToolStripLocation()
    {
      //Determines if screen DPI for scaling
      float dpiX;
      using( Graphics graphics = CreateGraphics() )
        dpiX = graphics.DpiX;

      // At 120 DPI (125% scaling) the menu bar is taller, so toolbars go to y 28; any other DPI
      // gets y 24.
      if( dpiX == 120 )
        DEFAULT_TOOLSTRIP_LOCATION = new Point( 3, 28 );
      else
        DEFAULT_TOOLSTRIP_LOCATION = new Point( 3, 24 );
    }

    private void InitClientSize()
    {
      //Saves the original form client size for scaling translation purpose
      initClientSize = this.ClientSize;
    }

    private void ApplyLocAndSizeValues()
    {
      //Makes the original clientsize value to be consistent on view 
      this.ClientSize = initClientSize;

      //initializes the toolstrip to correct localization
      if( fileToolStrip.Visible )
        fileToolStrip.Location = DEFAULT_TOOLSTRIP_LOCATION;
      // Every visible toolbar is sent to the same point; the tool strip panel then lays them out
      // in its row rather than stacking them on one another.
      if( startStopToolStrip.Visible )
        startStopToolStrip.Location = DEFAULT_TOOLSTRIP_LOCATION;
      if( refreshToolStrip.Visible )
        refreshToolStrip.Location = DEFAULT_TOOLSTRIP_LOCATION;
      if( autoScaleToolStrip.Visible )
        autoScaleToolStrip.Location = DEFAULT_TOOLSTRIP_LOCATION;
      if( activateToolStrip.Visible )
        activateToolStrip.Location = DEFAULT_TOOLSTRIP_LOCATION;
      if( memoriesToolStrip.Visible )
        memoriesToolStrip.Location = DEFAULT_TOOLSTRIP_LOCATION;
    }
    #endregion
  }
}
