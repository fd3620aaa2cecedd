/*
 * Draws a dockable preview of one period of the function generator's output from the current
 * instrument settings. The constructor builds a one-period horizontal axis, a normalised vertical
 * axis for the curve and a volt-scaled vertical axis for the labels and grid. updateData and
 * Refresh rebuild the curve from those settings. updateData recomputes the volt axis and the curve
 * points on every call, so Refresh keeps the preview in step with the settings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using RaltaLia.Instrument;
using RaltaLia.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using Strings = RaltaLia.DalriVik.FunctionGenerator.Resources.Translation.Strings;

namespace RaltaLia.DalriVik.FunctionGenerator
{
	public class WaveFormDisplayPanel : global::WeifenLuo.WinFormsUI.Docking.DockContent2
	{
		protected LVGraphicAnchorGrid mGraphicGrid;
		/// <summary>
		/// Normalised axis that the curve is plotted against, fixed at ±1.1 so a normalised
		/// waveform never touches the edge.
		/// </summary>
		protected LVGraphicLinAxis mOrdonne;
		/// <summary>
		/// Volt-scaled axis, with its range and spacing set in updateData, that the grid is
		/// anchored on.
		/// </summary>
		protected LVGraphicAnchorAxis mOrdonneMaxMin;
		/// <summary>
		/// Time axis spanning one period from 0 to 1, with quarter-period ticks from Spacing 0.25.
		/// </summary>
		protected LVGraphicAnchorAxis mAbscis;
		private LVGraphicCurve myGraph;
		private IContainer components;
		private LVGraphicPanel GraphicPanel;
		public WaveFormDisplayPanel()
		{
			InitializeComponent();
			mOrdonne = new LVGraphicLinAxis();
			mOrdonneMaxMin = new LVGraphicAnchorAxis();
			mAbscis = new LVGraphicAnchorAxis();
			myGraph = new LVGraphicCurve();
			mAbscis.Orientation = RaltaLia.Windows.Forms.Orientation.HORIZONTAL;
			mAbscis.Max = 1f;
			mAbscis.Min = 0f;
			mAbscis.Anchor = 0f;
			mAbscis.ItemColor = Color.FromArgb(113, 136, 89);
			mAbscis.Spacing = 0.25f;
			mAbscis.ShowNumbers = false;
			using (Graphics graphics = this.CreateGraphics())
				mAbscis.TitleFontSize = 864f / graphics.DpiX;
			mAbscis.ShowLastNumber = false;
			mAbscis.ShowFirstNumber = false;
			mOrdonneMaxMin.Orientation = RaltaLia.Windows.Forms.Orientation.VERTICAL;
			mOrdonneMaxMin.ScaleFormat = "0.#";
			mOrdonneMaxMin.ScaleFontSize = 8f;
			mOrdonneMaxMin.Anchor = 0f;
			mOrdonneMaxMin.ItemColor = Color.FromArgb(113, 136, 89);
			mOrdonne.Orientation = RaltaLia.Windows.Forms.Orientation.VERTICAL;
			mOrdonne.Max = 1.1f;
			mOrdonne.Min = -1.1f;
			mOrdonne.Spacing = 1.1f;
			mOrdonne.ScaleFontSize = 8f;
			mOrdonne.ItemColor = Color.FromArgb(142, 164, 119);
			mOrdonne.TextColor = Color.FromArgb(142, 164, 119);
			mOrdonne.ShowLastNumber = false;
			mOrdonne.ShowFirstNumber = false;
			myGraph.HorizontalAxis = mAbscis;
			myGraph.VerticalAxis = mOrdonne;
			myGraph.LineWidth = 1f;
			myGraph.ItemColor = Color.FromArgb(0, 0, 0);
			mGraphicGrid = new LVGraphicAnchorGrid(mAbscis, mOrdonneMaxMin);
			mGraphicGrid.ItemColor = Color.FromArgb(113, 136, 89);
			mGraphicGrid.BorderColor = Color.FromArgb(113, 136, 89);
			// The grid takes its lines from the time axis and the volt axis, so grid rows follow
			// the volt spacing rather than the normalised scale.
			GraphicPanel.AddDrawableToPanel(mGraphicGrid, RaltaLia.Windows.Forms.Orientation.PLAN);
			GraphicPanel.AddDrawableToPanel(mAbscis, RaltaLia.Windows.Forms.Orientation.HORIZONTAL);
			GraphicPanel.AddDrawableToPanel(mOrdonne, RaltaLia.Windows.Forms.Orientation.VERTICAL);
			GraphicPanel.AddDrawableToPanel(mOrdonneMaxMin, RaltaLia.Windows.Forms.Orientation.VERTICAL);
			// Fills the curve and sets the volt axis range before the curve is added to the panel.
			updateData();
			GraphicPanel.AddDrawableToPanel(myGraph, RaltaLia.Windows.Forms.Orientation.PLAN);
			//Couleurs
			GraphicPanel.WestPanelcolor = Color.FromArgb(142, 164, 119);
			// These colours and widths replace the values set in InitializeComponent, so change
			// them here.
			GraphicPanel.EastPanelcolor = Color.FromArgb(142, 164, 119);
			GraphicPanel.NorthPanelcolor = Color.FromArgb(142, 164, 119);
			GraphicPanel.SouthPanelcolor = Color.FromArgb(142, 164, 119);
			GraphicPanel.MainPanelcolor = Color.FromArgb(142, 164, 119);
			GraphicPanel.BackColor = Color.FromArgb(142, 164, 119);
			GraphicPanel.ForeColor = Color.FromArgb(142, 164, 119);
			GraphicPanel.WestPanelWidth = 1;
			GraphicPanel.EastPanelWidth = 35;
			GraphicPanel.NorthPanelWidth = 1;
			GraphicPanel.SouthPanelWidth = 15;
		}
		
		public override void Refresh()
		{
			// Rebuilds the points from the current settings before repainting, so each refresh
			// shows the latest output settings.
			updateData();
			base.Refresh();
		}
		
		public void updateData()
		{
			List<PointF> Points = new List<PointF>();
			FunctionGeneratorSettings FuncGenSettings = Instrument.Instrument.Current.GetSetting<FunctionGeneratorSettings>();
			mAbscis.Text = getStringFrequency();
			float amplitude;
			float value_in_V = FuncGenSettings.OutputLevel;
			// Symmetry arrives as a percentage, so 50 becomes 0.5.
			float symmetry = FuncGenSettings.Symmetry / 100f;
			float DCOffset = FuncGenSettings.DCOffset;
			float valueMin = -value_in_V + DCOffset;
			float valueMax = value_in_V + DCOffset;
			float abs = Math.Max(Math.Abs(valueMin), Math.Abs(valueMax));
			// Levels are normalised by the larger of |min| and |max|, so the curve always fits ±1
			// on mOrdonne. Example: level 2, offset 1 gives min -1, max 3, abs 3, so vmin -1/3,
			// vmax 1 and offset 1/3. Level 0 with offset 0 draws a flat line on a ±1 V scale.
			if (abs == 0)
				abs = 1f;
			float vmin = (valueMin + abs) / (abs) - 1f;
			float vmax = (valueMax + abs) / (abs) - 1f;
			float offset = (DCOffset + abs) / (abs) - 1f;
			// The 10% margin matches mOrdonne's ±1.1 for a normalised ±1, so volt labels line up
			// with the curve. With level 2 and offset 1, abs is 3 and the axis spans ±3.3.
			mOrdonneMaxMin.Max = abs + 0.1f * abs;
			mOrdonneMaxMin.Min = -(abs + 0.1f * abs);
			// For the same example, 2 + 1 is below 5, so the spacing is abs (3). Larger outputs
			// get fixed 5 V steps.
			if ((value_in_V + Math.Abs(DCOffset)) >= 5)
			{
				mOrdonneMaxMin.Spacing = 5f;
			}
			else
			{
				mOrdonneMaxMin.Spacing = abs;
			}
			
			switch(FuncGenSettings.Function)
			{
				case FunctionGeneratorSettings.FunctionType.Sine:
					// The phase is warped so the sine's quarter points land at symmetry/2, 0.5 and
					// 1 - symmetry/2. With symmetry 0.5, the first segment gives amplitude =
					// angle, so the wave is undistorted.
					for (float angle = 0; angle <= 1; angle += 0.01f)
					{
						amplitude = 0f;
						if (angle >= 0 && angle < symmetry / 2f)
						{
							amplitude = angle / (symmetry / 2f) * 0.25f;
						}
						else if (angle >= symmetry / 2f && angle < 0.5f)
						{
							amplitude = (angle - symmetry / 2f) / (0.5f - symmetry / 2f) * 0.25f + 0.25f;
						}
						else if (angle >= 0.5f && angle < 1f - symmetry / 2f)
						{
							amplitude = (angle - 0.5f) / (0.5f - symmetry / 2f) * 0.25f + 0.5f;
						}
						else
						{
							amplitude = (angle - (1f - symmetry / 2f)) / (symmetry / 2f) * 0.25f + 0.75f;
						}
						// The half span (vmax - vmin)/2 equals level/abs. In the example it is 2/3
						// around offset 1/3, so y runs from -1/3 to 1.
						float y = ((vmax - vmin) / 2f) * (float)Math.Sin(2f * amplitude * Math.PI) + offset;
						Points.Add(new PointF(angle, y));
					}
					break;
				case FunctionGeneratorSettings.FunctionType.Triangle:
					Points.Add(new PointF(0, offset));
					// The peak and trough sit at the same symmetry-dependent points as the sine's,
					// with zero crossings at offset at 0, 0.5 and 1.
					Points.Add(new PointF(symmetry / 2f, vmax));
					Points.Add(new PointF(0.5f, offset));
					Points.Add(new PointF(1f - symmetry / 2f, vmin));
					Points.Add(new PointF(1f, offset));
					break;
				case FunctionGeneratorSettings.FunctionType.Square:
					Points.Add(new PointF(0, offset));
					// Repeated x values make vertical edges. Symmetry works as a duty cycle, so
					// 0.3 keeps the output high for the first 30% of the period.
					Points.Add(new PointF(0, vmax));
					Points.Add(new PointF(symmetry, vmax));
					Points.Add(new PointF(symmetry, vmin));
					Points.Add(new PointF(1, vmin));
					Points.Add(new PointF(1, offset));
					break;
				case FunctionGeneratorSettings.FunctionType.DC:
					Points.Add(new PointF(0, offset));
					Points.Add(new PointF(1, offset));
					break;
				case FunctionGeneratorSettings.FunctionType.WhiteNoise:
					// A new generator is created on each call, so every refresh draws a different
					// noise trace. About 1000 uniform samples fall between vmin and vmax.
					Random random = new Random();
					for (float angle = 0; angle <= 1; angle += 0.001f)
					{
						Points.Add(new PointF(angle, (float)random.NextDouble() * (vmax - vmin) + vmin));
					}
					break;
				default:
					break;
			}
			
			// The old points are cleared first, because AddData appends to the curve.
			myGraph.ClearData();
			for (int i = 0; i < Points.Count; i++)
			{
				myGraph.AddData(Points[i].X, Points[i].Y);
			}
		}

		public string getStringFrequency()
		{
			string str = Strings.Frequency + " : ";
			float freq = Instrument.Instrument.Current.GetSetting<FunctionGeneratorSettings>().Frequency;
			// The frequency is scaled to Hz, kHz or MHz. For example, 2500 gives "2.5 kHz".
			// Because of the "#" format, values below 1 print without a leading zero, so 0.5 gives
			// ".5".
			if (freq < 1000)
			{
				str += freq.ToString("###.#") + " Hz";
			}
			else if (freq < 1000000)
			{
				freq /= 1000f;
				str += freq.ToString("###.##") + " kHz";
			}
			else
			{
				freq /= 1000000f;
				str += freq.ToString("###.##") + " MHz";
			}
			return str;
		}
		
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The panel widths and colours set here are overwritten at the end of the constructor.
		/// </summary>
		private void InitializeComponent()
		{
			this.GraphicPanel = new RaltaLia.Windows.Forms.LVGraphicPanel();
			this.SuspendLayout();
			//
			// GraphicPanel
			//
			this.GraphicPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.GraphicPanel.EastPanelcolor = System.Drawing.SystemColors.Control;
			this.GraphicPanel.EastPanelWidth = 40;
			this.GraphicPanel.Location = new System.Drawing.Point(0, 0);
			this.GraphicPanel.MainPanelcolor = System.Drawing.Color.White;
			this.GraphicPanel.Name = "GraphicPanel";
			this.GraphicPanel.NorthPanelcolor = System.Drawing.SystemColors.Control;
			this.GraphicPanel.NorthPanelWidth = 24;
			this.GraphicPanel.ScalePanel = 1;
			this.GraphicPanel.ScrollablePanel = false;
			this.GraphicPanel.SelectableCurve = false;
			this.GraphicPanel.Size = new System.Drawing.Size(292, 266);
			this.GraphicPanel.SouthPanelcolor = System.Drawing.SystemColors.Control;
			this.GraphicPanel.SouthPanelWidth = 24;
			this.GraphicPanel.TabIndex = 0;
			this.GraphicPanel.WestPanelcolor = System.Drawing.SystemColors.Control;
			this.GraphicPanel.WestPanelWidth = 40;
			//
			// WaveFormDisplayPanel
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6.0f, 13.0f);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(292, 266);
			this.Controls.Add(this.GraphicPanel);
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Name = "WaveFormDisplayPanel";
			this.Text = "WaveFormDisplayPanel";
			this.ResumeLayout(false);
        }
	}
}
