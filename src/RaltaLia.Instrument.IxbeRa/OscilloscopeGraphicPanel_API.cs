/*
 * Keeps the oscilloscope graphic panel in step with the instrument settings and with new
 * acquisitions. OnSettingsChanged picks a case by setting name, switches drawables on or off, and
 * calls the shared refresh helpers. UpdateData moves the persistence history back one slot and
 * puts the new samples in slot 0. StoreMemory copies slot 0 of channels 1 and 2 into one of two
 * memory slots. UpdateCurves always runs ActivateCurves before the per-kind updates, because
 * visibility has to be set first. Curves are indexed [channel][persistence slot], and nbTrace
 * limits how many slots are in use.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

using RaltaLia.App;
using RaltaLia.Settings;
using RaltaLia.Windows.Forms;
using Orientation = RaltaLia.Windows.Forms.Orientation;

namespace RaltaLia.Instrument.IxbeRa
{
    /// <summary>
    /// OscilloscopeGraphicPanel_API definition
    /// </summary>
    public partial class OscilloscopeGraphicPanel : Document
    {

        /// <summary>
        /// Updates the settings when the settings are changed either form the UI or the physical panel.
        /// </summary>
        /// <param name="obj">The sender</param>
        /// <param name="args">The event</param>
        protected void OnSettingsChanged(object obj, SettingEventArgs args)
        {
            // Settings are read fresh on every event, so cases that read settings.X see the value
            // after the change, while some cases cast args.Setting.Value directly.
            OscilloscopeSettings settings = Instrument.Current.GetSetting<OscilloscopeSettings>();
            OscilloscopeColorSettings colorSettings = Instrument.Current.GetSetting<OscilloscopeColorSettings>();
            bool displayCurveInDot;

            // Setting names that match no case are ignored.
            switch (args.Setting.Name)
            {
                case "DisplayMode":
                    // Dots mode shows points and hides lines, and any other mode does the reverse.
                    // The style is applied to every persistence slot of the live, math and XY
                    // curves, and to the per-channel memory curves.
                    displayCurveInDot = (OscilloscopeSettings.Modes)args.Setting.Value == OscilloscopeSettings.Modes.Dots;
                    {
                        for (int j = 0; j < NBR_TRACE_MAX_PERSISTENCE; j++)
                        {
                            for (int i = 0; i < nbChannel; i++)
                            {
                                if (curveCh[i][j] != null)
                                {
                                    curveCh[i][j].ShowCurves = !displayCurveInDot;
                                    curveCh[i][j].ShowPoints = displayCurveInDot;
                                }

                                if (curveM1Ch[i] != null)
                                {
                                    curveM1Ch[i].ShowCurves = !displayCurveInDot;
                                    curveM1Ch[i].ShowPoints = displayCurveInDot;
                                }

                                if (curveM2Ch[i] != null)
                                {
                                    curveM2Ch[i].ShowCurves = !displayCurveInDot;
                                    curveM2Ch[i].ShowPoints = displayCurveInDot;
                                }

                                if (curveMath != null)
                                {
                                    curveMath[j].ShowCurves = !displayCurveInDot;
                                    curveMath[j].ShowPoints = displayCurveInDot;
                                }
                            }

                            if (curveXY[j] != null)
                            {
                                curveXY[j].ShowCurves = !displayCurveInDot;
                                curveXY[j].ShowPoints = displayCurveInDot;
                            }

                            if (curveM1XY[j] != null)
                            {
                                curveM1XY[j].ShowCurves = !displayCurveInDot;
                                curveM1XY[j].ShowPoints = displayCurveInDot;
                            }

                            if (curveM2XY[j] != null)
                            {
                                curveM2XY[j].ShowCurves = !displayCurveInDot;
                                curveM2XY[j].ShowPoints = displayCurveInDot;
                            }
                        }

                        // The external curve's style changes only while IsExtInputVisible returns
                        // true.
                        if (curveExt != null && this.IsExtInputVisible())
                        {
                            curveExt.ShowCurves = !displayCurveInDot;
                            curveExt.ShowPoints = displayCurveInDot;
                        }

                        Refresh();
                    }
                    break;
                case "Ch1Scale":
                case "Ch2Scale":
                    // A change to either scale rebuilds both channel readouts, as well as the
                    // curves, cursors and trigger marker.
                    UpdateCurves();
                    DisplayCursors();
                    UpdateCursorsData();
                    UpdateTrigLevelPosition();
                    UpdateChannelInfo(OscilloscopeSettings.Source.Ch1);
                    UpdateChannelInfo(OscilloscopeSettings.Source.Ch2);
                    Refresh();
                    break;
                case "Ch1Position":
                case "Ch2Position":
                    // The curve axes are rebuilt from the new position first (in XY format the
                    // channel 2 position sets the Y axis), then the readouts and the trigger marker.
                    UpdateCurves();
                    UpdateCursorsData();
                    UpdateTrigLevelPosition();
                    Refresh();
                    break;
                case "Ch1Input":
                    // The marker follows the input state, and all persistence slots of channel 1
                    // are cleared so no earlier trace of it is drawn again.
                    graphicPosTrace[0].DoDraw = settings.Ch1Input == OnOff.On;
                    for (int i = 0; i < NBR_TRACE_MAX_PERSISTENCE; i++)
                        curveCh[0][i].ClearData();

                    UpdateCursorsData();
                    UpdateChannelInfo(OscilloscopeSettings.Source.Ch1);
                    Refresh();
                    break;
                case "Ch2Input":
                    graphicPosTrace[1].DoDraw = settings.Ch2Input == OnOff.On;
                    for (int i = 0; i < NBR_TRACE_MAX_PERSISTENCE; i++)
                        curveCh[1][i].ClearData();

                    UpdateCursorsData();
                    UpdateChannelInfo(OscilloscopeSettings.Source.Ch2);
                    Refresh();
                    break;
                case "TrigPosition":
                    // Only the trigger marker moves here, and the curves are not rebuilt.
                    UpdateTrigLevelPosition();
                    Refresh();
                    break;
                case "TrigLevel":
                    // A new trigger level also rebuilds the curves before the cursors and the
                    // marker are updated.
                    UpdateCurves();
                    UpdateCursorsData();
                    UpdateTrigLevelPosition();
                    Refresh();
                    break;
                case "TrigSource":
                    UpdateTrigLevelPosition();
                    // The level marker is hidden in XY format. With Ch1 or Ch2 as source it is
                    // shown. With Ext as source it is shown only when ChEInput is On.
                    if (settings.Format == OscilloscopeSettings.FormatTypes.XY)
                    {
                        graphicTrigLevel.DoDraw = false;
                    }
                    else if ((OscilloscopeSettings.Source)args.Setting.Value != OscilloscopeSettings.Source.Ext)
                    {
                        graphicTrigLevel.DoDraw = true;
                    }
                    else if (settings.ChEInput == OnOff.On)
                    {
                        graphicTrigLevel.DoDraw = true;
                    }
                    else
                    {
                        graphicTrigLevel.DoDraw = false;
                    }
                    Refresh();
                    break;
                case "ViewMemories":
                    // The memory display is updated first, then the curve visibility and the axes.
                    UpdateMemoryDisplay();
                    UpdateCurves();
                    Refresh();
                    break;
                case "ChMath":
                    // The math marker is drawn for every math mode except None.
                    graphicPosTraceMath.DoDraw = settings.ChMath != OscilloscopeSettings.ChannelMath.None;
                    UpdateCurves();
                    Refresh();
                    break;
                case "ChEInput":
                    // The external position marker follows the new ChEInput value carried by the
                    // event.
                    if ((OnOff)args.Setting.Value == OnOff.Off)
                    {
                        graphicPosTraceExt.DoDraw = false;
                    }
                    else
                    {
                        graphicPosTraceExt.DoDraw = true;
                    }
                    UpdateChannelInfo(OscilloscopeSettings.Source.Ext);
                    Refresh();
                    break;
                case "Format":
                    // The new value is read as OnOff. The Off branch restores the per-channel
                    // markers from the current inputs, and the other branch sets up the
                    // single-marker layout with the X cursor.
                    if ((OnOff)args.Setting.Value == OnOff.Off)
                    {
                        UpdateTrigLevelPosition();
                        // With an external trigger, the level marker stays hidden while the
                        // external input is off, as in the TrigSource case.
                        if (settings.TrigSource == OscilloscopeSettings.Source.Ext && settings.ChEInput != OnOff.On)
                        {
                            graphicTrigLevel.DoDraw = false;
                        }
                        else
                        {
                            graphicTrigLevel.DoDraw = true;
                        }
                        graphicTrigDelay.DoDraw = true;
                        graphicXCursor.DoDraw = false;
                        // The second trace marker gets its channel label back, since the other
                        // branch relabels it "Y".
                        graphicPosTrace[1].Text = "2";

                        graphicPosTrace[0].DoDraw = settings.Ch1Input == OnOff.On;
                        graphicPosTrace[1].DoDraw = settings.Ch2Input == OnOff.On;
                        // The math and external markers are only switched on here, never off, so
                        // they keep their earlier state when disabled.
                        if (settings.ChMath != OscilloscopeSettings.ChannelMath.None)
                            graphicPosTraceMath.DoDraw = true;

                        if (settings.ChEInput == OnOff.On)
                            graphicPosTraceExt.DoDraw = true;
                    }
                    else
                    {
                        // Every marker is hidden except the second one, which stays visible as the
                        // Y position marker whatever Ch2Input is.
                        graphicTrigLevel.DoDraw = false;
                        graphicTrigDelay.DoDraw = false;
                        graphicXCursor.DoDraw = true;
                        graphicPosTrace[1].Text = "Y";

                        graphicPosTrace[0].DoDraw = false;
                        graphicPosTrace[1].DoDraw = true;
                        // Channels beyond the second, from index 2 upward, are hidden as well.
                        for (int j = 2; j < nbChannel; j++)
                        {
                            graphicPosTrace[j].DoDraw = false;
                        }
                        graphicPosTraceMath.DoDraw = false;
                        graphicPosTraceExt.DoDraw = false;
                    }
                    // Both branches end by rebuilding the memory display and the curves for the
                    // new layout.
                    UpdateMemoryDisplay();
                    UpdateCurves();
                    Refresh();
                    break;
                case "Persistence":
                    // A persistence value n keeps n+1 traces. For example, 0 keeps only the newest
                    // trace and 3 keeps four.
                    nbTrace = (int)args.Setting.Value + 1;
                    // Every slot is cleared, not only the ones above the new count, so the history
                    // starts again from the next acquisition.
                    for(int k=0; k < NBR_TRACE_MAX_PERSISTENCE; k++)
                    {
                        for(int l = 0; l < nbChannel; l++)
                        {
                            curveCh[l][k].ClearData();
                        }
                        curveMath[k].ClearData();
                        curveXY[k].ClearData();
                    }
                    //Turn off last curves
                    for(int k=nbTrace; k<NBR_TRACE_MAX_PERSISTENCE; k++)
                    {
                        for (int l = 0; l < nbChannel; l++)
                        {
                            curveCh[l][k].DoDraw = false;
                        }

                        curveMath[k].DoDraw = false;
                        curveXY[k].DoDraw = false;
                    }
                    break;
                case "CurrentData":
                    // The title colours follow the data set being displayed. A value outside these
                    // three leaves the colours unchanged.
                    if((OscilloscopeSettings.CurrentDisplayData)args.Setting.Value == OscilloscopeSettings.CurrentDisplayData.LastAcquisition)
                    {
                        ch1TitleLabel.ForeColor = colorSettings.LastAcq1Color;
                        ch2TitleLabel.ForeColor = colorSettings.LastAcq2Color;
                    }
                    else if ((OscilloscopeSettings.CurrentDisplayData)args.Setting.Value == OscilloscopeSettings.CurrentDisplayData.Memory1)
                    {
                        ch1TitleLabel.ForeColor = colorSettings.Mem1Ch1Color;
                        ch2TitleLabel.ForeColor = colorSettings.Mem1Ch2Color;
                    }
                    else if ((OscilloscopeSettings.CurrentDisplayData)args.Setting.Value == OscilloscopeSettings.CurrentDisplayData.Memory2)
                    {
                        ch1TitleLabel.ForeColor = colorSettings.Mem2Ch1Color;
                        ch2TitleLabel.ForeColor = colorSettings.Mem2Ch2Color;
                    }
                    UpdateCursorsData();
                    break;
                case "Cursors":
                    UpdateCurves();
                    DisplayCursors();
                    UpdateCursorsData();
                    Refresh();
                    break;
                case "ShowLastAcq":
                    for (int i = 0; i < nbChannel; i++)
                    {
                        // Only slot 0 (the newest acquisition) is toggled, and the older
                        // persistence slots keep their current visibility.
                        curveCh[i][0].DoDraw = settings.ShowLastAcq == OnOff.On;
                    }
                    Refresh();
                    break;
            }
        }

        /// <summary>
        /// Stores a memory.
        /// </summary>
        /// <param name="memory">The memory number.</param>
        public void StoreMemory(Memories memory)
        {
            OscilloscopeSettings settings = Instrument.Current.GetSetting<OscilloscopeSettings>();

            // Memory1 selects the slot 1 curves, and any other value selects slot 2.
            LVGraphicPointCurve pCurveCh1 = memory == Memories.Memory1 ? curveM1Ch[0] : curveM2Ch[0];
            LVGraphicPointCurve pCurveCh2 = memory == Memories.Memory1 ? curveM1Ch[1] : curveM2Ch[1];

            pCurveCh1.ClearData();
            float posY;
            // The newest channel 1 trace is sampled at integer X positions 0 to nbAcqPoints-1, so
            // the memory always holds nbAcqPoints points.
            for (int i = 0; i < nbAcqPoints; i++)
            {
                posY = curveCh[0][0].GetYAtXPosition(i);
                pCurveCh1.AddData(i, posY);
            }
            // Binding the memory curve to its own axes lets it keep its scale and position when
            // the live axes change.
            pCurveCh1.HorizontalAxis = memory == Memories.Memory1 ? curveHM1Axis : curveHM2Axis;
            pCurveCh1.VerticalAxis = memory == Memories.Memory1 ? curveVM1Axis[0] : curveVM2Axis[0];
            // The curve is added to the panel on every store.
            graphicPanel.AddDrawableToPanel(pCurveCh1, Orientation.Right);

            // Channel 2 is copied the same way, from its newest trace into the selected slot.
            pCurveCh2.ClearData();
            for (int i = 0; i < nbAcqPoints; i++)
            {
                posY = curveCh[1][0].GetYAtXPosition(i);
                pCurveCh2.AddData(i, posY);
            }
            pCurveCh2.HorizontalAxis = memory == Memories.Memory1 ? curveHM1Axis : curveHM2Axis;
            pCurveCh2.VerticalAxis = memory == Memories.Memory1 ? curveVM1Axis[1] : curveVM2Axis[1];
            graphicPanel.AddDrawableToPanel(pCurveCh2, Orientation.Right);

            // The trigger position and the input states at store time are saved. ActivateCurves
            // reads m1ChOn and m2ChOn to decide whether each memory channel is drawn. Only Memory1
            // and Memory2 update these values.
            if (memory == Memories.Memory1)
            {
                posTrigM1 = CalculTrig();
                m1ChOn[0] = settings.Ch1Input == OnOff.On;
                m1ChOn[1] = settings.Ch2Input == OnOff.On;
            }
            else if (memory == Memories.Memory2)
            {
                posTrigM2 = CalculTrig();
                m2ChOn[0] = settings.Ch1Input == OnOff.On;
                m2ChOn[1] = settings.Ch2Input == OnOff.On;
            }

            UpdateMemoryDisplay();
        }

        /// <summary>
        /// Updates the curves with newly acquired data.
        /// </summary>
        public void UpdateData(List<float[]> curveData)
        {
            // The history shifts from the oldest slot to the newest. With nbTrace 3, slot 1 is
            // copied to slot 2 and then slot 0 to slot 1, so each copy reads a slot that has not
            // been overwritten yet. The horizontal axis range moves with its trace.
            for (int i = nbTrace - 1; i > 0; i--)
            {
                for (int j = 0; j < nbChannel; j++)
                {
                    curveCh[j][i].CopyDataFrom(curveCh[j][i - 1]);
                }

                curveXY[i].CopyDataFrom(curveXY[i - 1]);

                curveHAxis[i].Max = curveHAxis[i - 1].Max;
                curveHAxis[i].Min = curveHAxis[i - 1].Min;
            }

            // Slot 0 of every channel and the external curve are emptied before the new samples go
            // in.
            for (int i = 0; i < nbChannel; i++)
            {
                curveCh[i][0].ClearData();
            }

            curveExt.ClearData();

            // curveData holds one array per channel with the external input as the last element.
            // Every array is indexed up to the length of the first one.
            int dataLength = curveData[0].Length;//for some types of data (XY), there is 2Xnumber of declared points.
            for (int i = 0; i < dataLength; i++)
            {
                for (int j = 0; j < nbChannel; j++)
                {
                    // The sample index becomes the X value, so sample i is plotted at X = i.
                    curveCh[j][0].AddData(i, curveData[j][i]);
                }

                curveExt.AddData(i, curveData[curveData.Count - 1][i]);
            }
            // Once the data is in place, the axes and visibility are rebuilt, and then the cursors
            // are placed and their readouts recomputed.
            UpdateCurves();

            DisplayCursors();
            UpdateCursorsData();

            OscilloscopeSettings settings = Instrument.Current.GetSetting<OscilloscopeSettings>();
            // The coupling at acquisition time is kept with the data.
            couplingCh1 = settings.Ch1Coupling;
            couplingCh2 = settings.Ch2Coupling;
            UpdateOtherData();
            graphicPanel.Refresh();
        }

        /// <summary>
        /// Updates all the curves display.
        /// </summary>
        protected void UpdateCurves()
        {
            // Visibility is set first, so the per-kind updates work on curves that are already
            // shown or hidden.
            ActivateCurves();
            UpdateChannelCurves();
            UpdateXYCurves();
            UpdateMathCurves();
        }

        /// <summary>
        /// Updates the visibility of the curves according to the settings.
        /// </summary>
        protected void ActivateCurves()
        {
            OscilloscopeSettings settings = Instrument.Current.GetSetting<OscilloscopeSettings>();

            // Both counts as showing each memory.
            bool memory1Visible = settings.ViewMemories == OscilloscopeSettings.MemoriesDisplay.Memory1 || settings.ViewMemories == OscilloscopeSettings.MemoriesDisplay.Both;
            bool memory2Visible = settings.ViewMemories == OscilloscopeSettings.MemoriesDisplay.Memory2 || settings.ViewMemories == OscilloscopeSettings.MemoriesDisplay.Both;

            for (int i = 0; i < curveXY.Length; i++)
            {
                // The XY curves of every persistence slot are drawn only in XY format, and the
                // memory XY curves only when their memory is shown.
                curveXY[i].DoDraw = settings.Format == OscilloscopeSettings.FormatTypes.XY;
                curveM1XY[i].DoDraw = settings.Format == OscilloscopeSettings.FormatTypes.XY && memory1Visible;
                curveM2XY[i].DoDraw = settings.Format == OscilloscopeSettings.FormatTypes.XY && memory2Visible;
            }

            // chInput has nbChannel entries, and only the first two are taken from the settings.
            OnOff[] chInput = new OnOff[nbChannel];
            chInput[0] = settings.Ch1Input;
            chInput[1] = settings.Ch2Input;
            for (int i = 0; i < curveCh.Count; i++)
            {
                for (int j = 0; j < curveCh[i].Length; j++)
                {
                    // Every persistence slot of a channel gets the same visibility: Normal format,
                    // input On and ShowLastAcq On.
                    curveCh[i][j].DoDraw = settings.Format == OscilloscopeSettings.FormatTypes.Normal && chInput[i] == OnOff.On && settings.ShowLastAcq == OnOff.On;
                }

                // A memory channel is drawn only if that channel was on when the memory was
                // stored.
                curveM1Ch[i].DoDraw = settings.Format == OscilloscopeSettings.FormatTypes.Normal && memory1Visible && m1ChOn[i];
                curveM2Ch[i].DoDraw = settings.Format == OscilloscopeSettings.FormatTypes.Normal && memory2Visible && m2ChOn[i];
            }

            // The external curve's visibility is left as it is when IsExtInputVisible returns
            // false.
            if (IsExtInputVisible())
                curveExt.DoDraw = settings.Format == OscilloscopeSettings.FormatTypes.Normal && settings.ChEInput == OnOff.On;
            // A persistence value n enables math slots 0 to n, matching nbTrace = n+1. Higher
            // slots are not touched here.
            for (int i = 0; i <= (int)settings.Persistence; i++)
            {
                curveMath[i].DoDraw = settings.Format == OscilloscopeSettings.FormatTypes.Normal && settings.ChMath != OscilloscopeSettings.ChannelMath.None;
            }
        }

        /// <summary>
        /// Updates the XY curves according to the settings.
        /// </summary>
        protected void UpdateXYCurves()
        {
            float[][] curveXValues = new float[2][];
            float[][] curveM1XValues = new float[2][];
            float[][] curveM2XValues = new float[2][];
          
            OscilloscopeSettings settings = Instrument.Current.GetSetting<OscilloscopeSettings>();

            // In Normal format the XY curves and axes are left as they are.
            if (settings.Format == OscilloscopeSettings.FormatTypes.Normal)
                return;

            float graphicMinMax, minMax;

            // Only slot 0 of each XY curve is rebuilt, with dots of radius 1.
            curveXY[0].DotRadius = 1.0f;
            curveXY[0].ClearData();
            curveM1XY[0].DotRadius = 1.0f;
            curveM1XY[0].ClearData();
            curveM2XY[0].DotRadius = 1.0f;
            curveM2XY[0].ClearData();
            curveXValues[0] = new float[nbAcqPoints];
            curveXValues[1] = new float[nbAcqPoints];
            curveM1XValues[0] = new float[nbAcqPoints];
            curveM1XValues[1] = new float[nbAcqPoints];
            curveM2XValues[0] = new float[nbAcqPoints];
            curveM2XValues[1] = new float[nbAcqPoints];

            // Each point pairs the channel 1 value as X with the channel 2 value as Y at the same
            // sample index. This is done for the live data and for both memories.
            for (int i = 0; i < nbAcqPoints; i++)
            {
                curveXValues[0][i] = curveCh[0][0].GetYAtXPosition(i);
                curveXValues[1][i] = curveCh[1][0].GetYAtXPosition(i);
                curveXY[0].AddData(curveXValues[0][i], curveXValues[1][i]);

                curveM1XValues[0][i] = curveM1Ch[0].GetYAtXPosition(i);
                curveM1XValues[1][i] = curveM1Ch[1].GetYAtXPosition(i);
                curveM1XY[0].AddData(curveM1XValues[0][i], curveM1XValues[1][i]);

                curveM2XValues[0][i] = curveM2Ch[0].GetYAtXPosition(i);
                curveM2XValues[1][i] = curveM2Ch[1].GetYAtXPosition(i);
                curveM2XY[0].AddData(curveM2XValues[0][i], curveM2XValues[1][i]);
            }

            // The axis half-range is the scale times half the panel's span. For example, a span of
            // 10 and a Ch1ScaleValue of 0.5 give -2.5 to 2.5.
            graphicMinMax = graphicHAxis.Max - graphicHAxis.Min;
            curveHAxis[0].Min = -(settings.Ch1ScaleValue * graphicMinMax / 2);
            curveHAxis[0].Max = settings.Ch1ScaleValue * graphicMinMax / 2;

            graphicMinMax = graphicVAxis.Max - graphicVAxis.Min;
            curveVAxis[1].Min = -(settings.Ch2ScaleValue * graphicMinMax / 2);
            curveVAxis[1].Max = settings.Ch2ScaleValue * graphicMinMax / 2;
            

            // The position sets the fraction of the span that lies below zero. For example, a span
            // of 5 with position 0.25 gives -1.25 to 3.75, and position 0.5 keeps it centred.
            minMax = curveHAxis[0].Max - curveHAxis[0].Min;
            curveHAxis[0].Min = -(settings.Ch1PositionX * minMax);
            curveHAxis[0].Max = (1 - settings.Ch1PositionX) * minMax;
            minMax = curveVAxis[1].Max - curveVAxis[1].Min;
            curveVAxis[1].Min = -(settings.Ch2Position * minMax);
            curveVAxis[1].Max = (1 - settings.Ch2Position) * minMax;

            ///Memory Axis

            graphicMinMax = graphicHAxis.Max - graphicHAxis.Min;
            // The memory axes use the live scales but their own stored positions, so a stored XY
            // figure keeps its offset.
            curveHM1Axis.Min = -(settings.Ch1ScaleValue * graphicMinMax / 2);
            curveHM1Axis.Max = settings.Ch1ScaleValue * graphicMinMax / 2;

            graphicMinMax = graphicVAxis.Max - graphicVAxis.Min;
            curveVM1Axis[1].Min = -(settings.Ch2ScaleValue * graphicMinMax / 2);
            curveVM1Axis[1].Max = settings.Ch2ScaleValue * graphicMinMax / 2;

            minMax = curveHM1Axis.Max - curveHM1Axis.Min;
            curveHM1Axis.Min = -(settings.Ch1M1PositionX * minMax);
            curveHM1Axis.Max = (1 - settings.Ch1M1PositionX) * minMax;
            minMax = curveVM1Axis[1].Max - curveVM1Axis[1].Min;
            curveVM1Axis[1].Min = -(settings.Ch2M1Position * minMax);
            curveVM1Axis[1].Max = (1 - settings.Ch2M1Position) * minMax;


            graphicMinMax = graphicHAxis.Max - graphicHAxis.Min;
            curveHM2Axis.Min = -(settings.Ch1ScaleValue * graphicMinMax / 2);
            curveHM2Axis.Max = settings.Ch1ScaleValue * graphicMinMax / 2;

            graphicMinMax = graphicVAxis.Max - graphicVAxis.Min;
            curveVM2Axis[1].Min = -(settings.Ch2ScaleValue * graphicMinMax / 2);
            curveVM2Axis[1].Max = settings.Ch2ScaleValue * graphicMinMax / 2;

            minMax = curveHM2Axis.Max - curveHM2Axis.Min;
            curveHM2Axis.Min = -(settings.Ch1M2PositionX * minMax);
            curveHM2Axis.Max = (1 - settings.Ch1M2PositionX) * minMax;
            minMax = curveVM2Axis[1].Max - curveVM2Axis[1].Min;
            curveVM2Axis[1].Min = -(settings.Ch2M2Position * minMax);
            curveVM2Axis[1].Max = (1 - settings.Ch2M2Position) * minMax;
            
            // Invert negates both bounds, so -1.25 to 3.75 becomes 1.25 to -3.75 and the axis
            // direction flips. Only the live axes are inverted, not the memory axes.
            if (settings.Ch1Invert == OnOff.On)
            {
                curveHAxis[0].Min = -curveHAxis[0].Min;
                curveHAxis[0].Max = -curveHAxis[0].Max;
            }

            if (settings.Ch2Invert == OnOff.On)
            {
                curveVAxis[1].Min = -curveVAxis[1].Min;
                curveVAxis[1].Max = -curveVAxis[1].Max;
            }
        }
    }
}
