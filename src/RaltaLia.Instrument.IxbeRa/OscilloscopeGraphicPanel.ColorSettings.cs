/*
 * Recolours the oscilloscope panel whenever one of its colour settings changes, then repaints it.
 * A switch on the changed setting's name picks which group of controls and graphic items receives
 * the new colour: the background, axes, grid, cursors, live traces, memory traces, math, external
 * or XY curves. Where a marker draws text over a coloured item, the text colour is chosen as black
 * or white from that colour's brightness. The channel title labels follow a source's colour only
 * while the displayed data is that source. Setting names that match no case are ignored.
 */
using System.Drawing;
using System.Windows.Forms;
using RaltaLia.Instrument;
using RaltaLia.App;
using RaltaLia.Windows.Forms;
using RaltaLia.Settings;


namespace RaltaLia.Instrument.IxbeRa
{
    public partial class OscilloscopeGraphicPanel : RaltaLia.App.Document
    {
        /// <summary>
        /// Handles a setting-change event: args.Setting.Name selects the case and
        /// args.Setting.Value is unboxed to Color, so any matched setting whose value is not a
        /// Color throws InvalidCastException. Every case except an ExtColor change with the
        /// external input hidden ends with a single Refresh, so all assignments land before one
        /// repaint.
        /// </summary>
        private void OnColorSettingsChanged(object obj, SettingEventArgs args)
        {
            // Read once before the switch so the last-acquisition and memory cases can compare
            // CurrentData with their own source. It is fetched even for cases that never use it.
            OscilloscopeSettings settings = Instrument.Current.GetSetting<OscilloscopeSettings>();
            switch (args.Setting.Name)
            {
                // The background colour goes to the graphic panel, all five of its regions, the
                // document itself and each measurement, description and trigger label, so the
                // labels show no box of a different colour.
                case "BackColor":
                    graphicPanel.BackColor = (Color)args.Setting.Value;
                    graphicPanel.NorthPanelcolor = (Color)args.Setting.Value;
                    graphicPanel.SouthPanelcolor = (Color)args.Setting.Value;
                    graphicPanel.WestPanelcolor = (Color)args.Setting.Value;
                    graphicPanel.EastPanelcolor = (Color)args.Setting.Value;
                    graphicPanel.MainPanelcolor = (Color)args.Setting.Value;
                    this.BackColor = (Color)args.Setting.Value;
                    ch1TitleLabel.BackColor = (Color)args.Setting.Value;
                    ch2TitleLabel.BackColor = (Color)args.Setting.Value;
                    timeTitleLabel.BackColor = (Color)args.Setting.Value;
                    cur1TitleLabel.BackColor = (Color)args.Setting.Value;
                    ch1C1Label.BackColor = (Color)args.Setting.Value;
                    ch2C1Label.BackColor = (Color)args.Setting.Value;
                    timeC1Label.BackColor = (Color)args.Setting.Value;
                    cur2TitleLabel.BackColor = (Color)args.Setting.Value;
                    ch1C2Label.BackColor = (Color)args.Setting.Value;
                    ch2C2Label.BackColor = (Color)args.Setting.Value;
                    timeC2Label.BackColor = (Color)args.Setting.Value;
                    diffTitleLabel.BackColor = (Color)args.Setting.Value;
                    ch1DiffLabel.BackColor = (Color)args.Setting.Value;
                    ch2DiffLabel.BackColor = (Color)args.Setting.Value;
                    timeDiffLabel.BackColor = (Color)args.Setting.Value;
                    rmsTitleLabel.BackColor = (Color)args.Setting.Value;
                    ch1RmsLabel.BackColor = (Color)args.Setting.Value;
                    ch2RmsLabel.BackColor = (Color)args.Setting.Value;
                    avgTitleLabel.BackColor = (Color)args.Setting.Value;
                    ch1AvgLabel.BackColor = (Color)args.Setting.Value;
                    ch2AvgLabel.BackColor = (Color)args.Setting.Value;
                    freqTitleLabel.BackColor = (Color)args.Setting.Value;
                    ch1FreqLabel.BackColor = (Color)args.Setting.Value;
                    ch2FreqLabel.BackColor = (Color)args.Setting.Value;
                    ch1DescLabel.BackColor = (Color)args.Setting.Value;
                    ch2DescLabel.BackColor = (Color)args.Setting.Value;
                    chEDescLabel.BackColor = (Color)args.Setting.Value;
                    timeBaseDescLabel.BackColor = (Color)args.Setting.Value;
                    trigStateLabel.BackColor = (Color)args.Setting.Value;
                    trigSourceLabel.BackColor = (Color)args.Setting.Value;
                    this.Refresh();
                    break;
                // One axis colour drives the axes, both trigger markers and their cursors, and the
                // grid border. The grid lines themselves take GridColor instead.
                case "AxisColor":
                    Color axisColor = (Color)args.Setting.Value;   
                    // Sums the three 0 to 255 components (0 to 765) and uses black text above 381,
                    // about half the range. Yellow (255,255,0) sums to 510, so it gets black text.
                    // Dark blue (0,0,139) sums to 139, so it gets white. Mid grey (127,127,127)
                    // sums to exactly 381, which is not greater, so it gets white.
                    Color axisTextColor = (axisColor.R + axisColor.G + axisColor.B) > 381 ? Color.Black : Color.White;
                    graphicHAxis.ItemColor = axisColor;
                    graphicVAxis.ItemColor = axisColor;
                    graphicTrigLevel.ItemColor = axisColor;
                    graphicTrigLevel.TextColor = axisTextColor;
                    trigLevelCursor.ItemColor = axisColor;
                    graphicTrigDelay.ItemColor = axisColor;
                    graphicTrigDelay.TextColor = axisTextColor;
                    trigDelayCursor.ItemColor = axisColor;
                    graphicGrid.BorderColor = axisColor;
                    this.Refresh();
                    break;
                // Only the grid lines change here. The grid border was set by the AxisColor case.
                case "GridColor":
                    graphicGrid.ItemColor = (Color)args.Setting.Value;
                    this.Refresh();
                    break;
                // This case sets no cursor item's ItemColor itself. It calls DisplayCursors first
                // and then colours only the cursor 1 title label's text.
                case "Cursor1Color":
                    DisplayCursors();
                    cur1TitleLabel.ForeColor = (Color)args.Setting.Value;
                    this.Refresh();
                    break;
                // Same handling as Cursor1Color, for the cursor 2 title label.
                case "Cursor2Color":
                    DisplayCursors();
                    cur2TitleLabel.ForeColor = (Color)args.Setting.Value;
                    this.Refresh();
                    break;
                case "LastAcq1Color":
                    Color ch1Color = (Color)args.Setting.Value;
                    Color ch1TextColor = (ch1Color.R + ch1Color.G + ch1Color.B) > 381 ? Color.Black : Color.White;
                    // Channel 1 is index 0 of curveCh, and every one of its
                    // NBR_TRACE_MAX_PERSISTENCE persistence traces gets both line and dot colour,
                    // so older traces match the newest.
                    for (int i = 0; i < NBR_TRACE_MAX_PERSISTENCE; ++i)
                    {
                        curveCh[0][i].ItemColor = ch1Color;
                        curveCh[0][i].DotColor = ch1Color;
                    }
                    graphicPosTrace[0].ItemColor = ch1Color;
                    graphicPosTrace[0].TextColor = ch1TextColor;
                    posTraceCursor[0].ItemColor = ch1Color;
                    // The X cursor and its marker follow the channel 1 colour only. The channel 2
                    // case has no matching cursor assignments.
                    graphicXCursor.ItemColor = ch1Color;
                    graphicXCursor.TextColor = ch1TextColor;
                    xCursor.ItemColor = ch1Color;
                    ch1DescLabel.ForeColor = ch1Color;
                    // The shared channel 1 title label is recoloured only while the last
                    // acquisition is displayed. Otherwise it keeps its present colour, which may
                    // belong to a memory.
                    if (settings.CurrentData == OscilloscopeSettings.CurrentDisplayData.LastAcquisition)
                    {
                        ch1TitleLabel.ForeColor = ch1Color;
                    }
                    this.Refresh();
                    break;
                case "LastAcq2Color":
                    // Mirrors LastAcq1Color at index 1, without the X cursor items.
                    Color ch2Color = (Color)args.Setting.Value;
                    Color ch2TextColor = (ch2Color.R + ch2Color.G + ch2Color.B) > 381 ? Color.Black : Color.White;
                    for (int i = 0; i < NBR_TRACE_MAX_PERSISTENCE; ++i)
                    {
                        curveCh[1][i].ItemColor = ch2Color;
                        curveCh[1][i].DotColor = ch2Color;
                    }
                    graphicPosTrace[1].ItemColor = ch2Color;
                    graphicPosTrace[1].TextColor = ch2TextColor;
                    posTraceCursor[1].ItemColor = ch2Color;
                    ch2DescLabel.ForeColor = ch2Color;
                    if (settings.CurrentData == OscilloscopeSettings.CurrentDisplayData.LastAcquisition)
                    {
                        ch2TitleLabel.ForeColor = ch2Color;
                    }
                    this.Refresh();
                    break;
                // Memory 1 holds one curve per channel in curveM1Ch rather than a persistence
                // array. Its X cursor and marker follow channel 1, as the live X cursor does.
                case "Mem1Ch1Color":
                    Color mem1ch1Color = (Color)args.Setting.Value;
                    Color mem1ch1TextColor = (mem1ch1Color.R + mem1ch1Color.G + mem1ch1Color.B) > 381 ? Color.Black : Color.White;
                    curveM1Ch[0].ItemColor = mem1ch1Color;
                    curveM1Ch[0].DotColor = mem1ch1Color;
                    graphicPosTraceM1[0].ItemColor = mem1ch1Color;
                    graphicPosTraceM1[0].TextColor = mem1ch1TextColor;
                    posTraceCursorM1[0].ItemColor = mem1ch1Color;
                    graphicXM1Cursor.ItemColor = mem1ch1Color;
                    graphicXM1Cursor.TextColor = mem1ch1TextColor;
                    xM1Cursor.ItemColor = mem1ch1Color;
                    // The title label takes the memory colour only while Memory 1 is the displayed
                    // data.
                    if (settings.CurrentData == OscilloscopeSettings.CurrentDisplayData.Memory1)
                    {
                        ch1TitleLabel.ForeColor = mem1ch1Color;

                    }
                    // This runs after the display check, so the XY persistence traces are
                    // recoloured whichever data is on screen.
                    for (int i = 0; i < NBR_TRACE_MAX_PERSISTENCE; ++i)
                    {
                        curveM1XY[i].ItemColor = mem1ch1Color;
                        curveM1XY[i].DotColor = mem1ch1Color;
                    }
                    this.Refresh();

                    break;
                // The channel 2 memory cases touch neither an X cursor nor the XY curves; those
                // follow channel 1 alone.
                case "Mem1Ch2Color":
                    Color mem1ch2Color = (Color)args.Setting.Value;
                    Color mem1ch2TextColor = (mem1ch2Color.R + mem1ch2Color.G + mem1ch2Color.B) > 381 ? Color.Black : Color.White;
                    curveM1Ch[1].ItemColor = mem1ch2Color;
                    curveM1Ch[1].DotColor = mem1ch2Color;
                    graphicPosTraceM1[1].ItemColor = mem1ch2Color;
                    graphicPosTraceM1[1].TextColor = mem1ch2TextColor;
                    posTraceCursorM1[1].ItemColor = mem1ch2Color;
                    // Colours the channel 2 title label only when Memory 1 is displayed.
                    if (settings.CurrentData == OscilloscopeSettings.CurrentDisplayData.Memory1)
                    {
                        ch2TitleLabel.ForeColor = mem1ch2Color;
                    }
                    this.Refresh();
                    break;
                // Same pattern as Mem1Ch1Color, applied to the Memory 2 arrays and X cursor.
                case "Mem2Ch1Color":
                    Color mem2ch1Color = (Color)args.Setting.Value;
                    Color mem2ch1TextColor = (mem2ch1Color.R + mem2ch1Color.G + mem2ch1Color.B) > 381 ? Color.Black : Color.White;
                    curveM2Ch[0].ItemColor = mem2ch1Color;
                    curveM2Ch[0].DotColor = mem2ch1Color;
                    graphicPosTraceM2[0].ItemColor = mem2ch1Color;
                    graphicPosTraceM2[0].TextColor = mem2ch1TextColor;
                    posTraceCursorM2[0].ItemColor = mem2ch1Color;
                    graphicXM2Cursor.ItemColor = mem2ch1Color;
                    graphicXM2Cursor.TextColor = mem2ch1TextColor;
                    xM2Cursor.ItemColor = mem2ch1Color;
                    // The channel 1 title label changes only while Memory 2 is displayed.
                    if (settings.CurrentData == OscilloscopeSettings.CurrentDisplayData.Memory2)
                    {
                        ch1TitleLabel.ForeColor = mem2ch1Color;
                    }
                    // The Memory 2 channel 1 colour also drives every persistence trace of
                    // curveM2XY, as Memory 1 channel 1 does for curveM1XY.
                    for (int i = 0; i < NBR_TRACE_MAX_PERSISTENCE; ++i)
                    {
                        curveM2XY[i].ItemColor = mem2ch1Color;
                        curveM2XY[i].DotColor = mem2ch1Color;
                    }
                    this.Refresh();
                    break;
                case "Mem2Ch2Color":
                    Color mem2ch2Color = (Color)args.Setting.Value;
                    Color mem2ch2TextColor = (mem2ch2Color.R + mem2ch2Color.G + mem2ch2Color.B) > 381 ? Color.Black : Color.White;
                    curveM2Ch[1].ItemColor = mem2ch2Color;
                    curveM2Ch[1].DotColor = mem2ch2Color;
                    graphicPosTraceM2[1].ItemColor = mem2ch2Color;
                    graphicPosTraceM2[1].TextColor = mem2ch2TextColor;
                    posTraceCursorM2[1].ItemColor = mem2ch2Color;
                    // The channel 2 title label follows this colour only while Memory 2 is
                    // displayed.
                    if (settings.CurrentData == OscilloscopeSettings.CurrentDisplayData.Memory2)
                    {
                        ch2TitleLabel.ForeColor = mem2ch2Color;
                    }
                    this.Refresh();
                    break;
                // The math trace has persistence traces like the live channels but no title label,
                // so the displayed data is not checked.
                case "MathColor":
                    Color mathColor = (Color)args.Setting.Value;
                    Color mathTextColor = (mathColor.R + mathColor.G + mathColor.B) > 381 ? Color.Black : Color.White;
                    for (int i = 0; i < NBR_TRACE_MAX_PERSISTENCE; ++i)
                    {
                        curveMath[i].ItemColor = mathColor;
                        curveMath[i].DotColor = mathColor;
                    }
                    graphicPosTraceMath.ItemColor = mathColor;
                    graphicPosTraceMath.TextColor = mathTextColor;
                    posTraceCursorMath.ItemColor = mathColor;
                    this.Refresh();
                    break;
                case "ExtColor":
                    // The colour is applied only while the external input is visible. If it is
                    // hidden, nothing is assigned and no repaint happens, so the external items
                    // keep their earlier colour.
                    if (IsExtInputVisible())
                    {
                        Color extColor = (Color)args.Setting.Value;
                        // Uses the same brightness rule as the other markers, deciding the text
                        // colour on the external position marker.
                        Color extTextColor = (extColor.R + extColor.G + extColor.B) > 381 ? Color.Black : Color.White;
                        curveExt.ItemColor = extColor;
                        curveExt.DotColor = extColor;
                        graphicPosTraceExt.ItemColor = extColor;
                        graphicPosTraceExt.TextColor = extTextColor;
                        posTraceCursorExt.ItemColor = extColor;
                        this.Refresh();
                    }
                    break;
                // XY mode has no position marker here, so no text colour is computed; only the
                // line and dot colours of every XY persistence trace change.
                case "XyColor":
                    for (int i = 0; i < NBR_TRACE_MAX_PERSISTENCE; ++i)
                    {
                        // The setting value is cast again on each assignment instead of once
                        // before the loop; each cast yields the same Color.
                        curveXY[i].ItemColor = (Color)args.Setting.Value;
                        curveXY[i].DotColor = (Color)args.Setting.Value;
                    }
                    this.Refresh();
                    break;
            }       
        }

                


    }
}
