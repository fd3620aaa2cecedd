/*
 * Builds and drives a docked spectrum display: a graph with the live trace, two stored traces, two
 * pairs of measurement cursors, a draggable amplitude marker and a draggable reference-frequency
 * marker, plus a readout panel below it. OnLoad calls BuildGrid once to size the axes from the
 * shared instrument settings and place every drawable. It then subscribes to settings changes, so
 * later edits rebuild the axes and re-place cursors from their stored axis fractions. UpdateData
 * feeds each acquisition through optional averaging into the live curve, then repaints through
 * RefreshThreadSafe. Mouse handlers for the centre, right and bottom regions share one
 * selectedCursor, which is set on press, used while dragging and cleared on release.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using RaltaLia.Instrument.MidaTia.Resources.Translation;
using RaltaLia.Settings;
using RaltaLia.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace RaltaLia.Instrument.MidaTia
{
    public class SpectrumAnalyzerGraphicPanel : DockContent2
	{
		private enum Parameter
		{
			frequency,
			cursor
		}

		//Managed Reset
		protected SpectrumAnalyzerSettings.dBByDivision oldDbByDiv;
		/// <summary>
		/// The last log scale and maximum log input that were accepted. OnSettingsChanged puts
		/// these values back when the user cancels a validation dialog.
		/// </summary>
		protected float oldMaxInputLog;
		/// <summary>
		/// Running average, one point per sample. It is dropped and reseeded whenever an
		/// acquisition arrives with a different sample count.
		/// </summary>
		protected PointF[] averagingData;
		/// <summary>
		/// The cursor being dragged. It is shared by all three mouse regions: set on mouse down,
		/// cleared on mouse up, and the move handlers act only while it is non-null.
		/// </summary>
		private LVGraphicDrawable selectedCursor;

		/// <summary>
		/// Number of divisions on the amplitude (vertical) axis. UpdateVAxis spans it and the grid
		/// uses it as its horizontal division count.
		/// </summary>
		public const int NB_HORIZONTAL_DIV = 6;
		/// <summary>
		/// Number of divisions on the frequency axis. UpdateHAxis spans the central frequency ±
		/// FreqSpan × 10 / 2.
		/// </summary>
		public const int NB_VERTICAL_DIV = 10;
		/// <summary>
		/// Floor applied when converting a linear value back to dB. A linear value of 0 gives
		/// negative infinity, and this floor replaces it with -1000.
		/// </summary>
		public const float MIN_ALLOWED_VALUE = -1000.0f;
		private LVGraphicPanel graphicPanel;		
		protected SpectrumAnalyzerDataPanel dataPanel;

		/// <summary>
		/// Frequency axis in raw Hz. It is never drawn, but the curves, memory traces and
		/// reference-frequency cursor are placed on it.
		/// </summary>
		protected LVGraphicLinAxis curveHAxis = new LVGraphicLinAxis();
		/// <summary>
		/// The same frequency range divided into Hz, kHz, MHz or GHz for display. The vertical
		/// measurement cursors sit on this axis, so their positions are in the scaled unit, not in
		/// Hz.
		/// </summary>
		private LVGraphicLinAxis curveHAxisGui = new LVGraphicLinAxis();
		private LVGraphicLinAxis curveVAxis = new LVGraphicLinAxis();
		private LVGraphicCurve lastAcquisitionCurve = new LVGraphicCurve();
		private LVGraphicCurve memory1Curve = new LVGraphicCurve();
		private LVGraphicCurve memory2Curve = new LVGraphicCurve();
		private LVGraphicGrid graphicGrid = new LVGraphicGrid();
		private LVGraphicCursor verticalCursor1 = new LVGraphicCursor();
		private LVGraphicCursor verticalCursor2 = new LVGraphicCursor();
		private LVGraphicCursor horizontalCursor1 = new LVGraphicCursor();
		private LVGraphicCursor horizontalCursor2 = new LVGraphicCursor();
		/// <summary>
		/// Cursor positions stored as fractions of their axis, where 0 is Min and 1 is Max.
		/// ReadjustCursorsPosition uses them to keep cursors in the same place on screen after an
		/// axis changes. For example, 0.25 on -120..0 is -90.
		/// </summary>
		private float horCursor1RelativePos = 0.25f;
		private float horCursor2RelativePos = 0.75f;
		private float verCursor1RelativePos = 0.3f;
		private float verCursor2RelativePos = 0.7f;
		private float ampCursorRelativePos = 0.5f;
		/// <summary>
		/// Horizontal line drawn across the plot only while the amplitude triangle is being
		/// dragged. It follows the triangle's position.
		/// </summary>
		private LVGraphicCursor amplitudeCursor = new LVGraphicCursor();
		/// <summary>
		/// Triangle in the right-hand region. Dragging it vertically sets settings.AmplCursorPos.
		/// </summary>
		private LVGraphicLinTriangleCursor amplitudeTriangleCursor = new LVGraphicLinTriangleCursor(15, 7);
		/// <summary>
		/// Triangle labelled "R" in the bottom region. Dragging it along the raw-Hz axis publishes
		/// the Frequency setting.
		/// </summary>
		protected LVGraphicLinTriangleCursor frequencyCursor = new LVGraphicLinTriangleCursor(15, 7);
		protected LVGraphicTitle centerFreqLabel = new LVGraphicTitle();
		
		public SpectrumAnalyzerGraphicPanel()
		{
			// Double-buffered user painting lets the frequent repaints from each acquisition and
			// each drag step redraw without visible flicker.
			this.SetStyle(ControlStyles.DoubleBuffer, true);
			this.SetStyle(ControlStyles.ResizeRedraw, true);
			this.SetStyle(ControlStyles.UserPaint, true);
			this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);

			InitializeComponent();
		}

		public LVGraphicPanel GraphicPanel
		{
			get
			{
				return graphicPanel;
			}
			set
			{
				graphicPanel = value;
			}
		}

		public SpectrumAnalyzerDataPanel DataPanel
		{
			get
			{
				return dataPanel;
			}
		}

		#region Managed functions

		// Update data
		public virtual void UpdateData(KeyValuePair<float, float>[] curveData)
		{
			// When averaging is on, a logarithmic trace is averaged in linear amplitude and
			// converted back to dB. Averaging dB values directly would give a different result.
			// For example, -20 dB and -40 dB at factor 0.5 average to 0.055 linear, which is about
			// -25.2 dB, not -30 dB.
			SpectrumAnalyzerSettings settings = Instrument.Current.GetSetting<SpectrumAnalyzerSettings>();

			if (settings.Averaging != SpectrumAnalyzerSettings.Averagings.Off)
			{
				// Convert to linear spectrum
				if (settings.ScaleType == SpectrumAnalyzerSettings.ScaleTypes.Logarithmic)
				{
					curveData = ConvertLogSpectrumToLinear(curveData);
				}
				// Do averaging
				curveData = AverageData(curveData);

				// Convert back to log spectrum
				if (settings.ScaleType == SpectrumAnalyzerSettings.ScaleTypes.Logarithmic)
				{
					curveData = ConvertLinearSpectrumToLog(curveData);
				}
				// Add data
				lastAcquisitionCurve.ClearData();
				// The curve's capacity is set to the incoming length, so memory snapshots taken
				// later copy a matching MaxDataNumber.
				lastAcquisitionCurve.MaxDataNumber = curveData.Length;
				for (int i = 0; i < curveData.Length; i++)
				{
					lastAcquisitionCurve.AddData(curveData[i].Key, curveData[i].Value);
				}
			}
			else
			{
				// No averaging
				// Add data
				lastAcquisitionCurve.ClearData();
				lastAcquisitionCurve.MaxDataNumber = curveData.Length;
				for (int i = 0; i < curveData.Length; i++)
				{
					lastAcquisitionCurve.AddData(curveData[i].Key, curveData[i].Value);
				}
			}

			// The readouts are recomputed before the repaint so the numbers and the trace shown
			// match.
			dataPanel.UpdateCursorsData();

			// UpdateData may be called off the UI thread, so the repaint goes through
			// RefreshThreadSafe rather than Refresh.
			RefreshThreadSafe();
		}

		public void StoreMemory(Memories memory)
		{
			if (memory == Memories.Memory1)
			{
				// Copies the current live trace through CloneData, so later acquisitions do not
				// change the stored memory.
				this.memory1Curve.Data = lastAcquisitionCurve.CloneData();
				this.memory1Curve.MaxDataNumber = lastAcquisitionCurve.MaxDataNumber;
			}
			else if (memory == Memories.Memory2)
			{
				this.memory2Curve.Data = lastAcquisitionCurve.CloneData();
				this.memory2Curve.MaxDataNumber = lastAcquisitionCurve.MaxDataNumber;
			}
		}

		private delegate void RefreshCallback();

		/// <summary>
		/// Marshals Refresh onto the control's thread with a synchronous Invoke that calls this
		/// method again, and runs Refresh directly when already on that thread. Any exception
		/// thrown along the way is discarded.
		/// </summary>
		public void RefreshThreadSafe()
		{
			try
			{
				if(this.InvokeRequired)
				{
					this.Invoke(new RefreshCallback(RefreshThreadSafe));
				}
				else
				{
					this.Refresh();
				}
			}
			catch
			{

			}
		}
		#endregion

		/// <summary>
		/// Replaces memory 1 with bare amplitudes, giving each sample a frequency from the current
		/// axis. With an axis of 4500..5500 Hz and 1000 values, the samples land at 4500, 4501, …,
		/// 5499, so the last one sits one step short of Max. An empty array leaves the memory empty
		/// with capacity 0.
		/// </summary>
		public float[] Memory1Data
		{
			set
			{
				this.memory1Curve.ClearData();
				for (int i = 0; i < value.Length; i++)
				{
					// Stored traces are spread over the frequency axis shown, one sample per bin.
					this.memory1Curve.AddData(curveHAxis.Min + i * (curveHAxis.Max - curveHAxis.Min) / value.Length, value[i]);
				}

				this.memory1Curve.MaxDataNumber = value.Length;

				dataPanel.UpdateCursorsData();

				this.Refresh();
			}
		}

		/// <summary>
		/// Same as Memory1Data, but for the second stored trace.
		/// </summary>
		public float[] Memory2Data
		{
			set
			{
				this.memory2Curve.ClearData();
				for (int i = 0; i < value.Length; i++)
				{
					this.memory2Curve.AddData(curveHAxis.Min + i * (curveHAxis.Max - curveHAxis.Min) / value.Length, value[i]);
				}

				this.memory2Curve.MaxDataNumber = value.Length;

				dataPanel.UpdateCursorsData();

				this.Refresh();			}
		}

		#region Printing Methods

		public void PrintSpectrumGraphicPanel(PrintPageEventArgs e, Point offset, Size dims)
		{
			// Clearing any transform left on the page graphics makes offset and dims apply in
			// plain page coordinates.
			e.Graphics.ResetTransform();
			graphicPanel.Print(e.Graphics, offset, dims);
		}

		public void PrintData(Graphics g, Point offset)
		{
			int x, xNum;
			// The readout table is 4 columns of 90 by 3 rows of 33. The text starts 9 px right of
			// and 8 px below each cell's corner.
			const int width = 90;
			int y, yNum;
			const int height = 33;
			SolidBrush brush;
			Pen pen;
			Font fontNormalSize, fontBigSize;

			x = offset.X;
			y = offset.Y;
			xNum = offset.X + 9;
			yNum = offset.Y + 8;
			brush = new SolidBrush(Color.Black);
			pen = new Pen(Color.Black);
			fontNormalSize = new Font("Microsoft Sans Serif", 12f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			fontBigSize = new System.Drawing.Font("Microsoft Sans Serif", 12f, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));

			//lines
			g.DrawLine(pen, x, y, x + 4 * width, y);
			g.DrawLine(pen, x, y + height, x + 4 * width, y + height);
			g.DrawLine(pen, x, y + 2 * height, x + 4 * width, y + 2 * height);
			g.DrawLine(pen, x, y + 3 * height, x + 4 * width, y + 3 * height);

			//verticals lines
			g.DrawLine(pen, x, y, x, y + 3 * height);
			g.DrawLine(pen, x + width, y, x + width, y + 3 * height);
			g.DrawLine(pen, x + 2 * width, y, x + 2 * width, y + 3 * height);
			g.DrawLine(pen, x + 3 * width, y, x + 3 * width, y + 3 * height);
			g.DrawLine(pen, x + 4 * width, y, x + 4 * width, y + 3 * height);

			//print 
			g.DrawString(dataPanel.TxtCursor1, fontBigSize, brush, xNum + width, yNum);
			g.DrawString(dataPanel.TxtCursor2, fontBigSize, brush, xNum + 2 * width, yNum);
			g.DrawString(dataPanel.TxtCursorsDiff, fontBigSize, brush, xNum + 3 * width, yNum);
			g.DrawString(dataPanel.TxtCursorsFreq, fontBigSize, brush, xNum, yNum + height);
			g.DrawString(dataPanel.TxtC1F, fontNormalSize, brush, xNum + width, yNum + height);
			g.DrawString(dataPanel.TxtC2F, fontNormalSize, brush, xNum + 2 * width, yNum + height);
			g.DrawString(dataPanel.TxtDiffF, fontNormalSize, brush, xNum + 3 * width, yNum + height);
			g.DrawString(dataPanel.TxtCursorsAmpl, fontBigSize, brush, xNum, yNum + 2 * height);
			g.DrawString(dataPanel.TxtC1A, fontNormalSize, brush, xNum + width, yNum + 2 * height);
			g.DrawString(dataPanel.TxtC2A, fontNormalSize, brush, xNum + 2 * width, yNum + 2 * height);
			g.DrawString(dataPanel.TxtDiffA, fontNormalSize, brush, xNum + 3 * width, yNum + 2 * height);
			// These three lines are printed below the grid, at rows 4 to 6, without ruling. Row 3
			// stays empty as a gap.
			g.DrawString(dataPanel.TxtRefFreq, fontNormalSize, brush, xNum, yNum + 4 * height);
			g.DrawString(dataPanel.TxtCF, fontNormalSize, brush, xNum, yNum + 5 * height);
			g.DrawString(dataPanel.TxtFreqSpan, fontNormalSize, brush, xNum, yNum + 6 * height);

			pen.Dispose();
			brush.Dispose();
		}
		#endregion
		
		protected void BuildGrid()
		{
			// Called once from OnLoad. Each call subscribes the mouse handlers again.
			SpectrumAnalyzerSettings settings = Instrument.Current.GetSetting<SpectrumAnalyzerSettings>();
			SpectrumAnalyzerColorSettings colorSettings = Instrument.Current.GetSetting<SpectrumAnalyzerColorSettings>();
			
			dataPanel.BackColor = colorSettings.BackColor;
			dataPanel.Cursor1Color = colorSettings.Cursor1Color;
			dataPanel.Cursor2Color = colorSettings.Cursor2Color;

			switch(settings.CurrentBottomData)
			{
				case SpectrumAnalyzerSettings.CurrentData.LastAcquisition:
					dataPanel.UpdateCurve(lastAcquisitionCurve);
					break;
				case SpectrumAnalyzerSettings.CurrentData.Memory1:
					dataPanel.UpdateCurve(memory1Curve);
					break;
				case SpectrumAnalyzerSettings.CurrentData.Memory2:
					dataPanel.UpdateCurve(memory2Curve);
					break;
			}

			// Both axes must be updated before the cursors below, because every cursor position is
			// computed from the axis Min and Max.
			curveVAxis.Spacing = 1.0f;
			curveVAxis.Orientation = RaltaLia.Windows.Forms.Orientation.Left;
			curveVAxis.ItemColor = colorSettings.AxisColor;
			curveVAxis.TextColor = curveVAxis.ItemColor;
			curveVAxis.DoDraw = true;
			curveVAxis.ShowFirstNumber = true;
			curveVAxis.ShowLastNumber = true;

			UpdateVAxis();
			
			curveHAxis.Orientation = RaltaLia.Windows.Forms.Orientation.Bottom;
			// Only the curves use the raw-Hz axis. The scaled copy below carries the units and
			// labels.
			curveHAxis.DoDraw = false;

			curveHAxisGui.Orientation = RaltaLia.Windows.Forms.Orientation.Bottom;
			curveHAxisGui.ItemColor = colorSettings.AxisColor;
			curveHAxisGui.TextColor = curveHAxisGui.ItemColor;
			curveHAxisGui.DoDraw = false;
			curveHAxisGui.ShowUnits = false;
			curveHAxisGui.ShowFirstNumber = false;
			curveHAxisGui.ShowLastNumber = false;
			curveHAxisGui.ScaleFormat = "0.0####";

			UpdateHAxis();
			
			// All three traces share the same two axes, so a single axis update rescales them
			// together.
			lastAcquisitionCurve.HorizontalAxis = curveHAxis;
			lastAcquisitionCurve.VerticalAxis = curveVAxis;
			lastAcquisitionCurve.LineWidth = 1.0f;
			lastAcquisitionCurve.ItemColor = colorSettings.LastAcquisitionColor;
			lastAcquisitionCurve.Id = "";
			if (settings.LastAcquisition == OnOff.On)
			{
				lastAcquisitionCurve.DoDraw = true;
			}
			else
			{
				lastAcquisitionCurve.DoDraw = false;
			}

			memory1Curve.HorizontalAxis = curveHAxis;
			memory1Curve.VerticalAxis = curveVAxis;
			memory1Curve.LineWidth = 1.0f;
			memory1Curve.ItemColor = colorSettings.Memory1Color;
			memory1Curve.Id = "";
			if ((settings.Memory == SpectrumAnalyzerSettings.Memories.Memory1) || (settings.Memory == SpectrumAnalyzerSettings.Memories.Both))
			{
				memory1Curve.DoDraw = true;
			}
			else
			{
				memory1Curve.DoDraw = false;
			}

			memory2Curve.HorizontalAxis = curveHAxis;
			memory2Curve.VerticalAxis = curveVAxis;
			memory2Curve.LineWidth = 1.0f;
			memory2Curve.ItemColor = colorSettings.Memory2Color;
			memory2Curve.Id = "";
			if ((settings.Memory == SpectrumAnalyzerSettings.Memories.Memory2) || (settings.Memory == SpectrumAnalyzerSettings.Memories.Both))
			{
				memory2Curve.DoDraw = true;
			}
			else
			{
				memory2Curve.DoDraw = false;
			}

			horizontalCursor1.Axis = curveVAxis;
			horizontalCursor1.DrawTriangles = false;
			horizontalCursor1.Orientation = LVGraphicCursor.CursorOrientation.Horizontal;
			horizontalCursor1.ItemColor = colorSettings.Cursor1Color;
			// Turns a stored fraction into axis units. With the default 0.25 on a -120..0 axis,
			// this gives -120 + 0.25 × 120 = -90.
			horizontalCursor1.Position = (horCursor1RelativePos * (curveVAxis.Max - curveVAxis.Min)) + curveVAxis.Min;

			horizontalCursor2.Axis = curveVAxis;
			horizontalCursor2.DrawTriangles = false;
			horizontalCursor2.Orientation = LVGraphicCursor.CursorOrientation.Horizontal;
			horizontalCursor2.ItemColor = colorSettings.Cursor2Color;
			horizontalCursor2.Position = (horCursor2RelativePos * (curveVAxis.Max - curveVAxis.Min)) + curveVAxis.Min;

			verticalCursor1.Axis = curveHAxisGui;
			verticalCursor1.DrawTriangles = false;
			verticalCursor1.Orientation = LVGraphicCursor.CursorOrientation.Vertical;
			verticalCursor1.ItemColor = colorSettings.Cursor1Color;
			verticalCursor1.Position = (verCursor1RelativePos * (curveHAxisGui.Max - curveHAxisGui.Min)) + curveHAxisGui.Min;

			verticalCursor2.Axis = curveHAxisGui;
			verticalCursor2.DrawTriangles = false;
			verticalCursor2.Orientation = LVGraphicCursor.CursorOrientation.Vertical;
			verticalCursor2.ItemColor = colorSettings.Cursor2Color;
			verticalCursor2.Position = (verCursor2RelativePos * (curveHAxisGui.Max - curveHAxisGui.Min)) + curveHAxisGui.Min;

			SpectrumAnalyzerSettings.Cursors currentCursor = settings.Cursor;
			// Each pair is drawn unless cursors are Off or set to the other orientation only.
			// BothH and BothV therefore show all four lines.
			horizontalCursor1.DoDraw = ((currentCursor != SpectrumAnalyzerSettings.Cursors.Off) && (currentCursor != SpectrumAnalyzerSettings.Cursors.Vertical));
			horizontalCursor2.DoDraw = ((currentCursor != SpectrumAnalyzerSettings.Cursors.Off) && (currentCursor != SpectrumAnalyzerSettings.Cursors.Vertical));
			verticalCursor1.DoDraw = ((currentCursor != SpectrumAnalyzerSettings.Cursors.Off) && (currentCursor != SpectrumAnalyzerSettings.Cursors.Horizontal));
			verticalCursor2.DoDraw = ((currentCursor != SpectrumAnalyzerSettings.Cursors.Off) && (currentCursor != SpectrumAnalyzerSettings.Cursors.Horizontal));

			// The amplitude position is derived from the stored fraction and written back into the
			// settings, so other readers of AmplCursorPos see the same value.
			settings.AmplCursorPos = (ampCursorRelativePos * (curveVAxis.Max - curveVAxis.Min)) + curveVAxis.Min;
			amplitudeTriangleCursor.MoveabledPos = settings.AmplCursorPos;
			// The amplitude triangle is pinned to the low end of the frequency axis and moves only
			// along the amplitude axis.
			amplitudeTriangleCursor.LockedPos = curveHAxis.Min;
			amplitudeTriangleCursor.MoveabledAxis = curveVAxis;
			amplitudeTriangleCursor.LockedAxis = curveHAxis;
			amplitudeTriangleCursor.ItemColor = colorSettings.AxisColor;
			amplitudeTriangleCursor.LineWidth = 1f;
			amplitudeTriangleCursor.DoDraw = true;
			amplitudeTriangleCursor.CanBeSelected = true;
			amplitudeTriangleCursor.Inverted = false;
			amplitudeTriangleCursor.AxisRef = false;

			amplitudeCursor.Axis = curveVAxis;
			amplitudeCursor.DrawTriangles = false;
			amplitudeCursor.DoDraw = false;
			amplitudeCursor.Orientation = LVGraphicCursor.CursorOrientation.Horizontal;
			amplitudeCursor.ItemColor = colorSettings.AxisColor;
			amplitudeCursor.Position = settings.AmplCursorPos;

			// The reference-frequency triangle starts at the middle of the raw-Hz range and is
			// pinned to the top of the amplitude axis.
			frequencyCursor.MoveabledPos = (((curveHAxis.Max - curveHAxis.Min) / 2) + curveHAxis.Min);
			frequencyCursor.LockedPos = curveVAxis.Max;
			frequencyCursor.MoveabledAxis = curveHAxis;
			frequencyCursor.LockedAxis = curveVAxis;
			frequencyCursor.ItemColor = colorSettings.AxisColor;
			frequencyCursor.LineWidth = 1f;
			frequencyCursor.DoDraw = true;
			frequencyCursor.CanBeSelected = true;
			frequencyCursor.Inverted = true;
			frequencyCursor.AxisRef = false;
			frequencyCursor.Text = "R";

			centerFreqLabel.Text = "C";
			centerFreqLabel.TextPen = new Pen(colorSettings.AxisColor, 1f);
			// The size is scaled against a 96 DPI base so the label keeps the same pixel height.
			// At 96 DPI this is 10 pt, and at 120 DPI it is 8 pt, both about 13.3 px.
			centerFreqLabel.TextFont = new Font(FontFamily.GenericSansSerif, (10 * 96) / this.CreateGraphics().DpiX);
			centerFreqLabel.TextLocation = new Point(0, 20);
			centerFreqLabel.Centered = true;

			// A fresh grid instance replaces the field's initial one, and this new instance is the
			// one later colour handlers change.
			graphicGrid = new LVGraphicGrid();
			graphicGrid.VerticalDivisionNb = NB_VERTICAL_DIV;
			graphicGrid.HorizontalDivisionNb = NB_HORIZONTAL_DIV;
			graphicGrid.BackgroundColor = colorSettings.BackColor;
			graphicGrid.BorderColor = colorSettings.AxisColor;
			graphicGrid.ItemColor = colorSettings.GridColor;

			// Grid, traces and cursors go in the centre region, and the triangles and axes go in
			// the side regions. That is why the mouse handlers are split by region.
			graphicPanel.AddDrawableToPanel(graphicGrid, RaltaLia.Windows.Forms.Orientation.Center);
			graphicPanel.AddDrawableToPanel(lastAcquisitionCurve, RaltaLia.Windows.Forms.Orientation.Center);
			graphicPanel.AddDrawableToPanel(memory1Curve, RaltaLia.Windows.Forms.Orientation.Center);
			graphicPanel.AddDrawableToPanel(memory2Curve, RaltaLia.Windows.Forms.Orientation.Center);
			graphicPanel.AddDrawableToPanel(horizontalCursor1, RaltaLia.Windows.Forms.Orientation.Center);
			graphicPanel.AddDrawableToPanel(horizontalCursor2, RaltaLia.Windows.Forms.Orientation.Center);
			graphicPanel.AddDrawableToPanel(verticalCursor1, RaltaLia.Windows.Forms.Orientation.Center);
			graphicPanel.AddDrawableToPanel(verticalCursor2, RaltaLia.Windows.Forms.Orientation.Center);
			graphicPanel.AddDrawableToPanel(amplitudeTriangleCursor, RaltaLia.Windows.Forms.Orientation.Right);
			graphicPanel.AddDrawableToPanel(amplitudeCursor, RaltaLia.Windows.Forms.Orientation.Center);
			graphicPanel.AddDrawableToPanel(frequencyCursor, RaltaLia.Windows.Forms.Orientation.Bottom);
			graphicPanel.AddDrawableToPanel(centerFreqLabel, RaltaLia.Windows.Forms.Orientation.Bottom);
			graphicPanel.AddDrawableToPanel(curveVAxis, RaltaLia.Windows.Forms.Orientation.Left);
			graphicPanel.AddDrawableToPanel(curveHAxis, RaltaLia.Windows.Forms.Orientation.Bottom);
			graphicPanel.AddDrawableToPanel(curveHAxisGui, RaltaLia.Windows.Forms.Orientation.Bottom);			

			graphicPanel.CenterPanelObjMouseDown += OnCenterPanelObjMouseDown;
			graphicPanel.CenterPanelObjMouseUp += OnCenterPanelObjMouseUp;
			graphicPanel.CenterPanelObjMove += OnCenterPanelObjMove;

			graphicPanel.RightPanelObjMouseDown += OnRightPanelObjMouseDown;
			graphicPanel.RightPanelObjMouseUp += OnRightPanelObjMouseUp;
			graphicPanel.RightPanelObjMove += OnRightPanelObjMove;

			graphicPanel.BottomPanelObjMouseDown += OnBottomPanelObjMouseDown;
			graphicPanel.BottomPanelObjMouseUp += OnBottomPanelObjMouseUp;
			graphicPanel.BottomPanelObjMove += OnBottomPanelObjMove;
			
			graphicPanel.Refresh();
		}

		protected virtual KeyValuePair<float, float>[] AverageData(KeyValuePair<float, float>[] curveData)
		{
			SpectrumAnalyzerSettings settings = Instrument.Current.GetSetting<SpectrumAnalyzerSettings>();
			// This is the weight of the newest sample in an exponential running average. With
			// Averaging at 4, the new value is 0.25 × sample + 0.75 × previous average. Both the
			// frequency key and the amplitude are blended.
			float factor = 1.0f / (int)settings.Averaging;
			KeyValuePair<float,float>[] averagedCurveData = new KeyValuePair<float,float>[curveData.Length];

			// A change in the number of samples makes the stored average unusable, so it is
			// discarded and reseeded below.
			if ((averagingData != null) && (averagingData.Length != curveData.Length))
			{
				averagingData = null;
			}

			if (averagingData != null)
			{
				for (int i = 0; i < curveData.Length; i++)
				{
					float xdata = (curveData[i].Key * factor) + (averagingData[i].X * (1.0f - factor));
					float ydata = (curveData[i].Value * factor) + (averagingData[i].Y * (1.0f - factor));

					averagingData[i].X = xdata;
					averagingData[i].Y = ydata;

					averagedCurveData[i] = new KeyValuePair<float,float>(xdata, ydata);
				}
			}
			else
			{
				// The first acquisition, or the first after a reset, seeds the average and is
				// returned unchanged.
				averagingData = new PointF[curveData.Length];
				for (int i = 0; i < curveData.Length; i++)
				{
					averagingData[i] = new PointF(curveData[i].Key, curveData[i].Value);
					averagedCurveData[i] = new KeyValuePair<float, float>(curveData[i].Key, curveData[i].Value);
				}
			}

			return averagedCurveData;
		}

		private void OnCenterPanelObjMouseDown(Object sender, int x, int y, LVGraphicDrawable[] obj)
		{
			SpectrumAnalyzerSettings.Cursors currentCursor = Instrument.Current.GetSetting< SpectrumAnalyzerSettings>().Cursor;

			// Horizontal and BothH make the horizontal pair the one that responds to clicks.
			// Vertical and BothV do the same for the vertical pair.
			if ((currentCursor == SpectrumAnalyzerSettings.Cursors.Horizontal) ||
				(currentCursor == SpectrumAnalyzerSettings.Cursors.BothH))
			{
				for (int i = 0; i < obj.Length; i++)
				{
					// A click acts only when the grid is among the objects hit, and only once per
					// click because of the break.
					if (obj.GetValue(i) is LVGraphicGrid)
					{
						float Ypos = curveVAxis.GetAxisDataFromImgData(y);
						// Chooses the cursor nearest the click, with ties going to cursor 1. For
						// example, with C1 at -40 and C2 at -80, a click at -50 selects C1,
						// because the distances are 10 and 30.
						if (Math.Abs(Ypos - horizontalCursor1.Position) <= Math.Abs(Ypos - horizontalCursor2.Position))
						{
							selectedCursor = horizontalCursor1;
						}
						else
						{
							selectedCursor = horizontalCursor2;
						}

						// With Ctrl held, the other cursor moves by the same amount first, using
						// the selected cursor's old position, so their spacing is kept. It is
						// clamped to the axis. In the example above, C2 goes to -90 and C1 then
						// goes to -50.
						if (Control.ModifierKeys == Keys.Control)
						{
							if (selectedCursor == horizontalCursor2)
							{
								horizontalCursor1.Position += (Ypos - horizontalCursor2.Position);
								if (horizontalCursor1.Position > horizontalCursor1.Axis.Max)
									horizontalCursor1.Position = horizontalCursor1.Axis.Max;
								if (horizontalCursor1.Position < horizontalCursor1.Axis.Min)
									horizontalCursor1.Position = horizontalCursor1.Axis.Min;
							}
							else if (selectedCursor == horizontalCursor1)
							{
								horizontalCursor2.Position += (Ypos - horizontalCursor1.Position);
								if (horizontalCursor2.Position > horizontalCursor2.Axis.Max)
									horizontalCursor2.Position = horizontalCursor2.Axis.Max;
								if (horizontalCursor2.Position < horizontalCursor2.Axis.Min)
									horizontalCursor2.Position = horizontalCursor2.Axis.Min;
							}
						}

						((LVGraphicCursor)selectedCursor).Position = Ypos;
						// Stores the new fractions so a later axis change re-places the cursors
						// where the user left them.
						UpdateCursorsRelativePosition();
						break;
					}
				}
				dataPanel.UpdateCursorsData();
				this.Refresh();
			}
			else if ((currentCursor == SpectrumAnalyzerSettings.Cursors.Vertical) ||
					(currentCursor == SpectrumAnalyzerSettings.Cursors.BothV))
			{
				// Same selection and Ctrl-linked move as above, but along the scaled frequency
				// axis and using x.
				for (int i = 0; i < obj.Length; i++)
				{
					if (obj.GetValue(i) is LVGraphicGrid)
					{
						float Xpos = curveHAxisGui.GetAxisDataFromImgData(x);
						if (Math.Abs(Xpos - verticalCursor1.Position) <= Math.Abs(Xpos - verticalCursor2.Position))
						{
							selectedCursor = verticalCursor1;
						}
						else
						{
							selectedCursor = verticalCursor2;
						}

						if (Control.ModifierKeys == Keys.Control)
						{
							if (selectedCursor == verticalCursor2)
							{
								verticalCursor1.Position += (Xpos - verticalCursor2.Position);
								if (verticalCursor1.Position > verticalCursor1.Axis.Max)
									verticalCursor1.Position = verticalCursor1.Axis.Max;
								if (verticalCursor1.Position < verticalCursor1.Axis.Min)
									verticalCursor1.Position = verticalCursor1.Axis.Min;
							}
							else if (selectedCursor == verticalCursor1)
							{
								verticalCursor2.Position += (Xpos - verticalCursor1.Position);
								if (verticalCursor2.Position > verticalCursor2.Axis.Max)
									verticalCursor2.Position = verticalCursor2.Axis.Max;
								if (verticalCursor2.Position < verticalCursor2.Axis.Min)
									verticalCursor2.Position = verticalCursor2.Axis.Min;
							}
						}

						((LVGraphicCursor)selectedCursor).Position = Xpos;
						break;
					}
				}
				dataPanel.UpdateCursorsData();
				this.Refresh();
			}
		}

		private void OnCenterPanelObjMove(Object sender, int x, int y)
		{
			SpectrumAnalyzerSettings.Cursors currentCursor = Instrument.Current.GetSetting<SpectrumAnalyzerSettings>().Cursor;
			// Dragging is ignored unless a cursor was picked on mouse down.
			if (selectedCursor != null)
			{
				if ((currentCursor == SpectrumAnalyzerSettings.Cursors.Horizontal) ||
					(currentCursor == SpectrumAnalyzerSettings.Cursors.BothH))
				{
					// The drag position is clamped to the axis, so a cursor dragged past the plot
					// stops at its edge.
					float newPosition = curveVAxis.GetAxisDataFromImgData(y);
					if (newPosition > curveVAxis.Max)
						newPosition = curveVAxis.Max;
					else if (newPosition < curveVAxis.Min)
						newPosition = curveVAxis.Min;

					// The Ctrl-linked move works as on mouse down. The partner is clamped on its
					// own, so their spacing shrinks once the partner reaches an edge.
					if (Control.ModifierKeys == Keys.Control)
					{
						if (selectedCursor == horizontalCursor2)
						{
							horizontalCursor1.Position += (newPosition - horizontalCursor2.Position);
							if (horizontalCursor1.Position > horizontalCursor1.Axis.Max)
								horizontalCursor1.Position = horizontalCursor1.Axis.Max;
							if (horizontalCursor1.Position < horizontalCursor1.Axis.Min)
								horizontalCursor1.Position = horizontalCursor1.Axis.Min;
						}
						else if (selectedCursor == horizontalCursor1)
						{
							horizontalCursor2.Position += (newPosition - horizontalCursor1.Position);
							if (horizontalCursor2.Position > horizontalCursor2.Axis.Max)
								horizontalCursor2.Position = horizontalCursor2.Axis.Max;
							if (horizontalCursor2.Position < horizontalCursor2.Axis.Min)
								horizontalCursor2.Position = horizontalCursor2.Axis.Min;
						}
					}

					((LVGraphicCursor)selectedCursor).Position = newPosition;
				}
				else if ((currentCursor == SpectrumAnalyzerSettings.Cursors.Vertical) ||
						(currentCursor == SpectrumAnalyzerSettings.Cursors.BothV))
				{
					float newPosition = curveHAxisGui.GetAxisDataFromImgData(x);
					if (newPosition > curveHAxisGui.Max)
						newPosition = curveHAxisGui.Max;
					else if (newPosition < curveHAxisGui.Min)
						newPosition = curveHAxisGui.Min;

					if (Control.ModifierKeys == Keys.Control)
					{
						if (selectedCursor == verticalCursor2)
						{
							verticalCursor1.Position += (newPosition - verticalCursor2.Position);
							if (verticalCursor1.Position > verticalCursor1.Axis.Max)
								verticalCursor1.Position = verticalCursor1.Axis.Max;
							if (verticalCursor1.Position < verticalCursor1.Axis.Min)
								verticalCursor1.Position = verticalCursor1.Axis.Min;
						}
						else if (selectedCursor == verticalCursor1)
						{
							verticalCursor2.Position += (newPosition - verticalCursor1.Position);
							if (verticalCursor2.Position > verticalCursor2.Axis.Max)
								verticalCursor2.Position = verticalCursor2.Axis.Max;
							if (verticalCursor2.Position < verticalCursor2.Axis.Min)
								verticalCursor2.Position = verticalCursor2.Axis.Min;
						}
					}

					((LVGraphicCursor)selectedCursor).Position = newPosition;
				}

				// Fractions, readouts and the repaint are updated on every move step, not only on
				// release.
				UpdateCursorsRelativePosition();

				dataPanel.UpdateCursorsData();
				this.Refresh();
			}
		}

		/// <summary>
		/// Sets absolute positions in axis units and leaves the stored fractions as they are, so
		/// the next ReadjustCursorsPosition places the cursors from those fractions. No repaint is
		/// triggered.
		/// </summary>
		public void ResetCursors()
		{
			verticalCursor1.Position = 3;
			verticalCursor2.Position = 7;
			horizontalCursor1.Position = -2;
			horizontalCursor2.Position = -4;
		}

		/// <summary>
		/// Ends any drag in the centre region.
		/// </summary>
		private void OnCenterPanelObjMouseUp()
		{
			selectedCursor = null;
		}

		private void OnBottomPanelObjMouseDown(Object sender, int x, int y, LVGraphicDrawable[] obj)
		{
			// The frequency triangle is selected only when the press lands on the triangle itself.
			if (frequencyCursor.IsTargeted(x, y))
			{
				selectedCursor = frequencyCursor;
			}
		}

		private void OnBottomPanelObjMove(Object sender, int x, int y)
		{
			// The selected cursor is cast to a triangle cursor, so this handler expects the
			// bottom-region selection made above.
			LVGraphicLinTriangleCursor triangleCursor = (LVGraphicLinTriangleCursor)selectedCursor;
			SpectrumAnalyzerSettings settings = Instrument.Current.GetSetting<SpectrumAnalyzerSettings>();
			if (triangleCursor != null)
			{
				float position = triangleCursor.MoveabledAxis.GetAxisDataFromImgData(x);
				if (position > (triangleCursor.MoveabledAxis).Max)
					position = triangleCursor.MoveabledAxis.Max;
				else if (position < triangleCursor.MoveabledAxis.Min)
					position = (triangleCursor.MoveabledAxis).Min;

				triangleCursor.MoveabledPos = position;
				// OnSettingsChanged has no case for FreqCursorPos, so within this class the write
				// only stores the value.
				settings["FreqCursorPos"].Value = position;
				// The Frequency setting receives the cursor position truncated to whole Hz.
				settings["Frequency"].Value = (long)frequencyCursor.MoveabledPos;
				this.Refresh();
			}
		}

		private void OnBottomPanelObjMouseUp()
		{
			selectedCursor = null;
		}

		private void OnRightPanelObjMouseDown(Object sender, int x, int y, LVGraphicDrawable[] obj)
		{
			// Grabbing the amplitude triangle also shows its horizontal line across the plot until
			// release.
			if (amplitudeTriangleCursor.IsTargeted(x, y))
			{
				selectedCursor = amplitudeTriangleCursor;
				amplitudeCursor.DoDraw = true;
				UpdateCursorsRelativePosition();
				this.Refresh();
			}
		}

		private void OnRightPanelObjMove(Object sender, int x, int y)
		{
			// This moves along the amplitude axis using y, and keeps the line, the setting and the
			// stored fraction in step.
			LVGraphicLinTriangleCursor triangleCursor = (LVGraphicLinTriangleCursor)selectedCursor;
			SpectrumAnalyzerSettings settings = Instrument.Current.GetSetting<SpectrumAnalyzerSettings>();
			if (triangleCursor != null)
			{
				float position = triangleCursor.MoveabledAxis.GetAxisDataFromImgData(y);
				if (position > (triangleCursor.MoveabledAxis).Max)
					position = triangleCursor.MoveabledAxis.Max;
				else if (position < triangleCursor.MoveabledAxis.Min)
					position = (triangleCursor.MoveabledAxis).Min;

				triangleCursor.MoveabledPos = position;
				amplitudeCursor.Position = triangleCursor.MoveabledPos;
				settings.AmplCursorPos = position;
				UpdateCursorsRelativePosition();
				this.Refresh();
			}
		}

		private void OnRightPanelObjMouseUp()
		{
			selectedCursor = null;
			// The horizontal line is hidden again once the drag ends.
			amplitudeCursor.DoDraw = false;
			this.Refresh();
		}

		#region Overrides

		protected override void OnLoad(EventArgs e)
		{
			// In the designer no instrument settings are available, so all setup is skipped.
			if (DesignMode)
				return;

			base.OnLoad(e);

			SpectrumAnalyzerSettings settings = Instrument.Current.GetSetting<SpectrumAnalyzerSettings>();
			SpectrumAnalyzerColorSettings colorSettings = Instrument.Current.GetSetting<SpectrumAnalyzerColorSettings>();

			// The layout must be built before subscribing, so that no change handler runs against
			// unplaced cursors or axes.
			BuildGrid();

			// OnSettingsChanged has no case for Averaging or FreqCursorPos, so for those two
			// settings this subscription has no effect.
			settings["CurrentBottomData"].SettingsChanged += OnSettingsChanged;
			settings["Cursor"].SettingsChanged += OnSettingsChanged;
			settings["FreqSpan"].SettingsChanged += OnSettingsChanged;
			settings["MaxLinInput"].SettingsChanged += OnSettingsChanged;
			settings["MaxLogInput"].SettingsChanged += OnSettingsChanged;
			settings["ScaleType"].SettingsChanged += OnSettingsChanged;
			settings["LastAcquisition"].SettingsChanged += OnSettingsChanged;
			settings["Averaging"].SettingsChanged += OnSettingsChanged;
			settings["Memory"].SettingsChanged += OnSettingsChanged;
			settings["LogScale"].SettingsChanged += OnSettingsChanged;
			settings["FreqCursorPos"].SettingsChanged += OnSettingsChanged;
			settings["CentralFreq"].SettingsChanged += OnSettingsChanged;

			colorSettings["AxisColor"].SettingsChanged += OnColorSettingsChanged;
			colorSettings["BackColor"].SettingsChanged += OnColorSettingsChanged;
			colorSettings["Cursor1Color"].SettingsChanged += OnColorSettingsChanged;
			colorSettings["Cursor2Color"].SettingsChanged += OnColorSettingsChanged;
			colorSettings["GridColor"].SettingsChanged += OnColorSettingsChanged;
			colorSettings["LastAcquisitionColor"].SettingsChanged += OnColorSettingsChanged;
			colorSettings["Memory1Color"].SettingsChanged += OnColorSettingsChanged;
			colorSettings["Memory2Color"].SettingsChanged += OnColorSettingsChanged;
			
			dataPanel.CursorChanged += new EventHandler(OnCursorChanged);

			// These are the starting baselines that the validation paths restore when the user
			// cancels.
			oldDbByDiv = settings.LogScale;
			oldMaxInputLog = settings.MaxLogInput;

			settings.ShowSpanMsg = true;

			// Publishes the initial reference frequency, which is the middle of the axis as set in
			// BuildGrid.
			settings["Frequency"].Value = (long)frequencyCursor.MoveabledPos;
		}		

		// Under Mono a bottom-anchored control clamped to zero height keeps the error: the dock
		// pane first lays the panel out at 198x98, so graphicPanel is put back 5 px above dataPanel.
		protected override void OnLayout(LayoutEventArgs levent)
		{
			base.OnLayout(levent);
			// Only a positive gap is applied. With the designer layout, 371 - 5 - 16 gives the 350
			// px height.
			if (graphicPanel != null && dataPanel != null && dataPanel.Top - 5 - graphicPanel.Top > 0)
				graphicPanel.Height = dataPanel.Top - 5 - graphicPanel.Top;
		}

		#endregion Overrides
		
		/// <summary>
		/// Each colour setting updates only the drawables that use it, then repaints.
		/// </summary>
		private void OnColorSettingsChanged(Object sender, SettingEventArgs e)
		{
			if(e.Setting.Name == "BackColor")
			{
				this.dataPanel.BackColor = (Color)e.Setting.Value;
				this.GraphicPanel.NorthPanelcolor = (Color)e.Setting.Value;
				this.GraphicPanel.SouthPanelcolor = (Color)e.Setting.Value;
				this.GraphicPanel.WestPanelcolor = (Color)e.Setting.Value;
				this.GraphicPanel.EastPanelcolor = (Color)e.Setting.Value;
				this.GraphicPanel.MainPanelcolor = (Color)e.Setting.Value;
				this.BackColor = (Color)e.Setting.Value;
				this.Refresh();
			}
			else if (e.Setting.Name == "AxisColor")
			{
				Color axisColor = (Color)e.Setting.Value;
				// Chooses the text colour from the sum of R, G and B. Yellow (255, 255, 0) sums to
				// 510 and gets black text, while blue (0, 0, 255) sums to 255 and gets white.
				Color cursorTextColor = (axisColor.R + axisColor.G + axisColor.B) > 381 ? Color.Black : Color.White;
				
				this.curveHAxisGui.ItemColor = axisColor;
				this.curveHAxisGui.TextColor = axisColor;

				this.curveVAxis.ItemColor = axisColor;
				this.curveVAxis.TextColor = axisColor;

				this.graphicGrid.BorderColor = axisColor;

				this.amplitudeTriangleCursor.ItemColor = axisColor;
				this.amplitudeTriangleCursor.TextColor = cursorTextColor;
				this.frequencyCursor.ItemColor = axisColor;
				this.frequencyCursor.TextColor = cursorTextColor;
				this.centerFreqLabel.TextColor = axisColor;

				this.Refresh();
			}
			else if (e.Setting.Name == "GridColor")
			{
				this.graphicGrid.ItemColor = (Color)e.Setting.Value;
				this.Refresh();
			}
			else if (e.Setting.Name == "Cursor1Color")
			{
				this.dataPanel.Cursor1Color = (Color)e.Setting.Value;
				this.horizontalCursor1.ItemColor = (Color)e.Setting.Value;
				this.verticalCursor1.ItemColor = (Color)e.Setting.Value;
				this.Refresh();
			}
			else if (e.Setting.Name == "Cursor2Color")
			{
				this.dataPanel.Cursor2Color = (Color)e.Setting.Value;
				this.horizontalCursor2.ItemColor = (Color)e.Setting.Value;
				this.verticalCursor2.ItemColor = (Color)e.Setting.Value;
				this.Refresh();
			}
			else if (e.Setting.Name == "LastAcquisitionColor")
			{
				this.lastAcquisitionCurve.ItemColor = (Color)e.Setting.Value;
				this.Refresh();
			}
			else if (e.Setting.Name == "Memory1Color")
			{
				this.memory1Curve.ItemColor = (Color)e.Setting.Value;
				this.Refresh();
			}
			else if (e.Setting.Name == "Memory2Color")
			{
				this.memory2Curve.ItemColor = (Color)e.Setting.Value;
				this.Refresh();
			}
		}

		protected virtual void OnSettingsChanged(Object sender, SettingEventArgs e)
		{
			SpectrumAnalyzerSettings settings = Instrument.Current.GetSetting<SpectrumAnalyzerSettings>();
			SpectrumAnalyzerColorSettings colorSettings = Instrument.Current.GetSetting<SpectrumAnalyzerColorSettings>();

			SpectrumAnalyzerSettings.dBByDivision dbByDiv = settings.LogScale;
			SpectrumAnalyzerSettings.ScaleTypes scaleType = settings.ScaleType;

			Color cursor1Color = colorSettings.Cursor1Color;
			Color cursor2Color = colorSettings.Cursor2Color;
			// The pair that does not respond to the mouse is drawn at half brightness. For
			// example, (200, 100, 50) becomes (100, 50, 25), with full alpha.
			Color dimCursor1Color = Color.FromArgb(cursor1Color.R / 2, cursor1Color.G / 2, cursor1Color.B / 2);
			Color dimCursor2Color = Color.FromArgb(cursor2Color.R / 2, cursor2Color.G / 2, cursor2Color.B / 2);

			// Starts as OK, so when ShowValidationMsg is off, invalid values are corrected
			// silently as if the user had accepted.
			DialogResult dr = DialogResult.OK;

			switch (e.Setting.Name)
			{
				// Points the readout panel at whichever trace is selected as the bottom data. A
				// value outside the three cases passes null.
				case "CurrentBottomData":
					LVGraphicCurve dataCurve = null;
					switch(settings.CurrentBottomData)
					{
						case SpectrumAnalyzerSettings.CurrentData.LastAcquisition:
							dataCurve = lastAcquisitionCurve;
							break;
						case SpectrumAnalyzerSettings.CurrentData.Memory1:
							dataCurve = memory1Curve;
							break;
						case SpectrumAnalyzerSettings.CurrentData.Memory2:
							dataCurve = memory2Curve;
							break;
					}
					dataPanel.UpdateCurve(dataCurve);
					break;
				case "Cursor":	
					// The visibility rule matches BuildGrid. Colours and the readout's cursor pair
					// are reassigned only here, when the Cursor setting changes.
					bool cursorHDrawable = ((settings.Cursor != SpectrumAnalyzerSettings.Cursors.Off) && (settings.Cursor != SpectrumAnalyzerSettings.Cursors.Vertical));
					bool cursorVDrawable = ((settings.Cursor != SpectrumAnalyzerSettings.Cursors.Off) && (settings.Cursor != SpectrumAnalyzerSettings.Cursors.Horizontal));

					this.horizontalCursor1.DoDraw = cursorHDrawable;
					this.horizontalCursor2.DoDraw = cursorHDrawable;
					this.verticalCursor1.DoDraw = cursorVDrawable;
					this.verticalCursor2.DoDraw = cursorVDrawable;

					if (settings.Cursor == SpectrumAnalyzerSettings.Cursors.Off)
						dataPanel.UpdateCursors(null, null);
					else if ((settings.Cursor == SpectrumAnalyzerSettings.Cursors.Horizontal) ||
						(settings.Cursor == SpectrumAnalyzerSettings.Cursors.BothH))
					{
						this.horizontalCursor1.ItemColor = cursor1Color;
						this.horizontalCursor2.ItemColor = cursor2Color;
						this.verticalCursor1.ItemColor = dimCursor1Color;
						this.verticalCursor2.ItemColor = dimCursor2Color;

						dataPanel.UpdateCursors(horizontalCursor1, horizontalCursor2);
					}
					else if ((settings.Cursor == SpectrumAnalyzerSettings.Cursors.Vertical) ||
							(settings.Cursor == SpectrumAnalyzerSettings.Cursors.BothV))
					{
						this.horizontalCursor1.ItemColor = dimCursor1Color;
						this.horizontalCursor2.ItemColor = dimCursor2Color;
						this.verticalCursor1.ItemColor = cursor1Color;
						this.verticalCursor2.ItemColor = cursor2Color;

						dataPanel.UpdateCursors(verticalCursor1, verticalCursor2);
					}
					this.Refresh();
					break;
				case "FreqSpan":
					// Order matters: rebuild the axis, re-place cursors from their fractions,
					// recompute readouts, then pull the reference cursor back into range.
					UpdateHAxis();
					ReadjustCursorsPosition();
					dataPanel.UpdateCursorsData();
					AdjustRefFreqCursor();
					this.Refresh();
					break;
				case "CentralFreq":
					UpdateHAxis();
					ReadjustCursorsPosition();
					dataPanel.UpdateCursorsData();
					AdjustRefFreqCursor();					
					this.Refresh();
					break;				
				case "MaxLinInput":
					UpdateVAxis();
					ReadjustCursorsPosition();
					dataPanel.UpdateCursorsData();
					AdjustRefFreqCursor();					
					this.Refresh();
					break;
				case "MaxLogInput":
					// The bottom of the log axis would fall below -120. OK picks the largest scale
					// that fits. If none fits, it raises the maximum until the bottom sits exactly
					// on -120. Cancel restores the previous maximum.
					if (!IsLogScaleValid())
					{
						if (settings.ShowValidationMsg)
						{
							dr = new ValidationForm(ValidationForm.MsgType.MaximumInput) { HasCancelButton = true }.ShowDialog();
						}
						if (dr == DialogResult.OK)
						{
							// The baseline is updated at once so the accepted scale becomes the
							// value a later cancel returns to.
							settings.LogScale = CalculOptimalScale();
							this.oldDbByDiv = settings.LogScale;
							if (!IsLogScaleValid())
							{
								settings.MaxLogInput = -120 + ((int)settings.LogScale * NB_HORIZONTAL_DIV);
							}
						}
						else
						{
							settings.MaxLogInput = oldMaxInputLog;
						}
					}
					// Whatever value survives validation becomes the new baseline for a later
					// cancel.
					this.oldMaxInputLog = settings.MaxLogInput;
					UpdateVAxis();
					ReadjustCursorsPosition();
					dataPanel.UpdateCursorsData();
					AdjustRefFreqCursor();
					this.Refresh();
					break;
				case "LogScale":
					// The scale is validated only in logarithmic mode, because the linear axis
					// does not use LogScale.
					if(scaleType == SpectrumAnalyzerSettings.ScaleTypes.Logarithmic)
					{
						if (!IsLogScaleValid())
						{
							if (settings.ShowValidationMsg)
							{
								dr = new ValidationForm(ValidationForm.MsgType.Scale) { HasCancelButton = true }.ShowDialog();
							}
							if (dr == DialogResult.OK)
							{
								// Raises the maximum so the bottom lands exactly on -120. For
								// example, with a scale of 20 and a maximum of -10, the bottom
								// would be -130, so the maximum becomes -120 + 20 × 6 = 0.
								settings.MaxLogInput = -120 + ((int)settings.LogScale * NB_HORIZONTAL_DIV);
								this.oldMaxInputLog = settings.MaxLogInput;
							}
							else
							{
								// Cancel puts back the last accepted scale and leaves the maximum
								// unchanged.
								settings.LogScale = this.oldDbByDiv;
							}
						}
					}
					this.oldDbByDiv = settings.LogScale;
					UpdateVAxis();
					ReadjustCursorsPosition();
					dataPanel.UpdateCursorsData();
					this.Refresh();				
					break;
				case "ScaleType":
					// Log labels show one decimal in dB. Linear labels show three decimals,
					// because UpdateVAxis divides the linear maximum by 1000.
					if((SpectrumAnalyzerSettings.ScaleTypes)e.Setting.Value == SpectrumAnalyzerSettings.ScaleTypes.Logarithmic)
					{
						curveVAxis.ScaleFormat = "0.0";
					}
					else
					{
						curveVAxis.ScaleFormat = "0.000";
					}
					UpdateVAxis();
					ReadjustCursorsPosition();
					dataPanel.UpdateCursorsData();
					this.Refresh();
					break;
				case "LastAcquisition":
					if ((OnOff)e.Setting.Value == OnOff.On)
					{
						lastAcquisitionCurve.DoDraw = true;
					}
					else
					{
						lastAcquisitionCurve.DoDraw = false;
					}
					this.Refresh();
					break;
				case "Memory":
					// Both memory traces are shown when the setting is Both.
					bool memory1Drawable = ((settings.Memory == SpectrumAnalyzerSettings.Memories.Memory1) || (settings.Memory == SpectrumAnalyzerSettings.Memories.Both));
					bool memory2Drawable = ((settings.Memory == SpectrumAnalyzerSettings.Memories.Memory2) || (settings.Memory == SpectrumAnalyzerSettings.Memories.Both));
					
					this.memory1Curve.DoDraw = memory1Drawable;
					this.memory2Curve.DoDraw = memory2Drawable;
					this.Refresh();
					break;
			}
		}

		#region protected Functions
		protected void AdjustRefFreqCursor()
		{
			SpectrumAnalyzerSettings settings = Instrument.Current.GetSetting<SpectrumAnalyzerSettings>();
			// This is the same range as UpdateHAxis, since span × 5 is span × 10 / 2. With a
			// centre of 5000 and a span of 100, the range is 4500..5500.
			long minFreq = settings.CentralFreq - ((int)settings.FreqSpan *5);
			long maxFreq = settings.CentralFreq + ((int)settings.FreqSpan * 5);

			// A reference cursor left outside the new range is moved to its middle using integer
			// arithmetic. In the example, 6000 becomes 5000.
			if (frequencyCursor.MoveabledPos < minFreq || frequencyCursor.MoveabledPos > maxFreq)
			{
				frequencyCursor.MoveabledPos = (((maxFreq - minFreq) / 2) + minFreq);
			}
			      
			// The triangle is re-pinned to the current top of the amplitude axis, which may have
			// changed, and the frequency is republished even when it did not move.
			frequencyCursor.LockedPos = frequencyCursor.LockedAxis.Max;
			settings["Frequency"].Value = (long)frequencyCursor.MoveabledPos;
		}

		protected bool IsLogScaleValid()
		{
			SpectrumAnalyzerSettings settings = Instrument.Current.GetSetting<SpectrumAnalyzerSettings>();
			// The scale is valid when the axis bottom, max - scale × 6, stays at or above -120. A
			// maximum of 0 at 20 per division gives -120 and is valid, while -10 gives -130 and is
			// not.
			if (settings.MaxLogInput - ((int)settings.LogScale * NB_HORIZONTAL_DIV) < -120.0f)
			{
				return false;
			}
			return true;
		}

		protected SpectrumAnalyzerSettings.dBByDivision CalculOptimalScale()
		{
			SpectrumAnalyzerSettings settings = Instrument.Current.GetSetting<SpectrumAnalyzerSettings>();
			Array sdBDivValues = Enum.GetValues(typeof(SpectrumAnalyzerSettings.dBByDivision));
			SpectrumAnalyzerSettings.dBByDivision returnValue = SpectrumAnalyzerSettings.dBByDivision._1_dB;
			
			// Checks every enum value in ascending order and keeps the last one that fits, which
			// is the coarsest one that fits. If none fits, it returns _1_dB. For example, with a
			// maximum of -60, a step of 10 gives -120 and fits, while 20 gives -180 and does not.
			foreach (int i in sdBDivValues)
			{
				if (settings.MaxLogInput - (NB_HORIZONTAL_DIV* i) >= -120.0f)
				{
					returnValue = (SpectrumAnalyzerSettings.dBByDivision)i;
				}
			}
			return returnValue;
		}

		protected void UpdateHAxis()
		{
			SpectrumAnalyzerSettings settings = Instrument.Current.GetSetting<SpectrumAnalyzerSettings>();
			// Builds a range of ten divisions of FreqSpan centred on CentralFreq. With 5000 and
			// 100, this is 4500..5500.
			long min = settings.CentralFreq - (((int)settings.FreqSpan * NB_VERTICAL_DIV) / 2);
			long max = settings.CentralFreq + (((int)settings.FreqSpan * NB_VERTICAL_DIV) / 2);
			int div = 1;
			
			// The display unit depends only on the central frequency: below 1000 it is Hz, and
			// 1000 up to 999999 is kHz, and so on. In the example, 5000 gives kHz and the
			// displayed axis reads 4.5..5.5 with a spacing of 0.1.
			if (settings.CentralFreq < 1000)
			{
				this.curveHAxisGui.Units = Strings.Hz;
				div = 1;
			}
			else if (settings.CentralFreq < 1000000)
			{
				this.curveHAxisGui.Units = Strings.kHz;
				div = 1000;
			}
			else if (settings.CentralFreq < 1000000000)
			{
				this.curveHAxisGui.Units = Strings.MHz;
				div = 1000000;
			}
			else
			{
				this.curveHAxisGui.Units = Strings.GHz;
				div = 1000000000;
			}

			this.curveHAxis.Min = min;
			this.curveHAxis.Max = max;
			curveHAxis.Spacing = (int)settings.FreqSpan;

			// The division is done in floating point so sub-unit values survive in the displayed
			// axis.
			curveHAxisGui.Min = (float)min / div;
			curveHAxisGui.Max = (float)max / div;
			curveHAxisGui.Spacing = (float)(int)settings.FreqSpan / div;
		}

		private void UpdateVAxis()
		{
			SpectrumAnalyzerSettings settings = Instrument.Current.GetSetting<SpectrumAnalyzerSettings>();
			SpectrumAnalyzerColorSettings colorSettings = Instrument.Current.GetSetting<SpectrumAnalyzerColorSettings>();
			float axisMax;
			int div;

			div = (int)settings.LogScale;
			// In log mode the maximum is MaxLogInput and the axis spans six divisions of LogScale
			// below it. For example, 0 at 10 per division gives -60..0.
			if (settings.ScaleType == SpectrumAnalyzerSettings.ScaleTypes.Logarithmic)
			{
				axisMax = settings.MaxLogInput;

				this.curveVAxis.Max = axisMax;
				this.curveVAxis.Min = this.curveVAxis.Max - (NB_HORIZONTAL_DIV * div);
				this.curveVAxis.Spacing = div;
			}
			else
			{
				// In linear mode MaxLinInput is divided by 1000, and the axis runs from 0 up to
				// that value in six equal steps. For example, 500 gives 0..0.5 with a spacing of
				// about 0.083.
				axisMax = (int)settings.MaxLinInput / 1000.0f;

				this.curveVAxis.Max = axisMax;
				this.curveVAxis.Min = 0;
				this.curveVAxis.Spacing = (this.curveVAxis.Max - this.curveVAxis.Min) / NB_HORIZONTAL_DIV;
			}
		}

		/// <summary>
		/// Repaints when the readout panel reports a cursor change.
		/// </summary>
		private void OnCursorChanged(object sender, EventArgs e)
		{
			this.Refresh();
		}

		protected void UpdateCursorsRelativePosition()
		{
			// Saves each cursor's position as a fraction of its current axis. On -120..0, a cursor
			// at -90 is stored as 0.25. ReadjustCursorsPosition is the inverse.
			this.horCursor1RelativePos = (this.horizontalCursor1.Position - this.horizontalCursor1.Axis.Min) / (this.horizontalCursor1.Axis.Max - this.horizontalCursor1.Axis.Min);
			this.horCursor2RelativePos = (this.horizontalCursor2.Position - this.horizontalCursor2.Axis.Min) / (this.horizontalCursor2.Axis.Max - this.horizontalCursor2.Axis.Min);
			this.verCursor1RelativePos = (this.verticalCursor1.Position - this.verticalCursor1.Axis.Min) / (this.verticalCursor1.Axis.Max - this.verticalCursor1.Axis.Min);
			this.verCursor2RelativePos = (this.verticalCursor2.Position - this.verticalCursor2.Axis.Min) / (this.verticalCursor2.Axis.Max - this.verticalCursor2.Axis.Min);			
			this.ampCursorRelativePos =(this.amplitudeTriangleCursor.MoveabledPos - this.amplitudeTriangleCursor.MoveabledAxis.Min) / (this.amplitudeTriangleCursor.MoveabledAxis.Max - this.amplitudeTriangleCursor.MoveabledAxis.Min);
		}

		protected void ReadjustCursorsPosition()
		{
			SpectrumAnalyzerSettings settings = Instrument.Current.GetSetting<SpectrumAnalyzerSettings>();

			// Re-applies the stored fractions to the new axis limits. The 0.25 saved on -120..0
			// becomes -45 on -60..0.
			horizontalCursor1.Position = (horCursor1RelativePos * (horizontalCursor1.Axis.Max - horizontalCursor1.Axis.Min)) + horizontalCursor1.Axis.Min;
			horizontalCursor2.Position = (horCursor2RelativePos * (horizontalCursor2.Axis.Max - horizontalCursor2.Axis.Min)) + horizontalCursor2.Axis.Min;
			verticalCursor1.Position = (verCursor1RelativePos * (verticalCursor1.Axis.Max - verticalCursor1.Axis.Min)) + verticalCursor1.Axis.Min;
			verticalCursor2.Position = (verCursor2RelativePos * (verticalCursor2.Axis.Max - verticalCursor2.Axis.Min)) + verticalCursor2.Axis.Min;
			settings.AmplCursorPos = (ampCursorRelativePos * (amplitudeCursor.Axis.Max - amplitudeCursor.Axis.Min)) + amplitudeCursor.Axis.Min;
			amplitudeTriangleCursor.MoveabledPos = settings.AmplCursorPos;
			amplitudeCursor.Position = settings.AmplCursorPos;
			// After a frequency-axis change, the amplitude triangle is re-pinned to the new low
			// end of that axis.
			amplitudeTriangleCursor.LockedPos = amplitudeTriangleCursor.LockedAxis.Min;
		}

		protected KeyValuePair<float, float>[] ConvertLogSpectrumToLinear(KeyValuePair<float, float>[] logSpectrum)
		{
			KeyValuePair<float, float>[] linearSpectrum = new KeyValuePair<float, float>[logSpectrum.Length];
			
			for (int i = 0; i < logSpectrum.Length; i++)
			{
				float db = logSpectrum[i].Value;
				// Turns dB into amplitude as 10^(dB/20). For example, -20 dB becomes 0.1 and -40
				// dB becomes 0.01.
				float linValue = (float)Math.Pow(10, (db / 20));
				linearSpectrum[i] = new KeyValuePair<float, float>(logSpectrum[i].Key, linValue);
			}
			return linearSpectrum;
		}

		protected KeyValuePair<float, float>[] ConvertLinearSpectrumToLog(KeyValuePair<float, float>[] linearSpectrum)
		{
			KeyValuePair<float, float>[] logSpectrum = new KeyValuePair<float, float>[linearSpectrum.Length];
			
			for (int i = 0; i < linearSpectrum.Length; i++)
			{
				float linValue = linearSpectrum[i].Value;
				// apply formula
				float db = 20 * (float)Math.Log10(linValue);
				// Stops very small or zero amplitudes from producing huge negative or infinite dB
				// values.
				if (db < MIN_ALLOWED_VALUE)
				{
					db = MIN_ALLOWED_VALUE;
				}
				logSpectrum[i] = new KeyValuePair<float, float>(linearSpectrum[i].Key, db);
			}
			return logSpectrum;
		}
		#endregion

		#region Windows Form Designer generated code

		/// <summary>
		/// graphicPanel is anchored on all four sides and dataPanel only to the bottom and sides.
		/// On resize the plot stretches while the readout keeps its height, and OnLayout keeps the
		/// gap between them.
		/// </summary>
		private void InitializeComponent()
		{
			this.graphicPanel = new LVGraphicPanel();
			this.dataPanel = new SpectrumAnalyzerDataPanel();
			this.SuspendLayout();
			// 
			// graphicPanel
			// 
			this.graphicPanel.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) 
			| AnchorStyles.Left) 
			| AnchorStyles.Right)));
			this.graphicPanel.BackColor = Color.Black;
			this.graphicPanel.EastPanelcolor = Color.Black;
			this.graphicPanel.EastPanelWidth = 40;
			this.graphicPanel.Location = new Point(16, 16);
			this.graphicPanel.MainPanelcolor = Color.Black;
			this.graphicPanel.Name = "graphicPanel";
			this.graphicPanel.NorthPanelcolor = Color.Black;
			this.graphicPanel.NorthPanelWidth = 24;
			this.graphicPanel.ScalePanel = 1;
			this.graphicPanel.ScrollablePanel = false;
			this.graphicPanel.SelectableCurve = false;
			this.graphicPanel.Size = new Size(550, 350);
			this.graphicPanel.SouthPanelcolor = Color.Black;
			this.graphicPanel.SouthPanelWidth = 35;
			this.graphicPanel.TabIndex = 0;
			this.graphicPanel.WestPanelcolor = Color.Black;
			this.graphicPanel.WestPanelWidth = 40;
			// 
			// dataPanel
			// 
			this.dataPanel.Anchor = ((AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Left) 
			| AnchorStyles.Right)));
			this.dataPanel.BackColor = Color.Black;
			this.dataPanel.ForeColor = Color.Transparent;
			this.dataPanel.LeftC1ArrowPoint = SpectrumAnalyzerPanel.ArrowPoint.Left;
			this.dataPanel.LeftC2ArrowPoint = SpectrumAnalyzerPanel.ArrowPoint.Left;
			this.dataPanel.Location = new Point(3, 371);
			this.dataPanel.Name = "dataPanel";
			this.dataPanel.PeakLabelsVisible = true;
			this.dataPanel.RightC1ArrowPoint = SpectrumAnalyzerPanel.ArrowPoint.Right;
			this.dataPanel.RightC2ArrowPoint = SpectrumAnalyzerPanel.ArrowPoint.Right;
			this.dataPanel.Size = new Size(557, 121);
			this.dataPanel.TabIndex = 1;
			// 
			// SpectrumAnalyzerGraphicPanel
			// 
			this.AllowEndUserDocking = false;
			this.BackColor = Color.Black;
			this.AutoScaleMode = AutoScaleMode.Inherit;
			this.ClientSize = new Size(562, 513);
			this.CloseButton = false;
			this.CloseButtonVisible = false;
			this.ControlBox = false;
			this.Controls.Add(this.dataPanel);
			this.Controls.Add(this.graphicPanel);
			this.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.ForeColor = Color.White;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.PerformAutoScale();
			this.PerformLayout();
			this.Name = "SpectrumAnalyzerGraphicPanel";
			this.ShowInTaskbar = false;
			this.TabText = "SpectrumAnalyzerGraphicPanel";
			this.Text = "SpectrumAnalyzerGraphicPanel";
			this.ResumeLayout(false);
		}

		#endregion

	}
}
