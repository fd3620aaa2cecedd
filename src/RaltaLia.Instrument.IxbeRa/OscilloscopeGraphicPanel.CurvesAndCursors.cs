/*
 * Keeps the oscilloscope panel's drawn curves, axes, markers and cursor readouts in line with the
 * current OscilloscopeSettings and OscilloscopeColorSettings, which every method reads afresh from
 * Instrument.Current. UpdateChannelCurves and UpdateMathCurves rebuild the data axes that map
 * samples onto the fixed graphic axes. The cursor readouts then use those axes, so they should run
 * after the axes are rebuilt. Each readout turns a cursor position into a pixel through a graphic
 * axis, then back into data through the axis of the chosen curve. SynchronizeCursorsWithSettings
 * moves every position marker to its stored value and resets the cursors, then refreshes the
 * curves and the readouts in that order.
 */
using RaltaLia;
using RaltaLia.App;
using RaltaLia.Instrument;
using RaltaLia.Settings;
using RaltaLia.Instrument.IxbeRa;
using RaltaLia.Windows.Forms;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace RaltaLia.Instrument.IxbeRa
{
    public partial class OscilloscopeGraphicPanel : Document
    {
        /// <summary>
        /// Shows or hides the memory 1 and memory 2 position markers and X cursors. A memory counts
        /// as visible when ViewMemories selects it alone or selects Both.
        /// </summary>
        private void UpdateMemoryDisplay()
        {
            OscilloscopeSettings oscilloscopeSettings = Instrument.Current.GetSetting<OscilloscopeSettings>();

            bool m1Visible = (oscilloscopeSettings.ViewMemories == OscilloscopeSettings.MemoriesDisplay.Memory1) ||
                    (oscilloscopeSettings.ViewMemories == OscilloscopeSettings.MemoriesDisplay.Both);
            bool m2Visible = (oscilloscopeSettings.ViewMemories == OscilloscopeSettings.MemoriesDisplay.Memory2) ||
                            (oscilloscopeSettings.ViewMemories == OscilloscopeSettings.MemoriesDisplay.Both);

            // In Normal format each memory marker is drawn only when its memory is visible and
            // that channel was on in it (m1ChOn / m2ChOn). The X cursors are hidden.
            if (oscilloscopeSettings.Format == OscilloscopeSettings.FormatTypes.Normal)
            {
                graphicXM1Cursor.DoDraw = false;
                graphicXM2Cursor.DoDraw = false;

                // The XY branch relabels marker 1 as "Y", so Normal format puts back its "2" label
                // on every call.
                graphicPosTraceM1[1].Text = "2";
                graphicPosTraceM2[1].Text = "2";

                for (int iCh = 0; iCh < nbChannel; ++iCh)
                {
                    graphicPosTraceM1[iCh].DoDraw = m1Visible && m1ChOn[iCh];
                    graphicPosTraceM2[iCh].DoDraw = m2Visible && m2ChOn[iCh];
                }
            }
            else
            {
                //Memory 1
                graphicXM1Cursor.DoDraw = m1Visible;
                // In XY format the memory shows a single Y marker at index 1 plus its X cursor.
                // Marker 0 and any marker from index 2 up are hidden.
                graphicPosTraceM1[1].Text = "Y";
                graphicPosTraceM1[0].DoDraw = false;
                graphicPosTraceM1[1].DoDraw = m1Visible;

                //Memory 2
                graphicXM2Cursor.DoDraw = m2Visible;
                graphicPosTraceM2[1].Text = "Y";
                graphicPosTraceM2[0].DoDraw = false;
                graphicPosTraceM2[1].DoDraw = m2Visible;

                for (int iCh = 2; iCh < nbChannel; ++iCh)
                {
                    graphicPosTraceM1[iCh].DoDraw = false;
                    graphicPosTraceM2[iCh].DoDraw = false;
                }
            }
        }

        /// <summary>
        /// Pushes a new math trace built from trace 0 of the first two channels into the curveMath
        /// history, then sizes the math vertical axis. When ChMath is None the method returns at
        /// once, so neither the history nor the axis changes.
        /// </summary>
        protected void UpdateMathCurves()
        {
            OscilloscopeSettings oscilloscopeSettings = Instrument.Current.GetSetting<OscilloscopeSettings>();

            if (oscilloscopeSettings.ChMath == OscilloscopeSettings.ChannelMath.None)
                return;
            
            // Shifts the history by one slot, starting from the oldest. Each copy reads its
            // neighbour before that neighbour is overwritten, and index 0 is then free for the new
            // trace. The previous oldest trace is dropped.
            for (int iCurve = nbTrace - 1; iCurve > 0; --iCurve)
            {
                curveMath[iCurve].CopyDataFrom(curveMath[iCurve - 1]);
            }

            curveMath[0].ClearData();
            float mathData, ch1Data, ch2Data;
            // Point i is only built while both channel traces have a sample at i, so the math
            // trace is as long as the shortest of nbAcqPoints and the two channel data counts. Any
            // ChMath value other than Ch1PlusCh2 gives Ch1 minus Ch2.
            for (int i = 0; i < nbAcqPoints; ++i)
            {
                if ((i >= curveCh[0][0].Data.Count) || (i >= curveCh[1][0].Data.Count))
                    break;
                ch1Data = curveCh[0][0].Data[i].Y;
                ch2Data = curveCh[1][0].Data[i].Y;

                if (oscilloscopeSettings.ChMath == OscilloscopeSettings.ChannelMath.Ch1PlusCh2)
                    mathData = ch1Data + ch2Data;
                else
                    mathData = ch1Data - ch2Data;

                curveMath[0].AddData(i, mathData);
            }

            float minMax, minMaxAujstment;
            // The math axis spans the larger of the two channel scales times the graphic vertical
            // span. The first centred Min/Max pair only serves to produce that span for the offset
            // step below.
            if (oscilloscopeSettings.Ch1ScaleValue >= oscilloscopeSettings.Ch2ScaleValue)
                minMaxAujstment = oscilloscopeSettings.Ch1ScaleValue;
            else
                minMaxAujstment = oscilloscopeSettings.Ch2ScaleValue;

            float graphicMinMax = graphicVAxis.Max - graphicVAxis.Min;
            curveVMathAxis.Min = -minMaxAujstment * graphicMinMax / 2;
            curveVMathAxis.Max = minMaxAujstment * graphicMinMax / 2;

            // ChMathPosition is the fraction of the span that lies below zero. With scales 0.5 and
            // 2 and a graphic axis of 0..8, the span is 2 * 8 = 16. A position of 0.25 then gives
            // -4..12, and 0.5 gives -8..8.
            minMax = curveVMathAxis.Max - curveVMathAxis.Min;
            curveVMathAxis.Min = -oscilloscopeSettings.ChMathPosition * minMax;
            curveVMathAxis.Max = (1 - oscilloscopeSettings.ChMathPosition) * minMax;
        }

        /// <summary>
        /// Rebuilds the per-channel data axes for the live traces and both memories. It does
        /// nothing in XY format, so those axes keep whatever values they last had.
        /// </summary>
        protected void UpdateChannelCurves()
        {
            OnOff[] chInput = new OnOff[nbChannel];
            float[] chScaleVal = new float[nbChannel];
            OnOff[] chInvert = new OnOff[nbChannel];
            float[] chPosition = new float[nbChannel];
            float[] chM1Position = new float[nbChannel];
            float[] chM2Position = new float[nbChannel];
            float minMax, graphicMinMax;

            OscilloscopeSettings oscilloscopeSettings = Instrument.Current.GetSetting<OscilloscopeSettings>();
            OscilloscopeColorSettings oscilloscopeColorSettings = Instrument.Current.GetSetting<OscilloscopeColorSettings>();

            if (oscilloscopeSettings.Format == OscilloscopeSettings.FormatTypes.XY)
                return;

            // Gathers the settings of both channels into arrays indexed by channel so that one
            // loop can handle them. Only entries 0 and 1 are filled; any further entry keeps its
            // zero default.
            chInput[0] = oscilloscopeSettings.Ch1Input;
            chScaleVal[0] = oscilloscopeSettings.Ch1ScaleValue;
            chInvert[0] = oscilloscopeSettings.Ch1Invert;
            chPosition[0] = oscilloscopeSettings.Ch1Position;
            chM1Position[0] = oscilloscopeSettings.Ch1M1Position;
            chM2Position[0] = oscilloscopeSettings.Ch1M2Position;

            chInput[1] = oscilloscopeSettings.Ch2Input;
            chScaleVal[1] = oscilloscopeSettings.Ch2ScaleValue;
            chInvert[1] = oscilloscopeSettings.Ch2Invert;
            chPosition[1] = oscilloscopeSettings.Ch2Position;
            chM1Position[1] = oscilloscopeSettings.Ch2M1Position;
            chM2Position[1] = oscilloscopeSettings.Ch2M2Position;
            
            // CalculTrig's result is the first sample of the displayed window for the live traces.
            int trigPos = CalculTrig();
            for (int iCh = 0; iCh < nbChannel; ++iCh)
            {
                // The vertical span is the channel scale times the graphic span. The position
                // fraction then places zero inside it, just as for the math axis: scale 2 on a
                // graphic axis of -4..4 gives a span of 16, and a position of 0.25 gives -4..12.
                graphicMinMax = graphicVAxis.Max - graphicVAxis.Min;
                curveVAxis[iCh].Min = -chScaleVal[iCh] * graphicMinMax / 2;
                curveVAxis[iCh].Max = chScaleVal[iCh] * graphicMinMax / 2;
                // Shows nbDisplayedPoints samples starting at the trigger position. With trigPos
                // 100 and 500 points the window is 100..599.
                curveHAxis[iCh].Min = trigPos;
                curveHAxis[iCh].Max = trigPos + nbDisplayedPoints - 1;

                minMax = curveVAxis[iCh].Max - curveVAxis[iCh].Min;
                curveVAxis[iCh].Min = -chPosition[iCh] * minMax;
                curveVAxis[iCh].Max = (1 - chPosition[iCh]) * minMax;
                // The memory axes reuse the live channel's span but apply their own stored
                // positions, so a memory trace is drawn at the current scale.
                curveVM1Axis[iCh].Min = -chM1Position[iCh] * minMax;
                curveVM1Axis[iCh].Max = (1 - chM1Position[iCh]) * minMax;
                curveVM2Axis[iCh].Min = -chM2Position[iCh] * minMax;
                curveVM2Axis[iCh].Max = (1 - chM2Position[iCh]) * minMax;

                // Inverting swaps the signs of Min and Max on the live axis only. That flips the
                // drawn trace vertically, while the memory axes stay upright.
                if (chInvert[iCh] == OnOff.On)
                {
                    curveVAxis[iCh].Min = -curveVAxis[iCh].Min;
                    curveVAxis[iCh].Max = -curveVAxis[iCh].Max;
                }
            }

            // The memory horizontal windows are only moved to posTrigM1 / posTrigM2 when
            // preAcqTriggered is false. Otherwise they keep their earlier range.
            if (!preAcqTriggered)
            {
                curveHM1Axis.Min = posTrigM1;
                curveHM1Axis.Max = posTrigM1 + nbDisplayedPoints - 1;
                curveHM2Axis.Min = posTrigM2;
                curveHM2Axis.Max = posTrigM2 + nbDisplayedPoints - 1;

                curveHAxis[0].Min = trigPos;
                curveHAxis[0].Max = trigPos + nbDisplayedPoints - 1;
            }
        }

        /// <summary>
        /// Colours and shows the two pairs of cursors according to the Cursors mode.
        /// </summary>
        protected void DisplayCursors()
        {
            OscilloscopeSettings oscilloscopeSettings = Instrument.Current.GetSetting<OscilloscopeSettings>();
            OscilloscopeColorSettings oscilloscopeColorSettings = Instrument.Current.GetSetting<OscilloscopeColorSettings>();
            Color cursor1Color = oscilloscopeColorSettings.Cursor1Color;
            Color cursor2Color = oscilloscopeColorSettings.Cursor2Color;
            // The dimmed colour halves each RGB component with integer division, for example (200,
            // 100, 50) becomes (100, 50, 25). FromArgb with three components gives a fully opaque
            // colour.
            Color cursor1ColorLight = Color.FromArgb(cursor1Color.R / 2, cursor1Color.G / 2, cursor1Color.B / 2);
            Color cursor2ColorLight = Color.FromArgb(cursor2Color.R / 2, cursor2Color.G / 2, cursor2Color.B / 2);

            // In BothH the horizontal pair is in full colour and the vertical pair is dimmed.
            // BothV does the reverse, and every other mode uses full colour for all four.
            if (oscilloscopeSettings.Cursors == OscilloscopeSettings.CursorsDisplay.BothH)
            {
                horizontalCursor1.ItemColor = cursor1Color;
                horizontalCursor2.ItemColor = cursor2Color;
                verticalCursor1.ItemColor = cursor1ColorLight;
                verticalCursor2.ItemColor = cursor2ColorLight;
            }
            else if (oscilloscopeSettings.Cursors == OscilloscopeSettings.CursorsDisplay.BothV)
            {
                horizontalCursor1.ItemColor = cursor1ColorLight;
                horizontalCursor2.ItemColor = cursor2ColorLight;
                verticalCursor1.ItemColor = cursor1Color;
                verticalCursor2.ItemColor = cursor2Color;
            }
            else
            {
                horizontalCursor1.ItemColor = cursor1Color;
                horizontalCursor2.ItemColor = cursor2Color;
                verticalCursor1.ItemColor = cursor1Color;
                verticalCursor2.ItemColor = cursor2Color;
            }

            // Horizontal cursors show in every mode except Off and Vertical, and vertical cursors
            // in every mode except Off and Horizontal. So BothH and BothV draw all four cursors
            // and differ only in colour.
            bool doDrawHC = (oscilloscopeSettings.Cursors != OscilloscopeSettings.CursorsDisplay.Off)
                                && (oscilloscopeSettings.Cursors != OscilloscopeSettings.CursorsDisplay.Vertical);
            bool doDrawVC = (oscilloscopeSettings.Cursors != OscilloscopeSettings.CursorsDisplay.Off)
                                && (oscilloscopeSettings.Cursors != OscilloscopeSettings.CursorsDisplay.Horizontal);

            horizontalCursor1.DoDraw = doDrawHC;
            horizontalCursor2.DoDraw = doDrawHC;
            verticalCursor1.DoDraw = doDrawVC;
            verticalCursor2.DoDraw = doDrawVC;
        }

        /// <summary>
        /// Fills the readout labels from whichever cursor pair the Cursors mode measures with. In
        /// any other mode, such as Off, it blanks all nine value labels.
        /// </summary>
        protected void UpdateCursorsData()
        {
            OscilloscopeSettings oscilloscopeSettings = Instrument.Current.GetSetting<OscilloscopeSettings>();

            if ((oscilloscopeSettings.Cursors == OscilloscopeSettings.CursorsDisplay.Vertical) ||
                (oscilloscopeSettings.Cursors == OscilloscopeSettings.CursorsDisplay.BothV))
            {
                UpdateVerticalCursorsData();
            }
            else if ((oscilloscopeSettings.Cursors == OscilloscopeSettings.CursorsDisplay.Horizontal) ||
                (oscilloscopeSettings.Cursors == OscilloscopeSettings.CursorsDisplay.BothH))
            {
                UpdateHorizontalCursorsData();
            }
            else
            {
                ch1C1Label.Text = "";
                ch1C2Label.Text = "";
                ch1DiffLabel.Text = "";
                ch2C1Label.Text = "";
                ch2C2Label.Text = "";
                ch2DiffLabel.Text = "";
                timeC1Label.Text = "";
                timeC2Label.Text = "";
                timeDiffLabel.Text = "";
            }
        }

        /// <summary>
        /// Reads the value under each vertical cursor and the time it marks. The cursor position is
        /// turned into a pixel on graphicHAxis, and that pixel back into a sample position on the
        /// horizontal axis of the selected source.
        /// </summary>
        protected virtual void UpdateVerticalCursorsData()
        {
            OscilloscopeSettings oscilloscopeSettings = Instrument.Current.GetSetting<OscilloscopeSettings>();

            float cursor1, cursor2, c1Pos, c2Pos;
            int c1Pixel = graphicHAxis.GetImgDataFromAxisData(verticalCursor1.Position);
            int c2Pixel = graphicHAxis.GetImgDataFromAxisData(verticalCursor2.Position);

            if (oscilloscopeSettings.Format == OscilloscopeSettings.FormatTypes.Normal)
            {
                // CurrentData chooses the source as memory 1, memory 2 or, otherwise, the live
                // trace 0. Each source has its own horizontal window, so the same pixel can land
                // on different sample positions.
                if (oscilloscopeSettings.CurrentData == OscilloscopeSettings.CurrentDisplayData.Memory1)
                {
                    c1Pos = curveHM1Axis.GetAxisDataFromImgData(c1Pixel);
                    c2Pos = curveHM1Axis.GetAxisDataFromImgData(c2Pixel);
                    cursor1 = curveM1Ch[0].GetYAtXPosition(c1Pos);
                    cursor2 = curveM1Ch[0].GetYAtXPosition(c2Pos);
                }
                else if (oscilloscopeSettings.CurrentData == OscilloscopeSettings.CurrentDisplayData.Memory2)
                {
                    c1Pos = curveHM2Axis.GetAxisDataFromImgData(c1Pixel);
                    c2Pos = curveHM2Axis.GetAxisDataFromImgData(c2Pixel);
                    cursor1 = curveM2Ch[0].GetYAtXPosition(c1Pos);
                    cursor2 = curveM2Ch[0].GetYAtXPosition(c2Pos);
                }
                else
                {
                    c1Pos = curveHAxis[0].GetAxisDataFromImgData(c1Pixel);
                    c2Pos = curveHAxis[0].GetAxisDataFromImgData(c2Pixel);
                    cursor1 = curveCh[0][0].GetYAtXPosition(c1Pos);
                    cursor2 = curveCh[0][0].GetYAtXPosition(c2Pos);
                }

                SetLabelTextThreadSafe(ch1C1Label, cursor1.ToString("0.00"));
                SetLabelTextThreadSafe(ch1C2Label, cursor2.ToString("0.00"));
                SetLabelTextThreadSafe(ch1DiffLabel, (cursor2 - cursor1).ToString("0.00"));

                // Channel 2 repeats the lookup with the same source choice. Its live value is
                // still located through curveHAxis[0], so both channels share channel 1's
                // horizontal window.
                if (oscilloscopeSettings.CurrentData == OscilloscopeSettings.CurrentDisplayData.Memory1)
                {
                    c1Pos = curveHM1Axis.GetAxisDataFromImgData(c1Pixel);
                    c2Pos = curveHM1Axis.GetAxisDataFromImgData(c2Pixel);
                    cursor1 = curveM1Ch[1].GetYAtXPosition(c1Pos);
                    cursor2 = curveM1Ch[1].GetYAtXPosition(c2Pos);
                }
                else if (oscilloscopeSettings.CurrentData == OscilloscopeSettings.CurrentDisplayData.Memory2)
                {
                    c1Pos = curveHM2Axis.GetAxisDataFromImgData(c1Pixel);
                    c2Pos = curveHM2Axis.GetAxisDataFromImgData(c2Pixel);
                    cursor1 = curveM2Ch[1].GetYAtXPosition(c1Pos);
                    cursor2 = curveM2Ch[1].GetYAtXPosition(c2Pos);
                }
                else
                {
                    c1Pos = curveHAxis[0].GetAxisDataFromImgData(c1Pixel);
                    c2Pos = curveHAxis[0].GetAxisDataFromImgData(c2Pixel);
                    cursor1 = curveCh[1][0].GetYAtXPosition(c1Pos);
                    cursor2 = curveCh[1][0].GetYAtXPosition(c2Pos);
                }

                SetLabelTextThreadSafe(ch2C1Label, cursor1.ToString("0.00"));
                SetLabelTextThreadSafe(ch2C2Label, cursor2.ToString("0.00"));
                SetLabelTextThreadSafe(ch2DiffLabel, (cursor2 - cursor1).ToString("0.00"));

                float timeCursor1, timeCursor2;
                // Time is the cursor's fraction of the graphic horizontal span times the full
                // screen duration (time base times division count). With an axis span of 10,
                // position 3, a time base of 0.001 and 10 divisions, the result is 3 / 10 * 0.01 =
                // 0.003 s.
                timeCursor1 = verticalCursor1.Position / (graphicHAxis.Max - graphicHAxis.Min) * (oscilloscopeSettings.TimeBaseValue * graphicGrid.VerticalDivisionNb);
                timeCursor2 = verticalCursor2.Position / (graphicHAxis.Max - graphicHAxis.Min) * (oscilloscopeSettings.TimeBaseValue * graphicGrid.VerticalDivisionNb);

                string unit = Resources.Translation.Strings.TimeTitle;
                // Picks the unit from the time base and scales the values to it. Below 0.0001 the
                // unit is µs (x1,000,000), below 0.1 it is ms (x1000), and otherwise seconds. In
                // the example above, 0.001 selects ms, which shows 3.00.
                if (oscilloscopeSettings.TimeBaseValue < 0.0001f)
                {
                    timeCursor1 *= 1000000;
                    timeCursor2 *= 1000000;
                    unit += Resources.Translation.Strings.UnitsMicroSec;
                }
                else if (oscilloscopeSettings.TimeBaseValue < 0.1f)
                {
                    timeCursor1 *= 1000;
                    timeCursor2 *= 1000;
                    unit += Resources.Translation.Strings.UnitsMiliSec;
                }
                else
                    unit += Resources.Translation.Strings.UnitsSec;
                SetLabelTextThreadSafe(timeTitleLabel, unit);
                SetLabelTextThreadSafe(timeC1Label, timeCursor1.ToString("0.00"));
                SetLabelTextThreadSafe(timeC2Label, timeCursor2.ToString("0.00"));
                SetLabelTextThreadSafe(timeDiffLabel, (timeCursor2 - timeCursor1).ToString("0.00"));
            }
            else
            {
                c1Pos = curveHAxis[0].GetAxisDataFromImgData(c1Pixel);
                c2Pos = curveHAxis[0].GetAxisDataFromImgData(c2Pixel);
                cursor1 = c1Pos;
                cursor2 = c2Pos;
                SetLabelTextThreadSafe(ch1C1Label, cursor1.ToString("0.00"));
                SetLabelTextThreadSafe(ch1C2Label, cursor2.ToString("0.00"));
                SetLabelTextThreadSafe(ch1DiffLabel, (cursor2 - cursor1).ToString("0.00"));
                SetLabelTextThreadSafe(ch2C1Label, "");
                SetLabelTextThreadSafe(ch2C2Label, "");
                SetLabelTextThreadSafe(ch2DiffLabel, "");

                SetLabelTextThreadSafe(timeC1Label, "");
                SetLabelTextThreadSafe(timeC2Label, "");
                SetLabelTextThreadSafe(timeDiffLabel, "");
            }
        }

        /// <summary>
        /// Reads the level under each horizontal cursor on both channels. The cursor goes from the
        /// graphic vertical axis to a pixel, and from that pixel into each channel's data axis, so
        /// channel position, scale and inversion all carry into the readout.
        /// </summary>
        protected virtual void UpdateHorizontalCursorsData()
        {
            float c1Ch1, c1Ch2, c2Ch1, c2Ch2;
            OscilloscopeSettings oscilloscopeSettings = Instrument.Current.GetSetting<OscilloscopeSettings>();

            int c1Pixel = graphicVAxis.GetImgDataFromAxisData(horizontalCursor1.Position);
            c1Ch1 = curveVAxis[0].GetAxisDataFromImgData(c1Pixel);
            c1Ch2 = curveVAxis[1].GetAxisDataFromImgData(c1Pixel);

            int c2Pixel = graphicVAxis.GetImgDataFromAxisData(horizontalCursor2.Position);
            c2Ch1 = curveVAxis[0].GetAxisDataFromImgData(c2Pixel);
            c2Ch2 = curveVAxis[1].GetAxisDataFromImgData(c2Pixel);

            // Channel 2 is always shown. Channel 1 is only shown in Normal format and is blanked
            // in XY, and the time labels are always blank here.
            ch2C1Label.Text = c1Ch2.ToString("0.00");
            ch2C2Label.Text = c2Ch2.ToString("0.00");
            ch2DiffLabel.Text = (c2Ch2 - c1Ch2).ToString("0.00");


            if (oscilloscopeSettings.Format == OscilloscopeSettings.FormatTypes.Normal)
            {
                ch1C1Label.Text = c1Ch1.ToString("0.00");
                ch1C2Label.Text = c2Ch1.ToString("0.00");
                ch1DiffLabel.Text = (c2Ch1 - c1Ch1).ToString("0.00");
            }
            else
            {
                ch1C1Label.Text = "";
                ch1C2Label.Text = "";
                ch1DiffLabel.Text = "";
            }

            timeC1Label.Text = "";
            timeC2Label.Text = "";
            timeDiffLabel.Text = "";
        }
        
        /// <summary>
        /// Stored positions are fractions of each marker's movable axis. Each one sets both the
        /// drawn marker and its linked cursor object so that the two agree.
        /// </summary>
        public void SynchronizeCursorsWithSettings()
        {
            OscilloscopeSettings oscilloscopeSettings = Instrument.Current.GetSetting<OscilloscopeSettings>();
            float newPosition;

            newPosition = oscilloscopeSettings.Ch1Position;
            // Converts the stored position onto the marker's movable axis as value * (Max - Min) +
            // Min. With an axis of 0..10 and a value of 0.5, the marker lands at 5.
            newPosition = newPosition * (graphicPosTrace[0].MoveabledAxis.Max - graphicPosTrace[0].MoveabledAxis.Min) + graphicPosTrace[0].MoveabledAxis.Min;
            graphicPosTrace[0].MoveabledPos = newPosition;
            posTraceCursor[0].Position = newPosition;

            newPosition = oscilloscopeSettings.Ch2Position;
            newPosition = newPosition * (graphicPosTrace[1].MoveabledAxis.Max - graphicPosTrace[1].MoveabledAxis.Min) + graphicPosTrace[1].MoveabledAxis.Min;
            graphicPosTrace[1].MoveabledPos = newPosition;
            posTraceCursor[1].Position = newPosition;

            newPosition = oscilloscopeSettings.Ch1M1Position;
            newPosition = newPosition * (graphicPosTraceM1[0].MoveabledAxis.Max - graphicPosTraceM1[0].MoveabledAxis.Min) + graphicPosTraceM1[0].MoveabledAxis.Min;
            graphicPosTraceM1[0].MoveabledPos = newPosition;
            posTraceCursorM1[0].Position = newPosition;

            newPosition = oscilloscopeSettings.Ch2M1Position;
            newPosition = newPosition * (graphicPosTraceM1[1].MoveabledAxis.Max - graphicPosTraceM1[1].MoveabledAxis.Min) + graphicPosTraceM1[1].MoveabledAxis.Min;
            graphicPosTraceM1[1].MoveabledPos = newPosition;
            posTraceCursorM1[1].Position = newPosition;

            newPosition = oscilloscopeSettings.Ch1M2Position;
            newPosition = newPosition * (graphicPosTraceM2[0].MoveabledAxis.Max - graphicPosTraceM2[0].MoveabledAxis.Min) + graphicPosTraceM2[0].MoveabledAxis.Min;
            graphicPosTraceM2[0].MoveabledPos = newPosition;
            posTraceCursorM2[0].Position = newPosition;

            newPosition = oscilloscopeSettings.Ch2M2Position;
            newPosition = newPosition * (graphicPosTraceM2[1].MoveabledAxis.Max - graphicPosTraceM2[1].MoveabledAxis.Min) + graphicPosTraceM2[1].MoveabledAxis.Min;
            graphicPosTraceM2[1].MoveabledPos = newPosition;
            posTraceCursorM2[1].Position = newPosition;

            newPosition = oscilloscopeSettings.ChMathPosition;
            newPosition = newPosition * (graphicPosTraceMath.MoveabledAxis.Max - graphicPosTraceMath.MoveabledAxis.Min) + graphicPosTraceMath.MoveabledAxis.Min;
            graphicPosTraceMath.MoveabledPos = newPosition;
            posTraceCursorMath.Position = newPosition;

            newPosition = oscilloscopeSettings.ChEPostion;
            newPosition = newPosition * (graphicPosTraceExt.MoveabledAxis.Max - graphicPosTraceExt.MoveabledAxis.Min) + graphicPosTraceExt.MoveabledAxis.Min;
            graphicPosTraceExt.MoveabledPos = newPosition;
            posTraceCursorExt.Position = newPosition;

            // The measurement cursors are reset to 3 and 7 on their graphic axes, not restored
            // from the settings.
            verticalCursor1.Position = 3;
            verticalCursor2.Position = 7;

            horizontalCursor1.Position = 3;
            horizontalCursor2.Position = 7;

            // The curves are redrawn before the readout so that the labels are computed against
            // the axes that match the new positions.
            UpdateCurves();
            UpdateCursorsData();
        }

        /// <summary>
        /// Places the trigger level marker at the level's fraction of the trigger source's vertical
        /// axis. With an axis of -4..12 and a level of 2, the fraction is (2 + 4) / 16 = 0.375.
        /// </summary>
        protected virtual void UpdateTrigLevelPosition()
        {
            float posTrigRel;
            OscilloscopeSettings oscilloscopeSettings = Instrument.Current.GetSetting<OscilloscopeSettings>();
            OscilloscopeColorSettings oscilloscopeColorSettings = Instrument.Current.GetSetting<OscilloscopeColorSettings>();

            if (oscilloscopeSettings.TrigSource == OscilloscopeSettings.Source.Ch1)
                posTrigRel = (oscilloscopeSettings.TrigLevel-curveVAxis[0].Min) / (curveVAxis[0].Max - curveVAxis[0].Min);
            else if (oscilloscopeSettings.TrigSource == OscilloscopeSettings.Source.Ch2)
                posTrigRel = (oscilloscopeSettings.TrigLevel-curveVAxis[1].Min) / (curveVAxis[1].Max - curveVAxis[1].Min);
            else if (oscilloscopeSettings.TrigSource == OscilloscopeSettings.Source.Ext && oscilloscopeSettings.ChEInput == OnOff.On)
                posTrigRel = (oscilloscopeSettings.TrigLevel-curveVAxis[curveVAxis.Length - 1].Min) / (curveVAxis[curveVAxis.Length - 1].Max - curveVAxis[curveVAxis.Length - 1].Min);
            else
                return;

            // A level outside the visible axis is clamped to the nearest edge, and the marker
            // turns red to show it is off screen. Within range it takes the axis colour.
            if (posTrigRel > 1)
            {
                posTrigRel = 1;
                graphicTrigLevel.ItemColor = Color.Red;
            }
            else if (posTrigRel < 0)
            {
                posTrigRel = 0;
                graphicTrigLevel.ItemColor = Color.Red;
            }
            else
                graphicTrigLevel.ItemColor = oscilloscopeColorSettings.AxisColor;

            // The fraction is mapped onto the marker's movable axis as fraction * (Max - Min) +
            // Min, and the cursor is moved to the same place.
            graphicTrigLevel.MoveabledPos = posTrigRel * (graphicTrigLevel.MoveabledAxis.Max - graphicTrigLevel.MoveabledAxis.Min) + graphicTrigLevel.MoveabledAxis.Min;
            trigLevelCursor.Position = graphicTrigLevel.MoveabledPos;
        }
    }
}
