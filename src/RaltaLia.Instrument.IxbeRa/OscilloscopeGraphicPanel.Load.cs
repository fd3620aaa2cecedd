/*
 * Builds the oscilloscope display when the panel loads. It first subscribes to instrument and
 * color setting changes, then configures and registers with graphicPanel a grid, two visible
 * reference axes, hidden per-trace value axes, draggable markers, cursor lines, live, memory, XY
 * and math curves, and label colors. Markers and cursor lines are placed on graphicHAxis (0 to 10)
 * and graphicVAxis (0 to 8), while curves draw against hidden axes sized to the displayed sample
 * count. Initial positions are written both to the drawables, in axis units, and to the instrument
 * settings, as fractions of the axis range. It ends by switching both channel inputs on, running
 * the update routines and repainting.
 */
using System;
using System.Windows.Forms;
using RaltaLia.Instrument.Configuration;
using RaltaLia.Instrument.IxbeRa.Properties;
using RaltaLia.Settings;
using RaltaLia.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using Orientation = RaltaLia.Windows.Forms.Orientation;

namespace RaltaLia.Instrument.IxbeRa
{
    public partial class OscilloscopeGraphicPanel : RaltaLia.App.Document
    {
        /// <summary>
        /// Axes are configured before the markers, cursors and curves that refer to them, because
        /// those objects read the axes' Min and Max at assignment time. The method is virtual and
        /// has an event-handler signature, so an override that skips the base call also skips all
        /// of this setup.
        /// </summary>
        protected virtual void OnLoadPanel(object sender, EventArgs e)
        {
            // When hosted in the WinForms designer, the method stops here, so Instrument.Current
            // and the settings objects are never touched at design time.
            if (this.DesignMode)
            {
                return;
            }
            // This is a fraction of an axis range, not an axis value: 0.5 places the X markers at
            // the middle of graphicHAxis (0.5 × (10 − 0) + 0 = 5).
            const float xGraphicCursor1Position = 0.5f;
            // Zero is used directly as an axis value for the trigger-delay marker and as the
            // initial TrigLevel setting; on graphicHAxis it equals Min, the left edge.
            const float xGraphicCursor2Position = 0f;
            // Both settings objects are read once here, so the colors and values copied into
            // drawables below are snapshots; later changes reach the display only through the
            // handlers attached next.
            var instrumentSettings = Instrument.Current.GetSetting<OscilloscopeSettings>();
            var colorSettings = Instrument.Current.GetSetting<OscilloscopeColorSettings>();
            #region Setup settings handling
            // Handlers are attached before any value is written below. Any change notification
            // raised later by the assignments to TrigLevel, Ch1Position, Ch2Position, Ch1Input and
            // Ch2Input can therefore reach OnSettingsChanged while this method is still building
            // drawables. Keys are plain strings, so each must match a name the settings object
            // knows.
            instrumentSettings["Ch1Input"].SettingsChanged += OnSettingsChanged;
            instrumentSettings["Ch2Input"].SettingsChanged += OnSettingsChanged;
            instrumentSettings["Ch1Position"].SettingsChanged += OnSettingsChanged;
            instrumentSettings["Ch2Position"].SettingsChanged += OnSettingsChanged;
            instrumentSettings["Ch1Scale"].SettingsChanged += OnSettingsChanged;
            instrumentSettings["Ch2Scale"].SettingsChanged += OnSettingsChanged;
            instrumentSettings["TrigSource"].SettingsChanged += OnSettingsChanged;
            instrumentSettings["ViewMemories"].SettingsChanged += OnSettingsChanged;
            instrumentSettings["CurrentData"].SettingsChanged += OnSettingsChanged;
            instrumentSettings["Format"].SettingsChanged += OnSettingsChanged;
            instrumentSettings["DisplayMode"].SettingsChanged += OnSettingsChanged;
            instrumentSettings["Persistence"].SettingsChanged += OnSettingsChanged;
            instrumentSettings["ChMath"].SettingsChanged += OnSettingsChanged;
            instrumentSettings["ChEInput"].SettingsChanged += OnSettingsChanged;
            instrumentSettings["Cursors"].SettingsChanged += OnSettingsChanged;
            instrumentSettings["ShowLastAcq"].SettingsChanged += OnSettingsChanged;
            instrumentSettings["TrigPosition"].SettingsChanged += OnSettingsChanged;
            instrumentSettings["TrigLevel"].SettingsChanged += OnSettingsChanged;
            // Color keys go to a separate handler; the initial colors are applied directly below
            // from the values read at the start.
            colorSettings["AxisColor"].SettingsChanged += OnColorSettingsChanged;
            colorSettings["BackColor"].SettingsChanged += OnColorSettingsChanged;
            colorSettings["Cursor1Color"].SettingsChanged += OnColorSettingsChanged;
            colorSettings["Cursor2Color"].SettingsChanged += OnColorSettingsChanged;
            colorSettings["ExtColor"].SettingsChanged += OnColorSettingsChanged;
            colorSettings["GridColor"].SettingsChanged += OnColorSettingsChanged;
            colorSettings["LastAcq1Color"].SettingsChanged += OnColorSettingsChanged;
            colorSettings["LastAcq2Color"].SettingsChanged += OnColorSettingsChanged;
            colorSettings["MathColor"].SettingsChanged += OnColorSettingsChanged;
            colorSettings["Mem1Ch1Color"].SettingsChanged += OnColorSettingsChanged;
            colorSettings["Mem1Ch2Color"].SettingsChanged += OnColorSettingsChanged;
            colorSettings["Mem2Ch1Color"].SettingsChanged += OnColorSettingsChanged;
            colorSettings["Mem2Ch2Color"].SettingsChanged += OnColorSettingsChanged;
            colorSettings["XyColor"].SettingsChanged += OnColorSettingsChanged; 
            #endregion
            // The panel background takes BackColor, while the grid's own background below uses
            // GridColor.
            BackColor = colorSettings.BackColor;
            #region Create grid
            // The grid has 10 by 8 divisions. The visible axes below span 0 to 10 and 0 to 8 with
            // spacing 1, so one axis unit equals one grid division and cursor positions can be
            // given in divisions.
            this.graphicGrid = new LVGraphicGrid();
            this.graphicGrid.VerticalDivisionNb = 10;
            this.graphicGrid.HorizontalDivisionNb = 8;
            this.graphicGrid.BackgroundColor = colorSettings.GridColor;
            this.graphicGrid.BorderColor = colorSettings.AxisColor;
            this.graphicGrid.ItemColor = colorSettings.GridColor;
            this.graphicPanel.AddDrawableToPanel(this.graphicGrid, Orientation.All);

            // This is the horizontal reference axis for the markers and vertical cursor lines.
            // With numbers hidden, only ticks and lines are drawn. DivInOtherAxis 8 matches the
            // vertical range, and NoOtherDiv 4 is half of it.
            this.graphicHAxis.Min = 0f;
            this.graphicHAxis.Max = 10f;
            this.graphicHAxis.Spacing = 1f;
            this.graphicHAxis.Orientation = Orientation.Horizontal;
            this.graphicHAxis.ShowNumbers = false;
            this.graphicHAxis.ShowFirstNumber = false;
            this.graphicHAxis.ShowLastNumber = false;
            this.graphicHAxis.DivInOtherAxis = 8;
            this.graphicHAxis.NoOtherDiv = 4;
            this.graphicHAxis.NbrSubDivision = 5;
            this.graphicHAxis.ItemColor = colorSettings.AxisColor;
            this.graphicPanel.AddDrawableToPanel(this.graphicHAxis, Orientation.All);

            // This is the vertical counterpart: its range of 0 to 8 matches the 8 grid rows,
            // DivInOtherAxis 10 matches the horizontal range, and NoOtherDiv 5 is half of it.
            this.graphicVAxis.Min = 0f;
            this.graphicVAxis.Max = 8f;
            this.graphicVAxis.Spacing = 1f;
            this.graphicVAxis.Orientation = Orientation.Vertical;
            this.graphicVAxis.ShowNumbers = false;
            this.graphicVAxis.ShowFirstNumber = false;
            this.graphicVAxis.ShowLastNumber = false;
            this.graphicVAxis.DivInOtherAxis = 10;
            this.graphicVAxis.NoOtherDiv = 5;
            this.graphicVAxis.NbrSubDivision = 5;
            this.graphicVAxis.ItemColor = colorSettings.AxisColor;
            this.graphicPanel.AddDrawableToPanel(this.graphicVAxis, Orientation.All);

            // These per-channel vertical axes are hidden (DoDraw false) and serve only as value
            // scales for curves; with Min −0.5 and Max 0.5, zero lies midway. The channel curves
            // pick an entry by channel index, and curveExt takes the last entry.
            for (int index = 0; index < this.curveVAxis.Length; index++)
            {                    
                this.curveVAxis[index].Min = -0.5f;
                this.curveVAxis[index].Max = 0.5f;
                this.curveVAxis[index].Spacing = 1f;
                this.curveVAxis[index].Orientation = Orientation.Vertical;
                this.curveVAxis[index].DoDraw = false;
                this.graphicPanel.AddDrawableToPanel(this.curveVAxis[index], Orientation.All);
            }
            // The loop bound is NBR_TRACE_MAX_PERSISTENCE, not curveHAxis.Length, and the curve
            // loops below index this array from 15 down, so it must hold enough entries for both.
            // Max is nbDisplayedPoints − 1 so sample indices map edge to edge: with 1000 displayed
            // points the axis spans 0 to 999.
            for (int index = 0; index < NBR_TRACE_MAX_PERSISTENCE; index++)
            {
                this.curveHAxis[index].Min = 0f;
                this.curveHAxis[index].Max = this.nbDisplayedPoints - 1;
                this.curveHAxis[index].Spacing = 1f;
                this.curveHAxis[index].Orientation = Orientation.Horizontal;
                this.curveHAxis[index].DoDraw = false;
                this.graphicPanel.AddDrawableToPanel(this.curveHAxis[index], Orientation.All);
            }                

            // These are hidden value scales for the first memory's curves, with the same −0.5 to
            // 0.5 range as the live ones; curveM1Ch and curveM1XY pick entries 0 and 1.
            for (int index = 0; index < this.curveVM1Axis.Length; index++)
            {
                this.curveVM1Axis[index].Min = -0.5f;
                this.curveVM1Axis[index].Max = 0.5f;
                this.curveVM1Axis[index].Spacing = 1f;
                this.curveVM1Axis[index].Orientation = Orientation.Vertical;
                this.curveVM1Axis[index].DoDraw = false;
                this.graphicPanel.AddDrawableToPanel(this.curveVM1Axis[index], Orientation.All);
            }
            // These are the same scales for the second memory, used by curveM2Ch and curveM2XY.
            for (int index = 0; index < this.curveVM2Axis.Length; index++)
            {
                this.curveVM2Axis[index].Min = -0.5f;
                this.curveVM2Axis[index].Max = 0.5f;
                this.curveVM2Axis[index].Spacing = 1f;
                this.curveVM2Axis[index].Orientation = Orientation.Vertical;
                this.curveVM2Axis[index].DoDraw = false;
                this.graphicPanel.AddDrawableToPanel(this.curveVM2Axis[index], Orientation.All);
            }
            // This single hidden horizontal axis is shared by every first-memory curve and is
            // sized like the live axes to nbDisplayedPoints − 1.
            this.curveHM1Axis.Min = 0f;
            this.curveHM1Axis.Max = this.nbDisplayedPoints - 1;
            this.curveHM1Axis.Spacing = 1f;
            this.curveHM1Axis.Orientation = Orientation.Horizontal;
            this.curveHM1Axis.DoDraw = false;
            this.graphicPanel.AddDrawableToPanel(this.curveHM1Axis, Orientation.All);

            // This is the second-memory counterpart, shared by curveM2Ch and curveM2XY.
            this.curveHM2Axis.Min = 0f;
            this.curveHM2Axis.Max = this.nbDisplayedPoints - 1;
            this.curveHM2Axis.Spacing = 1f;
            this.curveHM2Axis.Orientation = Orientation.Horizontal;
            this.curveHM2Axis.DoDraw = false;
            this.graphicPanel.AddDrawableToPanel(this.curveHM2Axis, Orientation.All);

            // This hidden vertical scale is shared by every math curve slot set up further down.
            this.curveVMathAxis.Min = -0.5f;
            this.curveVMathAxis.Max = 0.5f;
            this.curveVMathAxis.Spacing = 1f;
            this.curveVMathAxis.Orientation = Orientation.Vertical;
            this.curveVMathAxis.DoDraw = false;
            this.graphicPanel.AddDrawableToPanel(this.curveVMathAxis, Orientation.All);

            // The trigger-level marker is dragged along graphicVAxis and pinned on graphicHAxis.
            // Unlike most markers below, it is drawn from the start (DoDraw true) and is
            // registered with plain Vertical orientation, not inverted.
            this.graphicTrigLevel.MoveabledAxis = this.graphicVAxis;
            this.graphicTrigLevel.MoveabledPos = 0f;
            this.graphicTrigLevel.LockedAxis = this.graphicHAxis;
            // This reads LockedAxis, so it depends on the assignment just above; on graphicHAxis
            // it gives 0, the left edge.
            this.graphicTrigLevel.LockedPos = this.graphicTrigLevel.LockedAxis.Min;
            this.graphicTrigLevel.ItemColor = colorSettings.AxisColor;
            this.graphicTrigLevel.LineWidth = 1f;
            this.graphicTrigLevel.DoDraw = true;
            this.graphicTrigLevel.CanBeSelected = true;
            this.graphicTrigLevel.Inverted = false;
            this.graphicTrigLevel.AxisRef = false;
            this.graphicPanel.AddDrawableToPanel(this.graphicTrigLevel, Orientation.Vertical);
            // The TrigLevel setting is seeded with 0, matching the marker's MoveabledPos above.
            instrumentSettings["TrigLevel"].Value = xGraphicCursor2Position;

            // Channel position markers are built from the highest channel index down to 0.
            // MoveabledPos converts the fraction POS_TRACE_INIT into axis units as fraction × (Max
            // − Min) + Min; on graphicVAxis a fraction of 0.25 would give 0.25 × 8 + 0 = 2.
            // MoveabledAxis is assigned first because the formula reads it back through the
            // marker.
            for (int index = nbChannel - 1; index >= 0; index--)
            {
                this.graphicPosTrace[index].MoveabledAxis = this.graphicVAxis;
                this.graphicPosTrace[index].MoveabledPos = POS_TRACE_INIT * (this.graphicPosTrace[index].MoveabledAxis.Max - this.graphicPosTrace[index].MoveabledAxis.Min) + this.graphicPosTrace[index].MoveabledAxis.Min;
                this.graphicPosTrace[index].LockedAxis = this.graphicHAxis;
                // LockedPos uses the marker's own Length as its place along graphicHAxis.
                this.graphicPosTrace[index].LockedPos = this.graphicPosTrace[index].Length;
                this.graphicPosTrace[index].LineWidth = 1f;
                this.graphicPosTrace[index].DoDraw = false;
                this.graphicPosTrace[index].CanBeSelected = true;
                // The marker is inverted and later registered with VerticalInverted; its label is
                // the 1-based channel number, so index 0 shows "1".
                this.graphicPosTrace[index].Inverted = true;
                this.graphicPosTrace[index].Text = (index + 1).ToString();
                this.graphicPosTrace[index].AxisRef = false;
                this.graphicPanel.AddDrawableToPanel(this.graphicPosTrace[index], Orientation.VerticalInverted);
            }
            // Colors are set outside the loop for indexes 0 and 1 only, so these lines need at
            // least two channels. Each marker takes the color of its channel's live curves.
            this.graphicPosTrace[0].ItemColor = colorSettings.LastAcq1Color;
            this.graphicPosTrace[1].ItemColor = colorSettings.LastAcq2Color;
            // The settings store the fraction POS_TRACE_INIT, not the axis value computed above.
            instrumentSettings["Ch1Position"].Value = POS_TRACE_INIT;
            instrumentSettings["Ch2Position"].Value = POS_TRACE_INIT;

            // These are the markers for the first memory. The position formula reads
            // graphicPosTrace[index].MoveabledAxis, which the live-marker loop set to
            // graphicVAxis. It therefore yields the same value as for the live markers, and it
            // depends on that loop having run first.
            for (int index = nbChannel - 1; index >= 0; index--)
            {
                this.graphicPosTraceM1[index].MoveabledAxis = this.graphicVAxis;
                this.graphicPosTraceM1[index].MoveabledPos = POS_TRACE_INIT * (this.graphicPosTrace[index].MoveabledAxis.Max - this.graphicPosTrace[index].MoveabledAxis.Min) + this.graphicPosTrace[index].MoveabledAxis.Min;
                this.graphicPosTraceM1[index].LockedAxis = this.graphicHAxis;
                this.graphicPosTraceM1[index].LockedPos = this.graphicPosTraceM1[index].Length;
                this.graphicPosTraceM1[index].LineWidth = 1f;
                this.graphicPosTraceM1[index].DoDraw = false;
                this.graphicPosTraceM1[index].CanBeSelected = true;
                this.graphicPosTraceM1[index].Inverted = true;
                this.graphicPosTraceM1[index].Text = (index + 1).ToString();
                this.graphicPosTraceM1[index].AxisRef = false;
                this.graphicPanel.AddDrawableToPanel(this.graphicPosTraceM1[index], Orientation.VerticalInverted);
            }
            this.graphicPosTraceM1[0].ItemColor = colorSettings.Mem1Ch1Color;
            this.graphicPosTraceM1[1].ItemColor = colorSettings.Mem1Ch2Color;
            // Memory positions are written through typed properties, again as the fraction rather
            // than the axis value.
            instrumentSettings.Ch1M1Position = POS_TRACE_INIT;
            instrumentSettings.Ch2M1Position = POS_TRACE_INIT;

            // The second-memory markers are built the same way and share the same dependency on
            // graphicPosTrace for the position formula.
            for (int index = nbChannel - 1; index >= 0; index--)
            {
                this.graphicPosTraceM2[index].MoveabledAxis = this.graphicVAxis;
                this.graphicPosTraceM2[index].MoveabledPos = POS_TRACE_INIT * (this.graphicPosTrace[index].MoveabledAxis.Max - this.graphicPosTrace[index].MoveabledAxis.Min) + this.graphicPosTrace[index].MoveabledAxis.Min;
                this.graphicPosTraceM2[index].LockedAxis = this.graphicHAxis;
                this.graphicPosTraceM2[index].LockedPos = this.graphicPosTraceM2[index].Length;
                this.graphicPosTraceM2[index].LineWidth = 1f;
                this.graphicPosTraceM2[index].DoDraw = false;
                this.graphicPosTraceM2[index].CanBeSelected = true;
                this.graphicPosTraceM2[index].Inverted = true;
                this.graphicPosTraceM2[index].Text = (index + 1).ToString();
                this.graphicPosTraceM2[index].AxisRef = false;
                this.graphicPanel.AddDrawableToPanel(this.graphicPosTraceM2[index], Orientation.VerticalInverted);
            }
            this.graphicPosTraceM2[0].ItemColor = colorSettings.Mem2Ch1Color;
            this.graphicPosTraceM2[1].ItemColor = colorSettings.Mem2Ch2Color;
            instrumentSettings.Ch1M2Position = POS_TRACE_INIT;
            instrumentSettings.Ch2M2Position = POS_TRACE_INIT;

            // The single math marker is labelled M; its formula reads its own MoveabledAxis, set
            // on the line before.
            this.graphicPosTraceMath.MoveabledAxis = this.graphicVAxis;
            this.graphicPosTraceMath.MoveabledPos = POS_TRACE_INIT * (this.graphicPosTraceMath.MoveabledAxis.Max - this.graphicPosTraceMath.MoveabledAxis.Min) + this.graphicPosTraceMath.MoveabledAxis.Min;
            this.graphicPosTraceMath.LockedAxis = this.graphicHAxis;
            this.graphicPosTraceMath.LockedPos = this.graphicPosTraceMath.Length;
            this.graphicPosTraceMath.LineWidth = 1f;
            this.graphicPosTraceMath.DoDraw = false;
            this.graphicPosTraceMath.CanBeSelected = true;
            this.graphicPosTraceMath.Inverted = true;
            this.graphicPosTraceMath.Text = "M";
            this.graphicPosTraceMath.AxisRef = false;
            this.graphicPanel.AddDrawableToPanel(this.graphicPosTraceMath, Orientation.VerticalInverted);
            // The color is set after registration, which still puts it in place before the Refresh
            // at the end.
            this.graphicPosTraceMath.ItemColor = colorSettings.MathColor;
            instrumentSettings.ChMathPosition = POS_TRACE_INIT;

            // The external-input marker is labelled E and set up like the math marker. It is
            // configured whether or not the external curve is created further down, since that
            // check only guards curveExt.
            this.graphicPosTraceExt.MoveabledAxis = this.graphicVAxis;
            this.graphicPosTraceExt.MoveabledPos = POS_TRACE_INIT * (this.graphicPosTraceExt.MoveabledAxis.Max - this.graphicPosTraceExt.MoveabledAxis.Min) + this.graphicPosTraceExt.MoveabledAxis.Min;
            this.graphicPosTraceExt.LockedAxis = this.graphicHAxis;
            this.graphicPosTraceExt.LockedPos = this.graphicPosTraceExt.Length;
            this.graphicPosTraceExt.LineWidth = 1f;
            this.graphicPosTraceExt.DoDraw = false;
            this.graphicPosTraceExt.CanBeSelected = true;
            this.graphicPosTraceExt.Inverted = true;
            this.graphicPosTraceExt.Text = "E";
            this.graphicPosTraceExt.AxisRef = false;
            this.graphicPanel.AddDrawableToPanel(this.graphicPosTraceExt, Orientation.VerticalInverted);
            this.graphicPosTraceExt.ItemColor = colorSettings.ExtColor;
            instrumentSettings.ChEPostion = POS_TRACE_INIT;

            // These are the horizontal reference lines, one per channel, and they start hidden.
            // Each starts at its marker's MoveabledPos, so these loops must come after the marker
            // loops that compute those values.
            for (int index = nbChannel - 1; index >= 0; index--)
            {                    
                this.posTraceCursor[index].Axis = this.graphicVAxis;
                this.posTraceCursor[index].DrawTriangles = false;
                this.posTraceCursor[index].DoDraw = false;
                this.posTraceCursor[index].Orientation = LVGraphicCursor.CursorOrientation.horizontal;
                this.posTraceCursor[index].Position = this.graphicPosTrace[index].MoveabledPos;
                this.graphicPanel.AddDrawableToPanel(this.posTraceCursor[index], Orientation.All);
            }
            this.posTraceCursor[0].ItemColor = colorSettings.LastAcq1Color;
            this.posTraceCursor[1].ItemColor = colorSettings.LastAcq2Color;

            // The first-memory lines start at the graphicPosTraceM1 positions.
            for (int index = nbChannel - 1; index >= 0; index--)
            {
                this.posTraceCursorM1[index].Axis = this.graphicVAxis;
                this.posTraceCursorM1[index].DrawTriangles = false;
                this.posTraceCursorM1[index].DoDraw = false;
                this.posTraceCursorM1[index].Orientation = LVGraphicCursor.CursorOrientation.horizontal;
                this.posTraceCursorM1[index].Position = this.graphicPosTraceM1[index].MoveabledPos;
                this.graphicPanel.AddDrawableToPanel(this.posTraceCursorM1[index], Orientation.All);
            }
            this.posTraceCursorM1[0].ItemColor = colorSettings.Mem1Ch1Color;
            this.posTraceCursorM1[1].ItemColor = colorSettings.Mem1Ch2Color;

            // The second-memory lines start at the graphicPosTraceM2 positions.
            for (int index = nbChannel - 1; index >= 0; index--)
            {
                this.posTraceCursorM2[index].Axis = this.graphicVAxis;
                this.posTraceCursorM2[index].DrawTriangles = false;
                this.posTraceCursorM2[index].DoDraw = false;
                this.posTraceCursorM2[index].Orientation = LVGraphicCursor.CursorOrientation.horizontal;
                this.posTraceCursorM2[index].Position = this.graphicPosTraceM2[index].MoveabledPos;
                this.graphicPanel.AddDrawableToPanel(this.posTraceCursorM2[index], Orientation.All);
            }
            this.posTraceCursorM2[0].ItemColor = colorSettings.Mem2Ch1Color;
            this.posTraceCursorM2[1].ItemColor = colorSettings.Mem2Ch2Color;

            // The math and external lines follow the same pattern, each taking its own marker's
            // position.
            this.posTraceCursorMath.Axis = this.graphicVAxis;
            this.posTraceCursorMath.DrawTriangles = false;
            this.posTraceCursorMath.DoDraw = false;
            this.posTraceCursorMath.Orientation = LVGraphicCursor.CursorOrientation.horizontal;
            this.posTraceCursorMath.Position = this.graphicPosTraceMath.MoveabledPos;
            this.graphicPanel.AddDrawableToPanel(this.posTraceCursorMath, Orientation.All);
            this.posTraceCursorMath.ItemColor = colorSettings.MathColor;

            this.posTraceCursorExt.Axis = this.graphicVAxis;
            this.posTraceCursorExt.DrawTriangles = false;
            this.posTraceCursorExt.DoDraw = false;
            this.posTraceCursorExt.Orientation = LVGraphicCursor.CursorOrientation.horizontal;
            this.posTraceCursorExt.Position = this.graphicPosTraceExt.MoveabledPos;
            this.graphicPanel.AddDrawableToPanel(this.posTraceCursorExt, Orientation.All);
            this.posTraceCursorExt.ItemColor = colorSettings.ExtColor;

            // These vertical lines on graphicHAxis are for the live trace and the two memories. No
            // Position is assigned here, unlike the horizontal lines above.
            this.xCursor.Axis = this.graphicHAxis;
            this.xCursor.DrawTriangles = false;
            this.xCursor.DoDraw = false;
            this.xCursor.Orientation = LVGraphicCursor.CursorOrientation.vertical;
            this.xCursor.ItemColor = colorSettings.LastAcq1Color;
            this.graphicPanel.AddDrawableToPanel(this.xCursor, Orientation.All);

            this.xM1Cursor.Axis = this.graphicHAxis;
            this.xM1Cursor.DrawTriangles = false;
            this.xM1Cursor.DoDraw = false;
            this.xM1Cursor.Orientation = LVGraphicCursor.CursorOrientation.vertical;
            this.xM1Cursor.ItemColor = colorSettings.Mem1Ch1Color;
            this.graphicPanel.AddDrawableToPanel(this.xM1Cursor, Orientation.All);

            this.xM2Cursor.Axis = this.graphicHAxis;
            this.xM2Cursor.DrawTriangles = false;
            this.xM2Cursor.DoDraw = false;
            this.xM2Cursor.Orientation = LVGraphicCursor.CursorOrientation.vertical;
            this.xM2Cursor.ItemColor = colorSettings.Mem2Ch1Color;
            this.graphicPanel.AddDrawableToPanel(this.xM2Cursor, Orientation.All);

            // The trigger delay and level lines use AxisColor, like the trigger markers, and they
            // also start hidden.
            this.trigDelayCursor.Axis = this.graphicHAxis;
            this.trigDelayCursor.DrawTriangles = false;
            this.trigDelayCursor.DoDraw = false;
            this.trigDelayCursor.Orientation = LVGraphicCursor.CursorOrientation.vertical;
            this.trigDelayCursor.ItemColor = colorSettings.AxisColor;
            this.graphicPanel.AddDrawableToPanel(this.trigDelayCursor, Orientation.All);

            this.trigLevelCursor.Axis = this.graphicVAxis;
            this.trigLevelCursor.DrawTriangles = false;
            this.trigLevelCursor.DoDraw = false;
            this.trigLevelCursor.Orientation = LVGraphicCursor.CursorOrientation.horizontal;
            this.trigLevelCursor.ItemColor = colorSettings.AxisColor;
            this.graphicPanel.AddDrawableToPanel(this.trigLevelCursor, Orientation.All);

            // This is the X marker for the live trace. MoveabledPos is 0.5 × (10 − 0) + 0 = 5, the
            // middle of graphicHAxis, and LockedPos is graphicVAxis.Max (8), the top edge. It is
            // registered with HorizontalInverted, unlike the vertical-axis markers.
            this.graphicXCursor.MoveabledAxis = this.graphicHAxis;
            this.graphicXCursor.MoveabledPos = xGraphicCursor1Position * (this.graphicXCursor.MoveabledAxis.Max - this.graphicXCursor.MoveabledAxis.Min) + this.graphicXCursor.MoveabledAxis.Min;
            this.graphicXCursor.LockedPos = this.graphicVAxis.Max;
            this.graphicXCursor.LockedAxis = this.graphicVAxis;
            this.graphicXCursor.ItemColor = colorSettings.LastAcq1Color;
            this.graphicXCursor.LineWidth = 1f;
            this.graphicXCursor.DoDraw = false;
            this.graphicXCursor.CanBeSelected = true;
            this.graphicXCursor.Inverted = true;
            this.graphicXCursor.Text = "X";
            this.graphicXCursor.AxisRef = false;
            this.graphicPanel.AddDrawableToPanel(this.graphicXCursor, Orientation.HorizontalInverted);
            // The setting receives the fraction 0.5, not the axis value 5.
            instrumentSettings.Ch1PositionX = xGraphicCursor1Position;

            // This is the same X marker for the first memory, colored like that memory's first
            // channel.
            this.graphicXM1Cursor.MoveabledAxis = this.graphicHAxis;
            this.graphicXM1Cursor.MoveabledPos = xGraphicCursor1Position * (this.graphicXM1Cursor.MoveabledAxis.Max - this.graphicXM1Cursor.MoveabledAxis.Min) + this.graphicXM1Cursor.MoveabledAxis.Min;
            this.graphicXM1Cursor.LockedPos = this.graphicVAxis.Max;
            this.graphicXM1Cursor.LockedAxis = this.graphicVAxis;
            this.graphicXM1Cursor.ItemColor = colorSettings.Mem1Ch1Color;
            this.graphicXM1Cursor.LineWidth = 1f;
            this.graphicXM1Cursor.DoDraw = false;
            this.graphicXM1Cursor.CanBeSelected = true;
            this.graphicXM1Cursor.Inverted = true;
            this.graphicXM1Cursor.Text = "X";
            this.graphicXM1Cursor.AxisRef = false;
            this.graphicPanel.AddDrawableToPanel(this.graphicXM1Cursor, Orientation.HorizontalInverted);
            instrumentSettings.Ch1M1PositionX = xGraphicCursor1Position;

            // This is the same X marker for the second memory.
            this.graphicXM2Cursor.MoveabledAxis = this.graphicHAxis;
            this.graphicXM2Cursor.MoveabledPos = xGraphicCursor1Position * (this.graphicXM2Cursor.MoveabledAxis.Max - this.graphicXM2Cursor.MoveabledAxis.Min) + this.graphicXM2Cursor.MoveabledAxis.Min;
            this.graphicXM2Cursor.LockedPos = this.graphicVAxis.Max;
            this.graphicXM2Cursor.LockedAxis = this.graphicVAxis;
            this.graphicXM2Cursor.ItemColor = colorSettings.Mem2Ch1Color;
            this.graphicXM2Cursor.LineWidth = 1f;
            this.graphicXM2Cursor.DoDraw = false;
            this.graphicXM2Cursor.CanBeSelected = true;
            this.graphicXM2Cursor.Inverted = true;
            this.graphicXM2Cursor.Text = "X";
            this.graphicXM2Cursor.AxisRef = false;
            this.graphicPanel.AddDrawableToPanel(this.graphicXM2Cursor, Orientation.HorizontalInverted);
            instrumentSettings.Ch1M2PositionX = xGraphicCursor1Position;

            // The trigger-delay marker uses 0 directly as an axis value instead of scaling a
            // fraction; on graphicHAxis that is the left edge. MoveabledPos can be set before
            // MoveabledAxis because no formula here reads the axis. Like the trigger-level marker,
            // it is drawn from the start.
            this.graphicTrigDelay.MoveabledPos = xGraphicCursor2Position;
            this.graphicTrigDelay.LockedPos = this.graphicVAxis.Max;
            this.graphicTrigDelay.MoveabledAxis = this.graphicHAxis;
            this.graphicTrigDelay.LockedAxis = this.graphicVAxis;
            this.graphicTrigDelay.ItemColor = colorSettings.AxisColor;
            this.graphicTrigDelay.LineWidth = 1f;
            this.graphicTrigDelay.DoDraw = true;
            this.graphicTrigDelay.CanBeSelected = true;
            this.graphicTrigDelay.Inverted = true;
            this.graphicTrigDelay.Text = "T";
            this.graphicTrigDelay.AxisRef = false;
            this.graphicPanel.AddDrawableToPanel(this.graphicTrigDelay, Orientation.HorizontalInverted);                

            // These are the live curves for channel 1, in sixteen persistence slots from index 15
            // down to 0. Each slot has its own horizontal axis, curveHAxis[index], and all slots
            // share the channel's value scale, curveVAxis[0]. The fixed 15 requires curveCh[0] and
            // curveHAxis to hold at least 16 entries.
            for (int index = 15; index >= 0; index--)
            {
                this.curveCh[0][index].DotRadius = 1f;
                this.curveCh[0][index].ShowCurves = true;
                this.curveCh[0][index].ShowPoints = false;
                this.curveCh[0][index].HorizontalAxis = this.curveHAxis[index];
                this.curveCh[0][index].VerticalAxis = this.curveVAxis[0];
                this.curveCh[0][index].ItemColor = colorSettings.LastAcq1Color;
                this.curveCh[0][index].DotColor = colorSettings.LastAcq1Color;
                this.graphicPanel.AddDrawableToPanel(this.curveCh[0][index], Orientation.All);
            }
            // Channel 2 is set up the same way on curveVAxis[1], in LastAcq2Color.
            for (int index = 15; index >= 0; index--)
            {
                this.curveCh[1][index].DotRadius = 1f;
                this.curveCh[1][index].ShowCurves = true;
                this.curveCh[1][index].ShowPoints = false;
                this.curveCh[1][index].HorizontalAxis = this.curveHAxis[index];
                this.curveCh[1][index].VerticalAxis = this.curveVAxis[1];
                this.curveCh[1][index].ItemColor = colorSettings.LastAcq2Color;
                this.curveCh[1][index].DotColor = colorSettings.LastAcq2Color;
                this.graphicPanel.AddDrawableToPanel(this.curveCh[1][index], Orientation.All);
            }
            // The external curve is configured and added only when IsExtInputVisible returns true
            // at load. It reuses the first slot's horizontal axis and the last entry of
            // curveVAxis.
            if (IsExtInputVisible())
            {
                this.curveExt.DotRadius = 1f;
                this.curveExt.ShowCurves = true;
                this.curveExt.ShowPoints = false;
                this.curveExt.HorizontalAxis = this.curveHAxis[0];
                this.curveExt.VerticalAxis = this.curveVAxis[this.curveVAxis.Length - 1];
                this.curveExt.DoDraw = false;
                this.curveExt.ItemColor = colorSettings.ExtColor;
                this.curveExt.DotColor = colorSettings.ExtColor;
                this.graphicPanel.AddDrawableToPanel(this.curveExt, Orientation.All);
            }
            // These are the XY curves, one per persistence slot. Each uses its own curveHAxis
            // entry, and all share curveVAxis[1] and XyColor.
            for (int index = 15; index >= 0; index--)
            {
                this.curveXY[index].DotRadius = 1f;
                this.curveXY[index].ShowCurves = true;
                this.curveXY[index].ShowPoints = false;
                this.curveXY[index].HorizontalAxis = this.curveHAxis[index];
                this.curveXY[index].VerticalAxis = this.curveVAxis[1];
                this.curveXY[index].ItemColor = colorSettings.XyColor;
                this.curveXY[index].DotColor = colorSettings.XyColor;
                this.graphicPanel.AddDrawableToPanel(this.curveXY[index], Orientation.All);
            }
            // There is one first-memory XY curve per channel, all sharing curveHM1Axis and
            // curveVM1Axis[1] and all colored Mem1Ch1Color whatever the index.
            for (int index = 0; index < nbChannel; index++)
            {
                this.curveM1XY[index].DotRadius = 1f;
                this.curveM1XY[index].ShowCurves = true;
                this.curveM1XY[index].ShowPoints = false;
                this.curveM1XY[index].HorizontalAxis = this.curveHM1Axis;
                this.curveM1XY[index].VerticalAxis = this.curveVM1Axis[1];
                this.curveM1XY[index].ItemColor = colorSettings.Mem1Ch1Color;
                this.curveM1XY[index].DotColor = colorSettings.Mem1Ch1Color;
                this.graphicPanel.AddDrawableToPanel(this.curveM1XY[index], Orientation.All);
            }
            // This is the second-memory counterpart on curveHM2Axis and curveVM2Axis[1].
            for (int index = 0; index < nbChannel; index++)
            {
                this.curveM2XY[index].DotRadius = 1f;
                this.curveM2XY[index].ShowCurves = true;
                this.curveM2XY[index].ShowPoints = false;
                this.curveM2XY[index].HorizontalAxis = this.curveHM2Axis;
                this.curveM2XY[index].VerticalAxis = this.curveVM2Axis[1];
                this.curveM2XY[index].ItemColor = colorSettings.Mem2Ch1Color;
                this.curveM2XY[index].DotColor = colorSettings.Mem2Ch1Color;
                this.graphicPanel.AddDrawableToPanel(this.curveM2XY[index], Orientation.All);
            }

            // The first-memory curves start hidden. Channel 0 uses value scale 0 and channel 1
            // uses scale 1, with colors matching the first-memory markers.
            this.curveM1Ch[0].DotRadius = 1f;
            this.curveM1Ch[0].ShowCurves = true;
            this.curveM1Ch[0].ShowPoints = false;
            this.curveM1Ch[0].DoDraw = false;
            this.curveM1Ch[0].HorizontalAxis = this.curveHM1Axis;
            this.curveM1Ch[0].VerticalAxis = this.curveVM1Axis[0];
            this.curveM1Ch[0].ItemColor = colorSettings.Mem1Ch1Color;
            this.curveM1Ch[0].DotColor = colorSettings.Mem1Ch1Color;
            this.graphicPanel.AddDrawableToPanel(this.curveM1Ch[0], Orientation.All);

            this.curveM1Ch[1].DotRadius = 1f;
            this.curveM1Ch[1].ShowCurves = true;
            this.curveM1Ch[1].ShowPoints = false;
            this.curveM1Ch[1].DoDraw = false;
            this.curveM1Ch[1].HorizontalAxis = this.curveHM1Axis;
            this.curveM1Ch[1].VerticalAxis = this.curveVM1Axis[1];
            this.curveM1Ch[1].ItemColor = colorSettings.Mem1Ch2Color;
            this.curveM1Ch[1].DotColor = colorSettings.Mem1Ch2Color;
            this.graphicPanel.AddDrawableToPanel(this.curveM1Ch[1], Orientation.All);

            // The second-memory curves are set up the same way on curveHM2Axis and the
            // curveVM2Axis scales.
            this.curveM2Ch[0].DotRadius = 1f;
            this.curveM2Ch[0].ShowCurves = true;
            this.curveM2Ch[0].ShowPoints = false;
            this.curveM2Ch[0].DoDraw = false;
            this.curveM2Ch[0].HorizontalAxis = this.curveHM2Axis;
            this.curveM2Ch[0].VerticalAxis = this.curveVM2Axis[0];
            this.curveM2Ch[0].ItemColor = colorSettings.Mem2Ch1Color;
            this.curveM2Ch[0].DotColor = colorSettings.Mem2Ch1Color;
            this.graphicPanel.AddDrawableToPanel(this.curveM2Ch[0], Orientation.All);

            this.curveM2Ch[1].DotRadius = 1f;
            this.curveM2Ch[1].ShowCurves = true;
            this.curveM2Ch[1].ShowPoints = false;
            this.curveM2Ch[1].DoDraw = false;
            this.curveM2Ch[1].HorizontalAxis = this.curveHM2Axis;
            this.curveM2Ch[1].VerticalAxis = this.curveVM2Axis[1];
            this.curveM2Ch[1].ItemColor = colorSettings.Mem2Ch2Color;
            this.curveM2Ch[1].DotColor = colorSettings.Mem2Ch2Color;
            this.graphicPanel.AddDrawableToPanel(this.curveM2Ch[1], Orientation.All);

            // The math curves are created in InitTraces, as the TrigLevel handler above reads them.
            // Every slot shares curveHAxis[0], so all math traces line up on the same sample grid.
            for (int index = 0; index < NBR_TRACE_MAX_PERSISTENCE; index++)
            {
                // Each math slot starts hidden and in MathColor.
                this.curveMath[index].DotRadius = 1f;
                this.curveMath[index].ShowCurves = true;
                this.curveMath[index].ShowPoints = false;
                this.curveMath[index].DoDraw = false;
                this.curveMath[index].HorizontalAxis = this.curveHAxis[0];
                this.curveMath[index].VerticalAxis = this.curveVMathAxis;
                this.curveMath[index].ItemColor = colorSettings.MathColor;
                this.curveMath[index].DotColor = colorSettings.MathColor;
                this.graphicPanel.AddDrawableToPanel(this.curveMath[index], Orientation.All);
            }
            // The measurement cursors start at fixed positions in divisions: the vertical ones at
            // 3 and 7 on graphicHAxis (0 to 10), the horizontal ones at 3 and 7 on graphicVAxis (0
            // to 8). Cursor1Color and Cursor2Color tell the pair apart, matching the two cursor
            // title labels below.
            this.verticalCursor1.Axis = this.graphicHAxis;
            this.verticalCursor1.DrawTriangles = false;
            this.verticalCursor1.Orientation = LVGraphicCursor.CursorOrientation.vertical;
            this.verticalCursor1.ItemColor = colorSettings.Cursor1Color;
            this.verticalCursor1.Position = 3f;
            this.graphicPanel.AddDrawableToPanel(this.verticalCursor1, Orientation.All);

            this.verticalCursor2.Axis = this.graphicHAxis;
            this.verticalCursor2.DrawTriangles = false;
            this.verticalCursor2.Orientation = LVGraphicCursor.CursorOrientation.vertical;
            this.verticalCursor2.ItemColor = colorSettings.Cursor2Color;
            this.verticalCursor2.Position = 7f;
            this.graphicPanel.AddDrawableToPanel(this.verticalCursor2, Orientation.All);

            // Positions 3 and 7 both lie inside the 0 to 8 range of graphicVAxis, so the
            // horizontal pair starts inside the grid.
            this.horizontalCursor1.Axis = this.graphicVAxis;
            this.horizontalCursor1.DrawTriangles = false;
            this.horizontalCursor1.Orientation = LVGraphicCursor.CursorOrientation.horizontal;
            this.horizontalCursor1.ItemColor = colorSettings.Cursor1Color;
            this.horizontalCursor1.Position = 3f;
            this.graphicPanel.AddDrawableToPanel(this.horizontalCursor1, Orientation.All);

            this.horizontalCursor2.Axis = this.graphicVAxis;
            this.horizontalCursor2.DrawTriangles = false;
            this.horizontalCursor2.Orientation = LVGraphicCursor.CursorOrientation.horizontal;
            this.horizontalCursor2.ItemColor = colorSettings.Cursor2Color;
            this.horizontalCursor2.Position = 7f;
            this.graphicPanel.AddDrawableToPanel(this.horizontalCursor2, Orientation.All);

            // Label text colors follow the curves and cursors the labels describe and are taken
            // from the values read at the start.
            this.ch1TitleLabel.ForeColor = colorSettings.LastAcq1Color;
            this.ch1DescLabel.ForeColor = colorSettings.LastAcq1Color;
            this.ch2TitleLabel.ForeColor = colorSettings.LastAcq2Color;
            this.ch2DescLabel.ForeColor = colorSettings.LastAcq2Color;
            this.cur1TitleLabel.ForeColor = colorSettings.Cursor1Color;
            this.cur2TitleLabel.ForeColor = colorSettings.Cursor2Color;

            // Both inputs are switched on only after every drawable exists, so any handler
            // triggered by these assignments, and the update calls that follow, find the curves
            // and markers already registered.
            instrumentSettings["Ch1Input"].Value = OnOff.On;
            instrumentSettings["Ch2Input"].Value = OnOff.On;
            // The update order is curves, cursor display, then cursor data. The coupling values
            // are cached before UpdateOtherData runs, and the trigger-level marker is positioned
            // last before the repaint.
            UpdateCurves();
            DisplayCursors();
            UpdateCursorsData();
            // Coupling is copied from the settings into fields here, after the other settings
            // above are in place.
            couplingCh1 = instrumentSettings.Ch1Coupling;
            couplingCh2 = instrumentSettings.Ch2Coupling;
            UpdateOtherData();
            UpdateTrigLevelPosition();
            // A single repaint shows the final state once all positions, colors and visibility
            // flags are set.
            this.Refresh();
            #endregion
        }
    }
}
