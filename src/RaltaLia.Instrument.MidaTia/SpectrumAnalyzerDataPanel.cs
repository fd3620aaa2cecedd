/*
 * Shows the readings of two graph cursors on a spectrum display: the frequency and amplitude at
 * each cursor and their difference, next to the reference frequency, centre frequency, span and
 * resolution bandwidth. The cursor mode in the instrument's SpectrumAnalyzerSettings decides which
 * readings are live. Horizontal modes turn cursor positions into amplitudes, while vertical modes
 * treat positions as frequencies and read amplitudes off the curve. Small arrow labels, framed and
 * drawn in OnPaint, step a cursor by a share of its range or walk it to the next peak, then
 * refresh the readings and raise CursorChanged. The cursors and curve must be passed in through
 * UpdateCursors and UpdateCurve. OnLoad subscribes to setting changes, and Dispose removes those
 * subscriptions.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using RaltaLia.Settings;
using RaltaLia.Windows.Forms;

using RaltaLia.Instrument.MidaTia.Resources.Translation;

namespace RaltaLia.Instrument.MidaTia
{
  /// <summary>
  /// Settings are read again from Instrument.Current on every call instead of being kept here. The
  /// cursors and curve stay null until they are passed in from outside.
  /// </summary>
  public class SpectrumAnalyzerDataPanel : SpectrumAnalyzerPanel
  {
    #region Declarations
    /// <summary>
    /// Grey marks the arrow frames whose actions do not apply in the current cursor mode.
    /// </summary>
    private static Color DISABLED_COLOR = Color.Gray;

    /// <summary>
    /// The cursors are set through Cursor1, Cursor2 or UpdateCursors. While either one is null,
    /// UpdateCursorsData shows "-" in every reading.
    /// </summary>
    private LVGraphicCursor cursor1;
    private LVGraphicCursor cursor2;
    /// <summary>
    /// The curve is set by UpdateCurve. Vertical-mode amplitudes and DetectPeak read from it.
    /// </summary>
    private LVGraphicCurve curve;

    /// <summary>
    /// mainColor holds the last text colour so that UpdateCursors can give it back to the arrow
    /// frames. scrollColor colours the step arrows and scrollPeakColor colours the peak arrows.
    /// Both start grey.
    /// </summary>
    private Color mainColor		    = Color.White;
    private Color scrollPeakColor	= DISABLED_COLOR;
    private Color scrollColor	      = DISABLED_COLOR;
    private Color cursor1Color		  = Color.Red;
    private Color cursor2Color		  = Color.Blue;
    /// <summary>
    /// At least one decimal and up to three, so 1.5 shows as "1.5" and 0.12345 shows as "0.123".
    /// </summary>
    private readonly string AMPFORMAT = "0.0##";
    /// <summary>
    /// At least three decimals and up to six, so a position of 2450 shows as "2450.000".
    /// </summary>
    private readonly string FREQFORMAT = "0.000###";

    /// <summary>
    /// Raised after an arrow click has moved a cursor and the readings have been updated. The
    /// sender is this panel and the arguments are those of the click.
    /// </summary>
    public event EventHandler CursorChanged;
    #endregion

    /// <summary>Initializes a new instance of the <see cref="T:SpectrumAnalyzerDataPanel"/> class.</summary>
    public SpectrumAnalyzerDataPanel()
    {
      // Double buffering with painting done only in WM_PAINT keeps the frames and arrows drawn in
      // OnPaint from flickering on redraws.
      this.SetStyle(ControlStyles.DoubleBuffer, true);
      this.SetStyle(ControlStyles.ResizeRedraw, true);
      this.SetStyle(ControlStyles.UserPaint, true);
      this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);

      // The labels exist only after this call, so the property defaults below and every later
      // label access depend on it.
      InitializeComponent();

      // Peak arrows are drawn by default. Each step arrow points to the side it sits on.
      PeakLabelsVisible = true;
      LeftC1ArrowPoint = ArrowPoint.Left;
      LeftC2ArrowPoint = ArrowPoint.Left;
      RightC1ArrowPoint = ArrowPoint.Right;
      RightC2ArrowPoint = ArrowPoint.Right;
    }

    #region Properties
    /// <summary>Sets the <see cref="T:RaltaLia.Windows.Forms.LVGraphicCursor" /> that is linked to Cursor C1.</summary>
    public LVGraphicCursor Cursor1
    {
      // Setting a cursor here does not refresh the readings. UpdateCursors sets both cursors and
      // then calls UpdateCursorsData.
      set { cursor1 = value; }
    }

    /// <summary>Sets the <see cref="T:RaltaLia.Windows.Forms.LVGraphicCursor" /> that is linked to Cursor C2.</summary>
    public LVGraphicCursor Cursor2
    {
      set { cursor2 = value; }
    }

    /// <summary>Sets the Color of the C1 cursor labels.</summary>
    public Color Cursor1Color
    {
      set
      {
        // The colour goes straight onto the two C1 labels and is not stored. OnPaint does not use
        // it.
        scrollC1Label.ForeColor = value;
        dataC1Label.ForeColor = value;
      }
    }

    /// <summary>Sets the Color of the C2 cursor labels.</summary>
    public Color Cursor2Color
    {
      set
      {
        scrollC2Label.ForeColor = value;
        dataC2Label.ForeColor = value;
      }
    }

    /// <summary>
    /// Sets the colour of the caption and reading labels, but not the cursor labels, which keep
    /// their own colours.
    /// </summary>
    public Color TextColor
    {
      set
      {
        // Instrument.Current must be set before this setter runs, because the setting is read
        // without a null check.
        SpectrumAnalyzerSettings settings = Instrument.Current.GetSetting<SpectrumAnalyzerSettings>();

        // Stored so that UpdateCursors can later give this colour back to the arrow frames.
        mainColor = value;
        refFreqLabel.ForeColor = value;
        refFreqValueLabel.ForeColor = value;
        cfLabel.ForeColor = value;
        cfValueLabel.ForeColor = value;
        spanLabel.ForeColor = value;
        spanValueLabel.ForeColor = value;
        aLabel.ForeColor = value;
        aC1Label.ForeColor = value;
        fC1Label.ForeColor = value;
        aC2Label.ForeColor = value;
        fC2Label.ForeColor = value;
        diffLabel.ForeColor = value;
        fDiffLabel.ForeColor = value;
        aDiffLabel.ForeColor = value;
        // No repaint is requested here, so new arrow colours appear only on the next paint.
        fLabel.ForeColor = value;

        // Only the scroll colours that are active in the current cursor mode follow the text
        // colour. In any other mode they keep DISABLED_COLOR.
        if ((settings.Cursor == SpectrumAnalyzerSettings.Cursors.Horizontal) ||
            (settings.Cursor == SpectrumAnalyzerSettings.Cursors.BothH))
          scrollColor = value;
        else
          if ((settings.Cursor == SpectrumAnalyzerSettings.Cursors.Vertical) ||
              (settings.Cursor == SpectrumAnalyzerSettings.Cursors.BothV))
          {
            scrollPeakColor = value;
            scrollColor = value;
          }
      }
    }

    /// <summary>
    /// The cursor mode decides which arrows are enabled. Horizontal mode measures amplitude only,
    /// so peak jumps are off and the frequency fields are blanked. Vertical mode enables all
    /// arrows. Any other mode disables the arrows and blanks every reading.
    /// </summary>
    public void UpdateCursors(Object cursor1, Object cursor2)
    {
      // As with TextColor, Instrument.Current must be set before this call.
      SpectrumAnalyzerSettings settings = Instrument.Current.GetSetting<SpectrumAnalyzerSettings>();

      // The casts throw InvalidCastException for objects of any other type. A null argument stays
      // null, and the readings then show "-".
      Cursor1 = (LVGraphicCursor)cursor1;
      Cursor2 = (LVGraphicCursor)cursor2;

      if ((settings.Cursor == SpectrumAnalyzerSettings.Cursors.Horizontal) ||
          (settings.Cursor == SpectrumAnalyzerSettings.Cursors.BothH))
      {
        peakLeftC1Label.Enabled = false;
        leftC1Label.Enabled = true;
        rightC1Label.Enabled = true;
        peakRightC1Label.Enabled = false;

        peakLeftC2Label.Enabled = false;
        leftC2Label.Enabled = true;
        rightC2Label.Enabled = true;
        peakRightC2Label.Enabled = false;

        // Only the step arrows take the text colour. The peak arrows stay grey because a peak
        // search needs frequency positions.
        scrollColor = mainColor;
        scrollPeakColor = DISABLED_COLOR;

        fC1Label.Text = "-";
        fC2Label.Text = "-";
        fDiffLabel.Text = "-";
      }
      else
        if ((settings.Cursor == SpectrumAnalyzerSettings.Cursors.Vertical) ||
            (settings.Cursor == SpectrumAnalyzerSettings.Cursors.BothV))
      {
        peakLeftC1Label.Enabled = true;
        leftC1Label.Enabled = true;
        rightC1Label.Enabled = true;
        peakRightC1Label.Enabled = true;

        peakLeftC2Label.Enabled = true;
        leftC2Label.Enabled = true;
        rightC2Label.Enabled = true;
        peakRightC2Label.Enabled = true;

        // No field is blanked here, because UpdateCursorsData below fills both the frequency and
        // the amplitude readings in vertical modes.
        scrollColor = mainColor;
        scrollPeakColor = mainColor;
      }
      else
      {
        // In this branch every arrow label is disabled. Disabled labels raise no Click, so no
        // handler can move a cursor.
        peakLeftC1Label.Enabled = false;
        leftC1Label.Enabled = false;
        rightC1Label.Enabled = false;
        peakRightC1Label.Enabled = false;

        peakLeftC2Label.Enabled = false;
        leftC2Label.Enabled = false;
        rightC2Label.Enabled = false;
        peakRightC2Label.Enabled = false;

        scrollColor = DISABLED_COLOR;
        scrollPeakColor = DISABLED_COLOR;

        fC1Label.Text = "-";
        fC2Label.Text = "-";
        fDiffLabel.Text = "-";

        aC1Label.Text = "-";
        aC2Label.Text = "-";
        aDiffLabel.Text = "-";
      }

      // This refresh also repaints the panel, so the frame colours chosen above become visible.
      // When either cursor is null it returns before repainting, and the new colours wait for the
      // next paint.
      UpdateCursorsData();
    }

    /// <summary>
    /// The Txt getters return the text currently on the labels. They reflect the last update and do
    /// not recompute anything from the settings.
    /// </summary>
    public string TxtCursorsFreq 
    {
      get { return fLabel.Text; }
    }
    public string TxtCursorsAmpl
    {
      get { return aLabel.Text; }
    }
    public string TxtCursor1
    {
      get { return dataC1Label.Text; }
    }
    public string TxtCursor2
    {
      get { return dataC2Label.Text; }
    }
    public string TxtCursorsDiff
    {
      get { return diffLabel.Text; }
    }
    public string TxtC1F
    {
      get { return fC1Label.Text; }
    }
    public string TxtC2F
    {
      get { return fC2Label.Text; }
    }
    public string TxtC1A
    {
      get { return aC1Label.Text; }
    }
    public string TxtC2A
    {
      get { return aC2Label.Text; }
    }
    public string TxtDiffF
    {
      get { return fDiffLabel.Text; }
    }
    public string TxtDiffA
    {
      get { return aDiffLabel.Text; }
    }
    public string TxtRefFreq
    {
      // The caption and its value are joined with one space.
      get { return refFreqLabel.Text + " " + refFreqValueLabel.Text; }
    }
    public string TxtCenterFreq
    {
      get { return cfLabel.Text + " " + cfValueLabel.Text; }
    }
    public string TxtCF
    {
      get
      {
        // Stays empty when there is no current instrument, so callers get "" instead of an
        // exception.
        string centerFreqText = "";
        string unit = "";
        SpectrumAnalyzerSettings settings;

        if (Instrument.Current != null)
        {
          settings = Instrument.Current.GetSetting<SpectrumAnalyzerSettings>();

          // The unit tier comes from Frequency, while the value shown is CentralFreq. The decimals
          // keep one-hertz resolution in every tier, for example 2,400,000 shown as 2.400000 MHz.
          if (settings.Frequency < 1000)
          {
            unit = Strings.Hz;
            centerFreqText = Strings.CF + " " + settings.CentralFreq.ToString("0.") + " " + unit;
          }
          else
            if (settings.Frequency < 1000000)
          {
            unit = Strings.kHz;
            centerFreqText = Strings.CF + " " + ((double)settings.CentralFreq / 1000).ToString("0.000") + " " + unit;
          }
          else
              if (settings.Frequency < 1000000000)
          {
            unit = Strings.MHz;
            centerFreqText = Strings.CF + " " + ((double)settings.CentralFreq / 1000000).ToString("0.000000") + " " + unit;
          }
          else
          {
            unit = Strings.GHz;
            centerFreqText = Strings.CF + " " + ((double)settings.CentralFreq / 1000000000).ToString("0.000000000") + " " + unit;
          }
        }

        return centerFreqText;
      }
    }
    public string TxtFreqSpan
    {
      get { return spanLabel.Text + " " + spanValueLabel.Text; }
    }
    /// <summary>
    /// Nothing in this class shows these labels again.
    /// </summary>
    public void HideRefFrequencyLabels()
    {
      LVThreadSafe.Hide(refFreqLabel);
      LVThreadSafe.Hide(refFreqValueLabel);
    }
    #endregion

    #region Methods
    /// <summary>
    /// Call this whenever the curve changes, because vertical-mode amplitudes are read from the
    /// curve only when the readings are updated.
    /// </summary>
    public void UpdateCurve(LVGraphicCurve c)
    {
      this.curve = c;
      UpdateCursorsData();
    }

    /// <summary>
    /// In horizontal mode the cursor positions are amplitudes, so they are shown directly after
    /// scaling by factor. In vertical mode they are frequencies, and the amplitude is read from the
    /// curve at each cursor. Vertical mode therefore needs curve to be set.
    /// </summary>
    public void UpdateCursorsData()
    {
      SpectrumAnalyzerSettings settings = Instrument.Current.GetSetting<SpectrumAnalyzerSettings>();
      float yC1;
      float yC2;

      // For example, with MaxLinInput cast to 500 in linear scale, factor is 0.001, so a position
      // of 0.25 is shown as 250, matching the mV unit label that OnLoad picks.
      float factor = 1; //Factor in order to convert (mV) to (V).

      // In Linear scale, factor depends on MaxLinInput, at the same 1000 boundary that OnLoad uses
      // to choose the mV or V unit label. In log scale the values are shown unscaled.
      if (settings.ScaleType == SpectrumAnalyzerSettings.ScaleTypes.Linear)
      {
        if ((int)settings.MaxLinInput < 1000)
          factor = 0.001f;
        else
          factor = 1f;
      }
      else
      {
        factor = 1f;
      }

      // Without both cursors, every reading shows "-" and the method returns before the refresh.
      if ((cursor1 == null) || (cursor2 == null))
      {
        // Blanking the readings leaves the arrow colours as they are, and no repaint follows.
        aC1Label.SetText("-");
        aC2Label.SetText("-");
        aDiffLabel.SetText("-");

        fC1Label.SetText("-");
        fC2Label.SetText("-");
        fDiffLabel.SetText("-");
        return;
      }

      if ((settings.Cursor == SpectrumAnalyzerSettings.Cursors.Horizontal)
        || (settings.Cursor == SpectrumAnalyzerSettings.Cursors.BothH))
      {
        // For example, positions 3.2 and 1.0 with factor 1 show 3.2, 1.0 and a difference of 2.2.
        // A C2 above C1 gives a negative difference.
        aC1Label.SetText((cursor1.Position / factor).ToString(AMPFORMAT));
        aC2Label.SetText((cursor2.Position / factor).ToString(AMPFORMAT));
        // In horizontal mode the amplitude difference keeps its sign (C1 minus C2), while vertical
        // mode shows absolute differences.
        aDiffLabel.SetText(((cursor1.Position - cursor2.Position) / factor).ToString(AMPFORMAT));
      }
      else
        if ((settings.Cursor == SpectrumAnalyzerSettings.Cursors.Vertical)
        || (settings.Cursor == SpectrumAnalyzerSettings.Cursors.BothV))
      {
        // Frequencies are shown raw, in the ToHzFactor unit that also picks the fLabel unit, so a
        // position of 2450 with kHz labels reads "2450.000".
        fC1Label.SetText(cursor1.Position.ToString(FREQFORMAT));
        fC2Label.SetText(cursor2.Position.ToString(FREQFORMAT));
        fDiffLabel.SetText(Math.Abs(cursor1.Position - cursor2.Position).ToString(FREQFORMAT));

        // When the curve has no data, the amplitude fields show "-" and the frequencies stay
        // visible.
        if (curve.MaxDataNumber > 0)
        {
          // The factor is read once here, so both cursors are converted with the same tier.
          long hz = ToHzFactor();
          // Cursor positions are multiplied by ToHzFactor because the curve is indexed in Hz.
          yC1 = curve.GetYAtXPosition(cursor1.Position * hz) / factor;
          aC1Label.SetText(yC1.ToString(AMPFORMAT));

          yC2 = curve.GetYAtXPosition(cursor2.Position * hz) / factor;
          aC2Label.SetText(yC2.ToString(AMPFORMAT));

          // Taken as a magnitude, so swapping the cursors does not change it.
          aDiffLabel.SetText(Math.Abs((yC2 - yC1)).ToString(AMPFORMAT));
        }
        else
        {
          aC1Label.SetText("-");
          aC2Label.SetText("-");
          aDiffLabel.SetText("-");
        }
      }

      // This repaint also brings in arrow colours that UpdateCursors changed before this call.
      LVThreadSafe.Refresh(this);
    }

    /// <summary>
    /// Hides only the drawn frames and arrows. Whether the peak labels react to clicks depends on
    /// the Enabled state that UpdateCursors sets.
    /// </summary>
    public bool PeakLabelsVisible
    {
      get;
      set;
    }

    /// <summary>
    /// These four directions are passed to DrawArrow for the step arrows only. The peak arrows
    /// always use fixed Left and Right.
    /// </summary>
    public ArrowPoint LeftC1ArrowPoint
    {
      get;
      set;
    }

    public ArrowPoint RightC1ArrowPoint
    {
      get;
      set;
    }


    public ArrowPoint LeftC2ArrowPoint
    {
      get;
      set;
    }

    public ArrowPoint RightC2ArrowPoint
    {
      get;
      set;
    }
    #endregion

    #region Overriden Pane
    /// <summary>
    /// The base panel paints first, so the frames and arrows are drawn over it.
    /// </summary>
    protected override void OnPaint(PaintEventArgs e)
    {
      base.OnPaint(e);

      // The panel draws the arrow frames and arrows itself, because the arrow labels have no text
      // and a transparent fore colour. The right frames are shifted one pixel left.
      e.Graphics.DrawRectangles(new Pen(scrollColor, 1),
        new RectangleF[] { leftC2Label.Bounds,
        new RectangleF(
          new PointF(rightC2Label.Bounds.X-1, rightC2Label.Bounds.Y), rightC2Label.Bounds.Size),
        leftC1Label.Bounds,
        new RectangleF(
          new PointF(rightC1Label.Bounds.X-1, rightC1Label.Bounds.Y), rightC1Label.Bounds.Size) });
      // Every step arrow uses scrollColor, so all four change colour together when the cursor mode
      // changes.
      DrawArrow(leftC1Label, e, scrollColor, 1, LeftC1ArrowPoint, false);
      DrawArrow(rightC1Label, e, scrollColor, 1, RightC1ArrowPoint, false);
      DrawArrow(leftC2Label, e, scrollColor, 1, LeftC2ArrowPoint, false);
      DrawArrow(rightC2Label, e, scrollColor, 1, RightC2ArrowPoint, false);

      // Peak arrows are drawn only when PeakLabelsVisible is set. Their colour comes from
      // scrollPeakColor, which stays grey while the peak arrows are disabled.
      if (PeakLabelsVisible == true)
      {
        e.Graphics.DrawRectangles(new Pen(scrollPeakColor, 1),
          new RectangleF[] { peakLeftC1Label.Bounds, peakRightC1Label.Bounds, peakLeftC2Label.Bounds, peakRightC2Label.Bounds });
        DrawArrow(peakLeftC1Label, e, scrollPeakColor, 1, ArrowPoint.Left, true);
        DrawArrow(peakRightC1Label, e, scrollPeakColor, 1, ArrowPoint.Right, true);
        DrawArrow(peakLeftC2Label, e, scrollPeakColor, 1, ArrowPoint.Left, true);
        DrawArrow(peakRightC2Label, e, scrollPeakColor, 1, ArrowPoint.Right, true);
      }
    }

    protected override void OnSizeChanged(EventArgs e)
    {
      base.OnSizeChanged(e);
      // A size change forces a full repaint so the hand-drawn frames follow the labels that moved.
      this.Refresh();
    }
    #endregion

    #region Pane events
    /// <summary>
    /// Handlers are removed for the same seven settings that OnLoad subscribes to, so both lists
    /// must be kept the same. A newly built delegate still removes the earlier one, because
    /// delegate equality compares target and method.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      // When no instrument or settings object is present, no handler is removed and disposal goes
      // on.
      SpectrumAnalyzerSettings settings;

      if (Instrument.Current != null)
      {
        settings = Instrument.Current.GetSetting<SpectrumAnalyzerSettings>();

        if (settings != null)
        {
          settings["Frequency"].SettingsChanged -= new SettingsHandler(this.OnSettingsChanged);
          settings["FreqSpan"].SettingsChanged -= new SettingsHandler(this.OnSettingsChanged);
          settings["CentralFreq"].SettingsChanged -= new SettingsHandler(this.OnSettingsChanged);
          settings["MaxLinInput"].SettingsChanged -= new SettingsHandler(this.OnSettingsChanged);
          settings["StartFreq"].SettingsChanged -= new SettingsHandler(this.OnSettingsChanged);
          settings["FreqCursorPos"].SettingsChanged -= new SettingsHandler(this.OnSettingsChanged);
          settings["ScaleType"].SettingsChanged -= new SettingsHandler(this.OnSettingsChanged);
        }
      }

      if (disposing && (components != null))
        components.Dispose();

      // The base class is disposed last, after the handlers and components have been released.
      base.Dispose(disposing);
    }

    // Peak Left click on C1 (go left until true peak is reached)
    private void OnScrollC1PeakLeftClick(object sender, EventArgs e)
    {
      // The arrows can be clicked before UpdateCursors has supplied the cursor. In that case
      // nothing moves and no event is raised.
      if (cursor1 != null)
      {
        DetectPeak(cursor1, RaltaLia.Windows.Forms.Orientation.Left);
        UpdateCursorsData();
        if (CursorChanged != null)
          CursorChanged(this, e);
      }
    }

    // Left click on C1
    private void OnScrollC1LeftClick(object sender, EventArgs e)
    {
      if (cursor1 != null)
      {
        // For example, in horizontal linear mode with MaxLinInput cast to 500, the width is 3000,
        // so each click moves the cursor by 150.
        float fWidth = GetCursorRangeWidth();

        // Each arrow click steps the cursor by 5 % of the range width and clamps it to the axis
        // limits, so the cursor never leaves the axis.
        float fPos = cursor1.Position - (0.05f * fWidth);
        // For example, with Axis.Min at 0 and the cursor at 10, a step of 50 gives -40, so the
        // cursor is set to 0. A value exactly on a limit is also set to that limit.
        if (fPos <= cursor1.Axis.Min)
          cursor1.Position = cursor1.Axis.Min;
        else
          if (fPos >= cursor1.Axis.Max)
          cursor1.Position = cursor1.Axis.Max;
        else
          cursor1.Position = fPos;

        UpdateCursorsData();

        if (CursorChanged != null)
          CursorChanged(this, e);
      }
    }

    // Right click on C1
    private void OnScrollC1RightClick(object sender, EventArgs e)
    {
      if (cursor1 != null)
      {
        float fWidth = GetCursorRangeWidth();

        // The same as the left step with the sign reversed. From 990 on an axis whose Max is 1000,
        // a step of 50 stops at 1000.
        float fPos = cursor1.Position + (0.05f * fWidth);
        if (fPos <= cursor1.Axis.Min)
          cursor1.Position = cursor1.Axis.Min;
        else
          if (fPos >= cursor1.Axis.Max)
          cursor1.Position = cursor1.Axis.Max;
        else
          cursor1.Position = fPos;

        UpdateCursorsData();

        if (CursorChanged != null)
          CursorChanged(this, e);
      }
    }

    // Peak Right click on C1 (go right until true peak is reached)
    private void OnScrollC1PeakRightClick(object sender, EventArgs e)
    {
      if (cursor1 != null)
      {
        // DetectPeak already calls UpdateCursorsData before returning.
        DetectPeak(cursor1, RaltaLia.Windows.Forms.Orientation.Right);
        if (CursorChanged != null)
          CursorChanged(this, e);
      }
    }

    // Peak Left click on C2(go left until true peak is reached)
    private void OnScrollC2PeakLeftClick(object sender, EventArgs e)
    {
      // This mirrors the C1 peak-left handler for cursor C2.
      if (cursor2 != null)
      {
        DetectPeak(cursor2, RaltaLia.Windows.Forms.Orientation.Left);
        UpdateCursorsData();
        if (CursorChanged != null)
          CursorChanged(this, e);
      }
    }

    // Left click on C2
    private void OnScrollC2LeftClick(object sender, EventArgs e)
    {
      if (cursor2 != null)
      {
        // This mirrors the C1 left step, using the same range width for both cursors.
        float fWidth = GetCursorRangeWidth();

        float fPos = cursor2.Position - (0.05f * fWidth);
        if (fPos <= cursor2.Axis.Min)
          cursor2.Position = cursor2.Axis.Min;
        else
          if (fPos >= cursor2.Axis.Max)
          cursor2.Position = cursor2.Axis.Max;
        else
          cursor2.Position = fPos;

        UpdateCursorsData();

        if (CursorChanged != null)
          CursorChanged(this, e);
      }
    }

    // Right click on C2
    private void OnScrollC2RightClick(object sender, EventArgs e)
    {
      if (cursor2 != null)
      {
        // This mirrors the C1 right step for cursor C2, with the same clamping to its own axis.
        float fWidth = GetCursorRangeWidth();

        float fPos = cursor2.Position + (0.05f * fWidth);

        if (fPos <= cursor2.Axis.Min)
          cursor2.Position = cursor2.Axis.Min;
        else
          if (fPos >= cursor2.Axis.Max)
          cursor2.Position = cursor2.Axis.Max;
        else
          cursor2.Position = fPos;

        UpdateCursorsData();

        if (CursorChanged != null)
          CursorChanged(this, e);
      }
    }

    // Peak Right click on C2(go right until true peak is reached)
    private void OnScrollC2PeakRightClick(object sender, EventArgs e)
    {
      if (cursor2 != null)
      {
        // This mirrors the C1 peak-right handler, and it also calls UpdateCursorsData directly.
        DetectPeak(cursor2, RaltaLia.Windows.Forms.Orientation.Right);
        UpdateCursorsData();
        if (CursorChanged != null)
          CursorChanged(this, e);
      }
    }

    // Returns the width of the range a cursor moves in
    private float GetCursorRangeWidth()
    {
      // The width is in the same unit as the cursor positions, so the 5 % step in the click
      // handlers moves the cursor in the unit the readings show.
      SpectrumAnalyzerSettings settings = Instrument.Current.GetSetting<SpectrumAnalyzerSettings>();

      if ((settings.Cursor == SpectrumAnalyzerSettings.Cursors.Horizontal)
        || (settings.Cursor == SpectrumAnalyzerSettings.Cursors.BothH))
      {
        // For example, MaxLinInput cast to 500 gives 3000. In log scale the int value of LogScale
        // is used in the same way.
        if (settings.ScaleType == SpectrumAnalyzerSettings.ScaleTypes.Linear)
          return (int)settings.MaxLinInput * 6f;
        else
          return (int)settings.LogScale * 6f;
      }
      else
      {
        long hz = ToHzFactor();
        // For example, a span whose int value is 100,000 with a factor of 1000 gives a width of
        // 1000, so each arrow click moves the cursor 50.
        return ((int)settings.FreqSpan * 10f) / hz;
      }
    }

    // Returns factor to convert position to Hz
    private long ToHzFactor()
    {
      // Takes the first non-zero quotient of CentralFreq by 1,000,000,000, then 1,000,000, then
      // 1000. For example, 2,450,000 first gives 2 at the second test, so the factor is 1,000,000.
      // A positive value under 1000 gives 1.
      SpectrumAnalyzerSettings settings = Instrument.Current.GetSetting<SpectrumAnalyzerSettings>();

      if ((settings.CentralFreq / 1000000000) != 0)
        return 1000000000;
      else
        if ((settings.CentralFreq / 1000000) != 0)
        return 1000000;
      else
          if ((settings.CentralFreq / 1000) != 0)
        return 1000;
      else
        return 1;
    }

    // Detect peak in the specified direction and change cursor position to it
    private void DetectPeak(LVGraphicCursor cursor, RaltaLia.Windows.Forms.Orientation direction)
    {
      SpectrumAnalyzerSettings settings = Instrument.Current.GetSetting<SpectrumAnalyzerSettings>();

      float threshold;
      int currentDataIndex, highestDataIndex;
      float current;
      // highest starts at 0 but is set again at the first sample under the threshold, so this
      // start value never picks the peak.
      float highest = 0;
      bool seenBelow = false;
      bool seenAbove = false;
      bool detected = false;

      // The threshold is the amplitude cursor setting, compared directly with the curve's Y
      // values.
      threshold = settings.AmplCursorPos;
      // The cursor position is scaled to Hz because curve X values are compared in Hz. When the
      // curve has no data, -1 comes back and the loop does not run.
      currentDataIndex = GetDataIndexFromPos(cursor.Position * ToHzFactor(), direction);
      // For example, walking right with a threshold of 10 over Y values 12, 8, 15, 20, 14, 9: the
      // 12 is skipped, the 8 arms the search, 15, 20 and 14 are tracked, and the 9 ends the walk,
      // so the cursor moves to the sample at 20.
      highestDataIndex = currentDataIndex;

      // From the start index the walk goes one sample at a time in the chosen direction. The first
      // sample under AmplCursorPos arms the search, samples over it are tracked for the highest
      // one, and the next sample under it ends the walk. The cursor then moves to the highest
      // sample found. If the data ends first, the cursor is not moved.
      while ((currentDataIndex >= 0) && currentDataIndex < curve.Data.Count && (detected == false))
      {
        // Each sample's Y is read back through its own X, in the same way the readings read
        // amplitudes.
        current = curve.GetYAtXPosition(curve.Data[currentDataIndex].X);

        // Before any sample rises over the threshold, each sample under it resets highest, so the
        // peak is only measured from the last dip under the threshold.
        if (current < threshold)
        {
          if (seenAbove)
          {
            detected = true;
            // Data X is in Hz and cursor positions are in ToHzFactor units, so the X value is
            // divided back. For example, with a factor of 1000, an X of 2,450,000 gives a position
            // of 2450.
            cursor.Position = curve.Data[highestDataIndex].X / ToHzFactor();
          }
          else
          {
            seenBelow = true;
            highest = current;
          }
        }
        else
          if ((current > threshold) && seenBelow)
        {
          seenAbove = true;
          if (current > highest)
          {
            highestDataIndex = currentDataIndex;
            highest = current;
          }
        }

        // Any direction other than Right walks toward lower indices.
        if (direction == RaltaLia.Windows.Forms.Orientation.Right)
          currentDataIndex++;
        else
          currentDataIndex--;
      }

      // The readings are refreshed even when no peak was found and the cursor stayed where it was.
      UpdateCursorsData();
    }

    // Returns the index of the data where x position is current cursor pos
    private int GetDataIndexFromPos(float pos, RaltaLia.Windows.Forms.Orientation direction)
    {
      // This is a binary search over X, which must be in ascending order. It keeps Data[k].X < pos
      // <= Data[j].X, with j starting at Count.
      int i, j, k;

      // j starts one past the last index, but the midpoint i always lies strictly between k and j,
      // so Data[Count] is never read.
      j = curve.Data.Count;
      k = 0;

      // An empty curve returns -1, which DetectPeak treats as nothing to search.
      if (curve.Data.Count != 0)
      {
        while (j - k > 1)
        {
          // With a single sample the loop does not run, leaving k = 0 and j = 1.
          i = (j + k) / 2;

          if (curve.Data[i].X >= pos)
            j = i;
          else
            k = i;
        }

        // An exact match returns its own index. Otherwise the two neighbours are chosen by
        // direction: with X = 0, 10, 20, 30 and pos 15, k = 1 (X = 10) and j = 2 (X = 20), so
        // Right returns 1 and Left returns 2.
        if (curve.Data[k].X == pos)
          return k;
        else
          if (j < curve.Data.Count && curve.Data[j].X == pos)
          return j;
        else
          if (direction == RaltaLia.Windows.Forms.Orientation.Right)
          return k;
        else
          return Math.Min(j, curve.Data.Count - 1);
      }
      else
        return -1;
    }

    // Update current reference frequency label
    protected void UpdateRefFrequency()
    {
      // Without a current instrument the label keeps its previous text.
      if (Instrument.Current != null)
      {
        SpectrumAnalyzerSettings settings = Instrument.Current.GetSetting<SpectrumAnalyzerSettings>();
        String unit = "";

        if (settings.Frequency < 1000)
        {
          unit = Strings.Hz;
          refFreqValueLabel.Text = settings.Frequency.ToString("0.") + " " + unit;
        }
        else
          if (settings.Frequency < 1000000)
        {
          unit = Strings.kHz;
          // For example, 45,000 is shown as "45.000 kHz".
          refFreqValueLabel.Text = ((double)settings.Frequency / 1000).ToString("0.000") + " " + unit;
        }
        else
            if (settings.Frequency < 1000000000)
        {
          unit = Strings.MHz;
          // The MHz and GHz tiers show fewer decimals than TxtCF, down to 100 Hz and 1 kHz steps.
          refFreqValueLabel.Text = ((double)settings.Frequency / 1000000).ToString("0.0000") + " " + unit;
        }
        else
        {
          unit = Strings.GHz;
          refFreqValueLabel.Text = ((double)settings.Frequency / 1000000000).ToString("0.000000") + " " + unit;
        }
      }
    }

    // Update current central frequency label
    protected void UpdateCentralFrequency()
    {
      // Unlike TxtCF, the tier here comes from CentralFreq itself, so the unit always matches the
      // value shown.
      if (Instrument.Current != null)
      {
        SpectrumAnalyzerSettings settings = Instrument.Current.GetSetting<SpectrumAnalyzerSettings>();
        string unit = "";

        if (settings.CentralFreq < 1000)
        {
          unit = Strings.Hz;
          cfValueLabel.Text = settings.CentralFreq.ToString("0.") + " " + unit;
        }
        else
          if (settings.CentralFreq < 1000000)
        {
          unit = Strings.kHz;
          // For example, 45,000 is shown as "45.000 kHz", and 2,400,000 falls into the next tier
          // as "2.4000 MHz".
          cfValueLabel.Text = ((double)settings.CentralFreq / 1000).ToString("0.000") + " " + unit;
        }
        else
            if (settings.CentralFreq < 1000000000)
        {
          unit = Strings.MHz;
          cfValueLabel.Text = ((double)settings.CentralFreq / 1000000).ToString("0.0000") + " " + unit;
        }
        else
        {
          unit = Strings.GHz;
          cfValueLabel.Text = ((double)settings.CentralFreq / 1000000000).ToString("0.000000") + " " + unit;
        }
      }
    }

    // Occurs when Spectrum Data Panel gets loaded
    private void OnLoad(object sender, EventArgs e)
    {
      // Returning early in the designer avoids touching Instrument.Current, which the designer
      // does not provide.
      if (this.DesignMode)
        return;

      if (Instrument.Current != null)
      {
        SpectrumAnalyzerSettings settings = Instrument.Current.GetSetting<SpectrumAnalyzerSettings>();

        // These seven subscriptions must match the seven removals in Dispose. Adding a setting
        // here without removing it there leaves the handler attached to the settings.
        settings["Frequency"].SettingsChanged += new SettingsHandler(this.OnSettingsChanged);
        settings["FreqSpan"].SettingsChanged += new SettingsHandler(this.OnSettingsChanged);
        settings["CentralFreq"].SettingsChanged += new SettingsHandler(this.OnSettingsChanged);
        settings["MaxLinInput"].SettingsChanged += new SettingsHandler(this.OnSettingsChanged);
        settings["StartFreq"].SettingsChanged += new SettingsHandler(this.OnSettingsChanged);
        settings["FreqCursorPos"].SettingsChanged += new SettingsHandler(this.OnSettingsChanged);
        settings["ScaleType"].SettingsChanged += new SettingsHandler(this.OnSettingsChanged);

        // Span and resolution bandwidth are enum values turned into localized text, not numbers
        // formatted here.
        spanValueLabel.Text = EnumLocalization.GetTranslatedText(settings.FreqSpan);
        resolutionValueLabel.Text = EnumLocalization.GetTranslatedText(settings.ResolutionBandwidth);

        UpdateRefFrequency();
        UpdateCentralFrequency();

        refFreqLabel.Text = Strings.RefFreq;
        fLabel.Text = Strings.f;

        string amplitudeUnit = "";
        string frequencyUnit = "";
        //Updates Unit labels
        if (settings.ScaleType == SpectrumAnalyzerSettings.ScaleTypes.Linear)
        {
          if ((int)settings.MaxLinInput < 1000)
          {
            amplitudeUnit = Strings.mV;
          }
          else
            amplitudeUnit = Strings.V;
        }
        else
        {
          amplitudeUnit = Strings.dBm;
        }

        // For example, linear scale with MaxLinInput cast below 1000 gives "A (mV)", while any
        // other scale gives the dBm unit.
        aLabel.SetText(Strings.A + " (" + amplitudeUnit + ")");

        // These are the same tier limits as UpdateCentralFrequency, so the f unit matches the unit
        // of the centre frequency.
        if (settings.CentralFreq < 1000)
        {
          frequencyUnit = Strings.Hz;
        }
        else
          if (settings.CentralFreq < 1000000)
        {
          frequencyUnit = Strings.kHz;
        }
        else
            if (settings.CentralFreq < 1000000000)
        {
          frequencyUnit = Strings.MHz;
        }
        else
        {
          frequencyUnit = Strings.GHz;
        }

        fLabel.SetText(Strings.f + " (" + frequencyUnit + ")");

      }

      // These captions are set even when there is no current instrument.
      spanLabel.Text = Strings.FreqSpan;
      diffLabel.Text = Strings.Diff;
      scrollC1Label.Text = Strings.Cur1;
      dataC1Label.Text = Strings.Cur1;
      scrollC2Label.Text = Strings.Cur2;
      dataC2Label.Text = Strings.Cur2;
    }

    private void OnSettingsChanged(Object sender, SettingEventArgs e)
    {
      // Instrument.Current is read without a null check. Reaching this handler needs the
      // subscriptions that OnLoad made while an instrument was present.
      SpectrumAnalyzerSettings settings = Instrument.Current.GetSetting<SpectrumAnalyzerSettings>();
      float startFreq = settings.StartFreq;
      // The span enum is used by its int value as a number in the frequency formula below.
      float freqSpan = (int)settings.FreqSpan;

      switch (e.Setting.Name)
      {
        case "Frequency":          
          UpdateRefFrequency();

          if ((settings.Cursor == SpectrumAnalyzerSettings.Cursors.Horizontal)
            || (settings.Cursor == SpectrumAnalyzerSettings.Cursors.BothH))
          {
            // The value shown is start frequency plus position times span, divided by 1000 and
            // rounded to two places. For example, a start of 1000, a position of 0.5 and a span of
            // 2000 show 2.
            fC1Label.Text = Convert.ToString(Math.Round((startFreq + (cursor1.Position * freqSpan)) / 1000, 2));
            fC2Label.Text = Convert.ToString(Math.Round((startFreq + (cursor2.Position * freqSpan)) / 1000, 2));
          }
          break;
        // The same formula as the Frequency case, applied only in vertical cursor modes.
        case "FreqCursorPos":
          if ((settings.Cursor == SpectrumAnalyzerSettings.Cursors.Vertical)
            || (settings.Cursor == SpectrumAnalyzerSettings.Cursors.BothV))
          {
            fC1Label.Text = Convert.ToString(Math.Round((startFreq + (cursor1.Position * freqSpan)) / 1000, 2));
            fC2Label.Text = Convert.ToString(Math.Round((startFreq + (cursor2.Position * freqSpan)) / 1000, 2));
          }
          break;
        // Only the captions change here. The step width picks up the new span on the next arrow
        // click, through GetCursorRangeWidth.
        case "FreqSpan":
          spanValueLabel.Text = EnumLocalization.GetTranslatedText(settings.FreqSpan);
          resolutionValueLabel.Text = EnumLocalization.GetTranslatedText(settings.ResolutionBandwidth);
          break;
        // A new centre frequency can change ToHzFactor, so the readings are recomputed after the
        // unit label has been updated.
        case "CentralFreq":
          string frequencyUnit = "";
          if (settings.CentralFreq < 1000)
          {
            frequencyUnit = Strings.Hz;
          }
          else
            if (settings.CentralFreq < 1000000)
          {
            frequencyUnit = Strings.kHz;
          }
          else
              if (settings.CentralFreq < 1000000000)
          {
            frequencyUnit = Strings.MHz;
          }
          else
          {
            frequencyUnit = Strings.GHz;
          }

          fLabel.SetText(Strings.f + " (" + frequencyUnit + ")");
          // The unit label is set before UpdateCursorsData, so the new readings and their unit
          // change together.
          UpdateCursorsData();
          // The centre-frequency value label is updated after the readings.
          UpdateCentralFrequency();
          break;
        case "MaxLinInput":
        // Both settings change the amplitude unit and factor, so they share one branch.
        case "ScaleType":
          string amplitudeUnit = "";
          if (settings.ScaleType == SpectrumAnalyzerSettings.ScaleTypes.Linear)
          {
            if ((int)settings.MaxLinInput < 1000)
            {
              amplitudeUnit = Strings.mV;
            }
            else
              amplitudeUnit = Strings.V;
          }
          else
          {
            amplitudeUnit = Strings.dBm;

          }
          // UpdateCursorsData then recomputes its factor from the same settings, so the readings
          // and the unit change together.
          aLabel.SetText(Strings.A + " (" + amplitudeUnit + ")");
          UpdateCursorsData();
          break;
      }
    }

    #endregion

    #region Methods

    #region Translation
    /// <summary>Translate the panel display strings into a new language</summary>
    public override void Translate()
    {
      // Labels are checked because Translate may run before InitializeComponent has created them.
      if (refFreqLabel != null)
      {
        // aLabel and fLabel get their bare names here. The unit suffix is added only by OnLoad and
        // OnSettingsChanged.
        refFreqLabel.Text = Strings.RefFreq;
        cfLabel.Text = Strings.CF;
        spanLabel.Text = Strings.FreqSpan;
        diffLabel.Text = Strings.Diff;
        dataC1Label.Text = Strings.Cur1;
        dataC2Label.Text = Strings.Cur2;
        scrollC1Label.Text = Strings.Cur1;
        scrollC2Label.Text = Strings.Cur2;
        aLabel.Text = Strings.A;
        fLabel.Text = Strings.f;
      }  
    }
    #endregion

    #endregion

    #region Designer generated code

    private System.ComponentModel.IContainer components;
    /// <summary>
    /// The C1 row of arrows sits at y 71 and the C2 row at y 87. From left to right they are
    /// peak-left at x 74, left at 90, right at 106 and peak-right at 122.
    /// </summary>
    private System.Windows.Forms.Label refFreqLabel;
    private System.Windows.Forms.Label refFreqValueLabel;
    private System.Windows.Forms.Label spanValueLabel;
    private System.Windows.Forms.Label spanLabel;
    private System.Windows.Forms.Label scrollC1Label;
    private System.Windows.Forms.Label scrollC2Label;
    private System.Windows.Forms.Label peakLeftC1Label;
    private System.Windows.Forms.Label leftC1Label;
    private System.Windows.Forms.Label peakRightC1Label;
    private System.Windows.Forms.Label rightC1Label;
    private System.Windows.Forms.Label rightC2Label;
    private System.Windows.Forms.Label peakRightC2Label;
    private System.Windows.Forms.Label leftC2Label;
    private System.Windows.Forms.Label peakLeftC2Label;
    private System.Windows.Forms.Label dataC1Label;
    private System.Windows.Forms.Label dataC2Label;
    private System.Windows.Forms.Label diffLabel;
    private System.Windows.Forms.Label fLabel;
    private System.Windows.Forms.Label aLabel;
    private System.Windows.Forms.Label fC1Label;
    private System.Windows.Forms.Label aC1Label;
    private System.Windows.Forms.Label aC2Label;
    private System.Windows.Forms.Label fC2Label;
    private System.Windows.Forms.Label aDiffLabel;
    private System.Windows.Forms.Label fDiffLabel;
    private System.Windows.Forms.Label cfLabel;
    private System.Windows.Forms.Label cfValueLabel;
    private System.Windows.Forms.Label resolutionBandwithLabel;
    private System.Windows.Forms.Label resolutionValueLabel;

    /// <summary>
    /// Lays out the panel at 557 by 121 on black. The arrow labels are 16 by 16 with no text and a
    /// transparent fore colour, and each is wired to its click handler. Load is wired to OnLoad.
    /// </summary>
    private void InitializeComponent()
    {
      this.refFreqLabel = new System.Windows.Forms.Label();
      this.refFreqValueLabel = new System.Windows.Forms.Label();
      this.spanValueLabel = new System.Windows.Forms.Label();
      this.spanLabel = new System.Windows.Forms.Label();
      this.scrollC1Label = new System.Windows.Forms.Label();
      this.scrollC2Label = new System.Windows.Forms.Label();
      this.peakLeftC1Label = new System.Windows.Forms.Label();
      this.leftC1Label = new System.Windows.Forms.Label();
      this.peakRightC1Label = new System.Windows.Forms.Label();
      this.rightC1Label = new System.Windows.Forms.Label();
      this.rightC2Label = new System.Windows.Forms.Label();
      this.peakRightC2Label = new System.Windows.Forms.Label();
      this.leftC2Label = new System.Windows.Forms.Label();
      this.peakLeftC2Label = new System.Windows.Forms.Label();
      this.dataC1Label = new System.Windows.Forms.Label();
      this.dataC2Label = new System.Windows.Forms.Label();
      this.diffLabel = new System.Windows.Forms.Label();
      this.fLabel = new System.Windows.Forms.Label();
      this.aLabel = new System.Windows.Forms.Label();
      this.fC1Label = new System.Windows.Forms.Label();
      this.aC1Label = new System.Windows.Forms.Label();
      this.aC2Label = new System.Windows.Forms.Label();
      this.fC2Label = new System.Windows.Forms.Label();
      this.aDiffLabel = new System.Windows.Forms.Label();
      this.fDiffLabel = new System.Windows.Forms.Label();
      this.cfLabel = new System.Windows.Forms.Label();
      this.cfValueLabel = new System.Windows.Forms.Label();
      this.resolutionBandwithLabel = new System.Windows.Forms.Label();
      this.resolutionValueLabel = new System.Windows.Forms.Label();
      this.SuspendLayout();
      // 
      // refFreqLabel
      // 
      this.refFreqLabel.BackColor = System.Drawing.Color.Transparent;
      this.refFreqLabel.ForeColor = System.Drawing.Color.White;
      this.refFreqLabel.Location = new System.Drawing.Point(12, 16);
      this.refFreqLabel.Name = "refFreqLabel";
      this.refFreqLabel.Size = new System.Drawing.Size(180, 18);
      this.refFreqLabel.TabIndex = 0;
      this.refFreqLabel.Text = "Reference Frequency (R):";
      this.refFreqLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
      // 
      // refFreqValueLabel
      // 
      this.refFreqValueLabel.BackColor = System.Drawing.Color.Transparent;
      this.refFreqValueLabel.ForeColor = System.Drawing.Color.White;
      this.refFreqValueLabel.Location = new System.Drawing.Point(200, 16);
      this.refFreqValueLabel.Name = "refFreqValueLabel";
      this.refFreqValueLabel.Size = new System.Drawing.Size(87, 18);
      this.refFreqValueLabel.TabIndex = 1;
      this.refFreqValueLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
      // 
      // spanValueLabel
      // 
      this.spanValueLabel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
      this.spanValueLabel.BackColor = System.Drawing.Color.Transparent;
      this.spanValueLabel.ForeColor = System.Drawing.Color.White;
      this.spanValueLabel.Location = new System.Drawing.Point(437, 16);
      this.spanValueLabel.Name = "spanValueLabel";
      this.spanValueLabel.Size = new System.Drawing.Size(87, 18);
      this.spanValueLabel.TabIndex = 3;
      this.spanValueLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
      // 
      // spanLabel
      // 
      this.spanLabel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
      this.spanLabel.BackColor = System.Drawing.Color.Transparent;
      this.spanLabel.ForeColor = System.Drawing.Color.White;
      this.spanLabel.Location = new System.Drawing.Point(279, 16);
      this.spanLabel.Name = "spanLabel";
      this.spanLabel.Size = new System.Drawing.Size(150, 18);
      this.spanLabel.TabIndex = 2;
      this.spanLabel.Text = "Span :";
      this.spanLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
      // 
      // scrollC1Label
      // 
      this.scrollC1Label.Anchor = System.Windows.Forms.AnchorStyles.None;
      this.scrollC1Label.BackColor = System.Drawing.Color.Transparent;
      this.scrollC1Label.ForeColor = System.Drawing.Color.Red;
      this.scrollC1Label.Location = new System.Drawing.Point(18, 68);
      this.scrollC1Label.Name = "scrollC1Label";
      this.scrollC1Label.Size = new System.Drawing.Size(48, 23);
      this.scrollC1Label.TabIndex = 4;
      this.scrollC1Label.Text = "C1";
      this.scrollC1Label.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // scrollC2Label
      // 
      this.scrollC2Label.Anchor = System.Windows.Forms.AnchorStyles.None;
      this.scrollC2Label.BackColor = System.Drawing.Color.Transparent;
      this.scrollC2Label.ForeColor = System.Drawing.Color.DeepSkyBlue;
      this.scrollC2Label.Location = new System.Drawing.Point(18, 84);
      this.scrollC2Label.Name = "scrollC2Label";
      this.scrollC2Label.Size = new System.Drawing.Size(48, 26);
      this.scrollC2Label.TabIndex = 5;
      this.scrollC2Label.Text = "C2";
      this.scrollC2Label.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // peakLeftC1Label
      // 
      this.peakLeftC1Label.Anchor = System.Windows.Forms.AnchorStyles.None;
      this.peakLeftC1Label.BackColor = System.Drawing.Color.Transparent;
      this.peakLeftC1Label.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.peakLeftC1Label.ForeColor = System.Drawing.Color.Transparent;
      this.peakLeftC1Label.Location = new System.Drawing.Point(74, 71);
      this.peakLeftC1Label.Name = "peakLeftC1Label";
      this.peakLeftC1Label.Size = new System.Drawing.Size(16, 16);
      this.peakLeftC1Label.TabIndex = 6;
      this.peakLeftC1Label.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.peakLeftC1Label.Click += new System.EventHandler(this.OnScrollC1PeakLeftClick);

      // 
      // leftC1Label
      // 
      this.leftC1Label.Anchor = System.Windows.Forms.AnchorStyles.None;
      this.leftC1Label.BackColor = System.Drawing.Color.Transparent;
      this.leftC1Label.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.leftC1Label.ForeColor = System.Drawing.Color.Transparent;
      this.leftC1Label.Location = new System.Drawing.Point(90, 71);
      this.leftC1Label.Name = "leftC1Label";
      this.leftC1Label.Size = new System.Drawing.Size(16, 16);
      this.leftC1Label.TabIndex = 7;
      this.leftC1Label.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.leftC1Label.Click += new System.EventHandler(this.OnScrollC1LeftClick);
      // 
      // peakRightC1Label
      // 
      this.peakRightC1Label.Anchor = System.Windows.Forms.AnchorStyles.None;
      this.peakRightC1Label.BackColor = System.Drawing.Color.Transparent;
      this.peakRightC1Label.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.peakRightC1Label.ForeColor = System.Drawing.Color.Transparent;
      this.peakRightC1Label.Location = new System.Drawing.Point(122, 71);
      this.peakRightC1Label.Name = "peakRightC1Label";
      this.peakRightC1Label.Size = new System.Drawing.Size(16, 16);
      this.peakRightC1Label.TabIndex = 8;
      this.peakRightC1Label.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.peakRightC1Label.Click += new System.EventHandler(this.OnScrollC1PeakRightClick);
      // 
      // rightC1Label
      // 
      this.rightC1Label.Anchor = System.Windows.Forms.AnchorStyles.None;
      this.rightC1Label.BackColor = System.Drawing.Color.Transparent;
      this.rightC1Label.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.rightC1Label.ForeColor = System.Drawing.Color.Transparent;
      this.rightC1Label.Location = new System.Drawing.Point(106, 71);
      this.rightC1Label.Name = "rightC1Label";
      this.rightC1Label.Size = new System.Drawing.Size(16, 16);
      this.rightC1Label.TabIndex = 9;
      this.rightC1Label.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.rightC1Label.Click += new System.EventHandler(this.OnScrollC1RightClick);
      // 
      // rightC2Label
      // 
      this.rightC2Label.Anchor = System.Windows.Forms.AnchorStyles.None;
      this.rightC2Label.BackColor = System.Drawing.Color.Transparent;
      this.rightC2Label.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.rightC2Label.ForeColor = System.Drawing.Color.Transparent;
      this.rightC2Label.Location = new System.Drawing.Point(106, 87);
      this.rightC2Label.Name = "rightC2Label";
      this.rightC2Label.Size = new System.Drawing.Size(16, 16);
      this.rightC2Label.TabIndex = 13;
      this.rightC2Label.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.rightC2Label.Click += new System.EventHandler(this.OnScrollC2RightClick);
      // 
      // peakRightC2Label
      // 
      this.peakRightC2Label.Anchor = System.Windows.Forms.AnchorStyles.None;
      this.peakRightC2Label.BackColor = System.Drawing.Color.Transparent;
      this.peakRightC2Label.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.peakRightC2Label.ForeColor = System.Drawing.Color.Transparent;
      this.peakRightC2Label.Location = new System.Drawing.Point(122, 87);
      this.peakRightC2Label.Name = "peakRightC2Label";
      this.peakRightC2Label.Size = new System.Drawing.Size(16, 16);
      this.peakRightC2Label.TabIndex = 12;
      this.peakRightC2Label.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.peakRightC2Label.Click += new System.EventHandler(this.OnScrollC2PeakRightClick);
      // 
      // leftC2Label
      // 
      this.leftC2Label.Anchor = System.Windows.Forms.AnchorStyles.None;
      this.leftC2Label.BackColor = System.Drawing.Color.Transparent;
      this.leftC2Label.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.leftC2Label.ForeColor = System.Drawing.Color.Transparent;
      this.leftC2Label.Location = new System.Drawing.Point(90, 87);
      this.leftC2Label.Name = "leftC2Label";
      this.leftC2Label.Size = new System.Drawing.Size(16, 16);
      this.leftC2Label.TabIndex = 11;
      this.leftC2Label.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.leftC2Label.Click += new System.EventHandler(this.OnScrollC2LeftClick);
      // 
      // peakLeftC2Label
      // 
      this.peakLeftC2Label.Anchor = System.Windows.Forms.AnchorStyles.None;
      this.peakLeftC2Label.BackColor = System.Drawing.Color.Transparent;
      this.peakLeftC2Label.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.peakLeftC2Label.ForeColor = System.Drawing.Color.Transparent;
      this.peakLeftC2Label.Location = new System.Drawing.Point(74, 87);
      this.peakLeftC2Label.Name = "peakLeftC2Label";
      this.peakLeftC2Label.Size = new System.Drawing.Size(16, 16);
      this.peakLeftC2Label.TabIndex = 10;
      this.peakLeftC2Label.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.peakLeftC2Label.Click += new System.EventHandler(this.OnScrollC2PeakLeftClick);
      // 
      // dataC1Label
      // 
      this.dataC1Label.Anchor = System.Windows.Forms.AnchorStyles.None;
      this.dataC1Label.BackColor = System.Drawing.Color.Transparent;
      this.dataC1Label.ForeColor = System.Drawing.Color.Red;
      this.dataC1Label.Location = new System.Drawing.Point(248, 47);
      this.dataC1Label.Name = "dataC1Label";
      this.dataC1Label.Size = new System.Drawing.Size(64, 24);
      this.dataC1Label.TabIndex = 14;
      this.dataC1Label.Text = "C1";
      this.dataC1Label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // dataC2Label
      // 
      this.dataC2Label.Anchor = System.Windows.Forms.AnchorStyles.None;
      this.dataC2Label.BackColor = System.Drawing.Color.Transparent;
      this.dataC2Label.ForeColor = System.Drawing.Color.DeepSkyBlue;
      this.dataC2Label.Location = new System.Drawing.Point(352, 47);
      this.dataC2Label.Name = "dataC2Label";
      this.dataC2Label.Size = new System.Drawing.Size(64, 24);
      this.dataC2Label.TabIndex = 15;
      this.dataC2Label.Text = "C2";
      this.dataC2Label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // diffLabel
      // 
      this.diffLabel.Anchor = System.Windows.Forms.AnchorStyles.None;
      this.diffLabel.BackColor = System.Drawing.Color.Transparent;
      this.diffLabel.ForeColor = System.Drawing.Color.White;
      this.diffLabel.Location = new System.Drawing.Point(456, 47);
      this.diffLabel.Name = "diffLabel";
      this.diffLabel.Size = new System.Drawing.Size(64, 24);
      this.diffLabel.TabIndex = 16;
      this.diffLabel.Text = "Diff";
      this.diffLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // fLabel
      // 
      this.fLabel.Anchor = System.Windows.Forms.AnchorStyles.None;
      this.fLabel.BackColor = System.Drawing.Color.Transparent;
      this.fLabel.ForeColor = System.Drawing.Color.White;
      this.fLabel.Location = new System.Drawing.Point(146, 71);
      this.fLabel.Name = "fLabel";
      this.fLabel.Size = new System.Drawing.Size(72, 16);
      this.fLabel.TabIndex = 17;
      this.fLabel.Text = "f (MHz)";
      this.fLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // aLabel
      // 
      this.aLabel.Anchor = System.Windows.Forms.AnchorStyles.None;
      this.aLabel.BackColor = System.Drawing.Color.Transparent;
      this.aLabel.ForeColor = System.Drawing.Color.White;
      this.aLabel.Location = new System.Drawing.Point(146, 87);
      this.aLabel.Name = "aLabel";
      this.aLabel.Size = new System.Drawing.Size(72, 16);
      this.aLabel.TabIndex = 18;
      this.aLabel.Text = "P (dBm)";
      this.aLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // fC1Label
      // 
      this.fC1Label.Anchor = System.Windows.Forms.AnchorStyles.None;
      this.fC1Label.BackColor = System.Drawing.Color.Transparent;
      this.fC1Label.ForeColor = System.Drawing.Color.White;
      this.fC1Label.Location = new System.Drawing.Point(232, 71);
      this.fC1Label.Name = "fC1Label";
      this.fC1Label.Size = new System.Drawing.Size(96, 16);
      this.fC1Label.TabIndex = 19;
      this.fC1Label.Text = "-";
      this.fC1Label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // aC1Label
      // 
      this.aC1Label.Anchor = System.Windows.Forms.AnchorStyles.None;
      this.aC1Label.BackColor = System.Drawing.Color.Transparent;
      this.aC1Label.ForeColor = System.Drawing.Color.White;
      this.aC1Label.Location = new System.Drawing.Point(232, 87);
      this.aC1Label.Name = "aC1Label";
      this.aC1Label.Size = new System.Drawing.Size(96, 16);
      this.aC1Label.TabIndex = 20;
      this.aC1Label.Text = "-";
      this.aC1Label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // aC2Label
      // 
      this.aC2Label.Anchor = System.Windows.Forms.AnchorStyles.None;
      this.aC2Label.BackColor = System.Drawing.Color.Transparent;
      this.aC2Label.ForeColor = System.Drawing.Color.White;
      this.aC2Label.Location = new System.Drawing.Point(336, 87);
      this.aC2Label.Name = "aC2Label";
      this.aC2Label.Size = new System.Drawing.Size(96, 16);
      this.aC2Label.TabIndex = 22;
      this.aC2Label.Text = "-";
      this.aC2Label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // fC2Label
      // 
      this.fC2Label.Anchor = System.Windows.Forms.AnchorStyles.None;
      this.fC2Label.BackColor = System.Drawing.Color.Transparent;
      this.fC2Label.ForeColor = System.Drawing.Color.White;
      this.fC2Label.Location = new System.Drawing.Point(336, 71);
      this.fC2Label.Name = "fC2Label";
      this.fC2Label.Size = new System.Drawing.Size(96, 16);
      this.fC2Label.TabIndex = 21;
      this.fC2Label.Text = "-";
      this.fC2Label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // aDiffLabel
      // 
      this.aDiffLabel.Anchor = System.Windows.Forms.AnchorStyles.None;
      this.aDiffLabel.BackColor = System.Drawing.Color.Transparent;
      this.aDiffLabel.ForeColor = System.Drawing.Color.White;
      this.aDiffLabel.Location = new System.Drawing.Point(440, 87);
      this.aDiffLabel.Name = "aDiffLabel";
      this.aDiffLabel.Size = new System.Drawing.Size(96, 16);
      this.aDiffLabel.TabIndex = 24;
      this.aDiffLabel.Text = "-";
      this.aDiffLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // fDiffLabel
      // 
      this.fDiffLabel.Anchor = System.Windows.Forms.AnchorStyles.None;
      this.fDiffLabel.BackColor = System.Drawing.Color.Transparent;
      this.fDiffLabel.ForeColor = System.Drawing.Color.White;
      this.fDiffLabel.Location = new System.Drawing.Point(440, 71);
      this.fDiffLabel.Name = "fDiffLabel";
      this.fDiffLabel.Size = new System.Drawing.Size(96, 16);
      this.fDiffLabel.TabIndex = 23;
      this.fDiffLabel.Text = "-";
      this.fDiffLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // cfLabel
      // 
      this.cfLabel.BackColor = System.Drawing.Color.Transparent;
      this.cfLabel.ForeColor = System.Drawing.Color.White;
      this.cfLabel.Location = new System.Drawing.Point(12, 34);
      this.cfLabel.Name = "cfLabel";
      this.cfLabel.Size = new System.Drawing.Size(180, 18);
      this.cfLabel.TabIndex = 25;
      this.cfLabel.Text = "Center Frequency (C):";
      this.cfLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
      // 
      // cfValueLabel
      // 
      this.cfValueLabel.BackColor = System.Drawing.Color.Transparent;
      this.cfValueLabel.ForeColor = System.Drawing.Color.White;
      this.cfValueLabel.Location = new System.Drawing.Point(200, 34);
      this.cfValueLabel.Name = "cfValueLabel";
      this.cfValueLabel.Size = new System.Drawing.Size(87, 18);
      this.cfValueLabel.TabIndex = 26;
      this.cfValueLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
      // 
      // resolutionBandwithLabel
      // 
      this.resolutionBandwithLabel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
      this.resolutionBandwithLabel.BackColor = System.Drawing.Color.Transparent;
      this.resolutionBandwithLabel.ForeColor = System.Drawing.Color.White;
      this.resolutionBandwithLabel.Location = new System.Drawing.Point(270, 34);
      this.resolutionBandwithLabel.Name = "resolutionBandwithLabel";
      this.resolutionBandwithLabel.Size = new System.Drawing.Size(160, 18);
      this.resolutionBandwithLabel.TabIndex = 27;
      this.resolutionBandwithLabel.Text = "Resolution Bandwidth:";
      this.resolutionBandwithLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
      // 
      // resolutionValueLabel
      // 
      this.resolutionValueLabel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
      this.resolutionValueLabel.BackColor = System.Drawing.Color.Transparent;
      this.resolutionValueLabel.ForeColor = System.Drawing.Color.White;
      this.resolutionValueLabel.Location = new System.Drawing.Point(437, 34);
      this.resolutionValueLabel.Name = "resolutionValueLabel";
      this.resolutionValueLabel.Size = new System.Drawing.Size(87, 18);
      this.resolutionValueLabel.TabIndex = 28;
      this.resolutionValueLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
      // 
      // SpectrumAnalyzerDataPanel
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
      this.BackColor = System.Drawing.Color.Black;
      this.Controls.Add(this.resolutionValueLabel);
      this.Controls.Add(this.resolutionBandwithLabel);
      this.Controls.Add(this.cfValueLabel);
      this.Controls.Add(this.cfLabel);
      this.Controls.Add(this.aDiffLabel);
      this.Controls.Add(this.fDiffLabel);
      this.Controls.Add(this.aC2Label);
      this.Controls.Add(this.fC2Label);
      this.Controls.Add(this.aC1Label);
      this.Controls.Add(this.fC1Label);
      this.Controls.Add(this.aLabel);
      this.Controls.Add(this.fLabel);
      this.Controls.Add(this.diffLabel);
      this.Controls.Add(this.dataC2Label);
      this.Controls.Add(this.dataC1Label);
      this.Controls.Add(this.rightC2Label);
      this.Controls.Add(this.peakRightC2Label);
      this.Controls.Add(this.leftC2Label);
      this.Controls.Add(this.peakLeftC2Label);
      this.Controls.Add(this.rightC1Label);
      this.Controls.Add(this.peakRightC1Label);
      this.Controls.Add(this.leftC1Label);
      this.Controls.Add(this.peakLeftC1Label);
      this.Controls.Add(this.scrollC1Label);
      this.Controls.Add(this.scrollC2Label);
      this.Controls.Add(this.spanValueLabel);
      this.Controls.Add(this.spanLabel);
      this.Controls.Add(this.refFreqValueLabel);
      this.Controls.Add(this.refFreqLabel);
      this.ForeColor = System.Drawing.Color.Transparent;
      this.Name = "SpectrumAnalyzerDataPanel";
      this.Size = new System.Drawing.Size(557, 121);
      this.Load += new System.EventHandler(this.OnLoad);
      this.ResumeLayout(false);

    }

    #endregion

  }
}
