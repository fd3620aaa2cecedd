/*
 * Lets the user drag cursors and position handles on the oscilloscope display, and prints the
 * display and its measurement table. Each panel follows the same press, move, release order. The
 * press handler records what was hit in shared state, either the selection flags or
 * selectedCursor. The move handler acts only while that state is set and turns the pointer pixel
 * into an axis value. The release handler clears the state, and dragging a trace or trigger handle
 * also writes the new value into OscilloscopeSettings before curves and readouts are recomputed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Printing;


using RaltaLia.Windows.Forms;


namespace RaltaLia.Instrument.IxbeRa
{
    public partial class OscilloscopeGraphicPanel : App.Document
    {

        #region Graphic events

        /// <summary>
        /// Called when the bottom panel mouse button is released. Deselects the time cursors.
        /// </summary>
        private void OnBottomPanelMouseUp()
        {
            // Clears every time-cursor selection flag, so a later move on the bottom panel has
            // nothing to drag.
            trigDelayCursorSelected = false;
            xCursorSelected = false;

            xM1CursorSelected = false;
            xM2CursorSelected = false;

            // Hiding the four cursor lines is separate from deselecting them; the Refresh below
            // repaints the panel without them.
            trigDelayCursor.DoDraw = false;
            xCursor.DoDraw = false;
            xM1Cursor.DoDraw = false;
            xM2Cursor.DoDraw = false;

            Refresh();
        }

        /// <summary>
        /// On center panel pressed
        /// </summary>
        /// <param name="sender"></param>
        void OnCenterPanelMouseDown(object sender, int x, int y, LVGraphicDrawable[] obj)
        {
            // Settings are read again on each press, so a change of cursor mode takes effect at
            // the next click; in any mode other than the four tested below, a press does nothing
            // and selectedCursor keeps its previous value.
            OscilloscopeSettings oscSettings = Instrument.Current.GetSetting<OscilloscopeSettings>();

            // Move the horizontal cursor near a click
            if (oscSettings.Cursors == OscilloscopeSettings.CursorsDisplay.Horizontal || oscSettings.Cursors == OscilloscopeSettings.CursorsDisplay.BothH)
            {
                // Only a press that hits the grid moves a cursor, and the loop stops at the first
                // grid entry in obj. If no grid was hit, no cursor moves, but the readouts are
                // still recomputed and the panel redrawn.
                for (int i = 0; i < obj.Length; i++)
                {
                    if (obj.GetValue(i) is LVGraphicGrid)
                    {
                        // Converts the pointer's y pixel into a value on the vertical axis, the
                        // same unit the horizontal cursors' Position uses.
                        float hClikPosition = graphicVAxis.GetAxisDataFromImgData(y);
                        // Picks the nearer of the two cursors, and a tie goes to cursor 1 because
                        // of <=. Example: with cursors at 2 and 5, a click at 6 gives distances 4
                        // and 1, so cursor 2 is picked.
                        if (Math.Abs(hClikPosition - horizontalCursor1.Position) <= Math.Abs(hClikPosition - horizontalCursor2.Position))
                        {
                            selectedCursor = horizontalCursor1;
                        }
                        else
                        {
                            selectedCursor = horizontalCursor2;
                        }

                        // With Control held alone, both cursors move together; the test is exact
                        // equality, so Control plus Shift does not count. The other cursor shifts
                        // by the distance the picked one is about to travel and is then clamped to
                        // its own axis. Continuing the example, cursor 1 moves by 6 - 5 = 1 to 3,
                        // cursor 2 then lands on 6, and the gap stays 3 unless clamping shortened
                        // it.
                        if (ModifierKeys == Keys.Control)
                        {
                            if (selectedCursor == horizontalCursor2)
                            {
                                // This uses the picked cursor's old Position, so it has to run
                                // before the picked cursor is moved to the click below.
                                horizontalCursor1.Position += hClikPosition - horizontalCursor2.Position;
                                if (horizontalCursor1.Position > horizontalCursor1.Axis.Max)
                                {
                                    horizontalCursor1.Position = horizontalCursor1.Axis.Max;
                                }
                                if (horizontalCursor1.Position < horizontalCursor1.Axis.Min)
                                {
                                    horizontalCursor1.Position = horizontalCursor1.Axis.Min;
                                }
                            }
                            else if (selectedCursor == horizontalCursor1)
                            {
                                horizontalCursor2.Position += hClikPosition - horizontalCursor1.Position;
                                if (horizontalCursor2.Position > horizontalCursor2.Axis.Max)
                                {
                                    horizontalCursor2.Position = horizontalCursor2.Axis.Max;
                                }
                                if (horizontalCursor2.Position < horizontalCursor2.Axis.Min)
                                {
                                    horizontalCursor2.Position = horizontalCursor2.Axis.Min;
                                }
                            }

                        }

                        ((LVGraphicCursor)selectedCursor).Position = hClikPosition;
                        break;
                    }
                }

                // Recomputes the cursor readouts from the new positions before the repaint.
                UpdateCursorsData();
                Refresh();
            }
            else if (oscSettings.Cursors == OscilloscopeSettings.CursorsDisplay.Vertical || oscSettings.Cursors == OscilloscopeSettings.CursorsDisplay.BothV)
            {
                //Vertical
                for (int i = 0; i < obj.Length; i++)
                {
                    if (obj.GetValue(i) is LVGraphicGrid)
                    {
                        // Works like the horizontal branch, but uses the x pixel and the
                        // horizontal axis to move the vertical cursors.
                        float vClikPosition = graphicHAxis.GetAxisDataFromImgData(x);

                        // Nearer cursor wins, with ties going to vertical cursor 1.
                        if (Math.Abs(vClikPosition - verticalCursor1.Position) <= Math.Abs(vClikPosition - verticalCursor2.Position))
                        {
                            selectedCursor = verticalCursor1;
                        }
                        else
                        {
                            selectedCursor = verticalCursor2;
                        }

                        // Control alone drags the other vertical cursor by the same distance,
                        // which keeps the spacing unless an axis limit clamps it.
                        if (ModifierKeys == Keys.Control)
                        {
                            if (selectedCursor == verticalCursor2)
                            {
                                verticalCursor1.Position += vClikPosition - verticalCursor2.Position;
                                if (verticalCursor1.Position > verticalCursor1.Axis.Max)
                                {
                                    verticalCursor1.Position = verticalCursor1.Axis.Max;
                                }
                                if (verticalCursor1.Position < verticalCursor1.Axis.Min)
                                {
                                    verticalCursor1.Position = verticalCursor1.Axis.Min;
                                }
                            }
                            else if (selectedCursor == verticalCursor1)
                            {
                                verticalCursor2.Position += vClikPosition - verticalCursor1.Position;
                                if (verticalCursor2.Position > verticalCursor2.Axis.Max)
                                {
                                    verticalCursor2.Position = verticalCursor2.Axis.Max;
                                }
                                if (verticalCursor2.Position < verticalCursor2.Axis.Min)
                                {
                                    verticalCursor2.Position = verticalCursor2.Axis.Min;
                                }
                            }

                        }

                        ((LVGraphicCursor)selectedCursor).Position = vClikPosition;
                        break;
                    }
                }
                UpdateCursorsData();
                Refresh();
            }
        }

        /// <summary>
        /// On center panel mouse moved
        /// </summary>
        /// <param name="sender"></param>
        void OnCenterPanelMove(object sender, int x, int y)
        {
            // Settings are read on every move, so the branch taken follows the current cursor
            // mode.
            OscilloscopeSettings oscSettings = Instrument.Current.GetSetting<OscilloscopeSettings>();

            // Acts only between a center press that picked a cursor and the release that clears
            // selectedCursor; moving the mouse with no cursor picked does nothing.
            if (selectedCursor != null)
            {
                if (oscSettings.Cursors == OscilloscopeSettings.CursorsDisplay.Horizontal || oscSettings.Cursors == OscilloscopeSettings.CursorsDisplay.BothH)
                {
                    // The drag value is clamped to the vertical axis range, so dragging past the
                    // plot edge parks the cursor on that edge.
                    float hClikPosition = graphicVAxis.GetAxisDataFromImgData(y);

                    if (hClikPosition > graphicVAxis.Max)
                    {
                        hClikPosition = graphicVAxis.Max;
                    }
                    else if (hClikPosition < graphicVAxis.Min)
                    {
                        hClikPosition = graphicVAxis.Min;
                    }

                    // Control moves the pair as in the press handler. The other cursor shifts by
                    // the picked cursor's travel since the last move event, so repeated small
                    // moves keep the spacing while both cursors stay inside their axes.
                    if (ModifierKeys == Keys.Control)
                    {
                        if (selectedCursor == horizontalCursor2)
                        {
                            horizontalCursor1.Position += hClikPosition - horizontalCursor2.Position;
                            if (horizontalCursor1.Position > horizontalCursor1.Axis.Max)
                            {
                                horizontalCursor1.Position = horizontalCursor1.Axis.Max;
                            }
                            if (horizontalCursor1.Position < horizontalCursor1.Axis.Min)
                            {
                                horizontalCursor1.Position = horizontalCursor1.Axis.Min;
                            }
                        }
                        else if (selectedCursor == horizontalCursor1)
                        {
                            horizontalCursor2.Position += hClikPosition - horizontalCursor1.Position;
                            if (horizontalCursor2.Position > horizontalCursor2.Axis.Max)
                            {
                                horizontalCursor2.Position = horizontalCursor2.Axis.Max;
                            }
                            if (horizontalCursor2.Position < horizontalCursor2.Axis.Min)
                            {
                                horizontalCursor2.Position = horizontalCursor2.Axis.Min;
                            }
                        }

                    }

                    ((LVGraphicCursor)selectedCursor).Position = hClikPosition;
                }
                else if (oscSettings.Cursors == OscilloscopeSettings.CursorsDisplay.Vertical || oscSettings.Cursors == OscilloscopeSettings.CursorsDisplay.BothV)
                {
                    //Vertical
                    float vClikPosition = graphicHAxis.GetAxisDataFromImgData(x);
                    // Clamped to the horizontal axis range, so the vertical cursor stops at the
                    // left or right edge of the plot.
                    if (vClikPosition > graphicHAxis.Max)
                    {
                        vClikPosition = graphicHAxis.Max;
                    }
                    else if (vClikPosition < graphicHAxis.Min)
                    {
                        vClikPosition = graphicHAxis.Min;
                    }

                    // Same paired move as the horizontal branch, applied to the vertical cursors.
                    if (ModifierKeys == Keys.Control)
                    {
                        if (selectedCursor == verticalCursor2)
                        {
                            verticalCursor1.Position += vClikPosition - verticalCursor2.Position;
                            if (verticalCursor1.Position > verticalCursor1.Axis.Max)
                            {
                                verticalCursor1.Position = verticalCursor1.Axis.Max;
                            }
                            if (verticalCursor1.Position < verticalCursor1.Axis.Min)
                            {
                                verticalCursor1.Position = verticalCursor1.Axis.Min;
                            }
                        }
                        else if (selectedCursor == verticalCursor1)
                        {
                            verticalCursor2.Position += vClikPosition - verticalCursor1.Position;
                            if (verticalCursor2.Position > verticalCursor2.Axis.Max)
                            {
                                verticalCursor2.Position = verticalCursor2.Axis.Max;
                            }
                            if (verticalCursor2.Position < verticalCursor2.Axis.Min)
                            {
                                verticalCursor2.Position = verticalCursor2.Axis.Min;
                            }
                        }

                    }

                    ((LVGraphicCursor)selectedCursor).Position = vClikPosition;
                }
                // Runs after either branch, including when the mode has changed so that neither
                // branch moved anything.
                UpdateCursorsData();
                Refresh();
            }
        }

        /// <summary>
        /// On center panel mouse button has been released
        /// </summary>
        void OnCenterPanelMouseUp()
        {
           
            // Ends the drag, so later center moves are ignored until the next press picks a
            // cursor. No repaint is needed because nothing changed.
            selectedCursor = null;
        }



        /// <summary>
        /// On left pabe pressed
        /// </summary>
        /// <param name="sender"></param>
        void OnLeftPanelMouseDown(object sender, int x, int y, LVGraphicDrawable[] obj)
        {
            // Handles are tested in a fixed priority order: math, then the M2 handles, the M1
            // handles, the channel traces and finally the external input. Only a drawn handle
            // under the pointer counts, and the method returns on the first match, so overlapping
            // handles go to the earlier group. When nbChannel is zero, no handle can be selected.
            for (int i = 0; i < nbChannel; i++)
            {
                if ((graphicPosTraceMath.IsTargeted(x, y)) && graphicPosTraceMath.DoDraw)
                {
                    // Selecting a handle sets the flag that OnLeftPanelMove reads and turns on the
                    // matching cursor line, which stays visible until release.
                    posTraceCursorMathSelected = true;
                    posTraceCursorMath.DoDraw = true;
                    Refresh();
                    return;
                }
            }
            for (int i = 0; i < nbChannel; i++)
            {
                if ((graphicPosTraceM2[i].IsTargeted(x, y)) && graphicPosTraceM2[i].DoDraw)
                {
                    posTraceCursorM2Selected[i] = true;
                    posTraceCursorM2[i].DoDraw = true;
                    Refresh();
                    return;
                }
            }
            for (int i = 0; i < nbChannel; i++)
            {
                if ((graphicPosTraceM1[i].IsTargeted(x, y)) && graphicPosTraceM1[i].DoDraw)
                {
                    posTraceCursorM1Selected[i] = true;
                    posTraceCursorM1[i].DoDraw = true;
                    Refresh();
                    return;
                }
            }
            for (int i = 0; i < nbChannel; i++)
            {

                if ((graphicPosTrace[i].IsTargeted(x, y)) && graphicPosTrace[i].DoDraw)
                {
                    posTraceCursorSelected[i] = true;
                    posTraceCursor[i].DoDraw = true;
                    Refresh();
                    return;
                }
            }
            for (int i = 0; i < nbChannel; i++)
            {
                if ((graphicPosTraceExt.IsTargeted(x, y)) && graphicPosTraceExt.DoDraw)
                {
                    posTraceCursorExtSelected = true;
                    posTraceCursorExt.DoDraw = true;
                    Refresh();
                    return;
                }
            }
        }

        /// <summary>
        /// On left panel mouse moved
        /// </summary>
        /// <param name="sender"></param>
        #region OnLeftPanelMove
        void OnLeftPanelMove(object sender, int x, int y)
        {

            float curPos;
            float relPos = 0;
            LVGraphicLinTriangleCursor curSelTrace = null;
            LVGraphicCursor curGraTrace = null;

            // Finds the handle being dragged. The lowest channel with any flag set wins, and
            // within a channel the trace is checked before M1 and M2. A math or external selection
            // then overrides that choice.
            for (int i = 0; i < nbChannel; i++)
            {
                if (posTraceCursorSelected[i])
                {
                    curSelTrace = graphicPosTrace[i];
                    curGraTrace = posTraceCursor[i];
                    break;
                }
                else if (posTraceCursorM1Selected[i])
                {
                    curSelTrace = graphicPosTraceM1[i];
                    curGraTrace = posTraceCursorM1[i];
                    break;
                }
                else if (posTraceCursorM2Selected[i])
                {
                    curSelTrace = graphicPosTraceM2[i];
                    curGraTrace = posTraceCursorM2[i];
                    break;
                }
            }
            if (posTraceCursorMathSelected)
            {
                curSelTrace = graphicPosTraceMath;
                curGraTrace = posTraceCursorMath;
            }
            else if (posTraceCursorExtSelected)
            {
                curSelTrace = graphicPosTraceExt;
                curGraTrace = posTraceCursorExt;
            }

            // With nothing selected, the move is a plain hover and only the final Refresh runs.
            if (curSelTrace != null)
            {
                // The handle moves along its own axis: the y pixel becomes an axis value, clamped
                // to that axis's range.
                curPos = curSelTrace.MoveabledAxis.GetAxisDataFromImgData(y);
                if (curPos > curSelTrace.MoveabledAxis.Max)
                {
                    curPos = curSelTrace.MoveabledAxis.Max;
                }
                else if (curPos < curSelTrace.MoveabledAxis.Min)
                {
                    curPos = curSelTrace.MoveabledAxis.Min;
                }
                curSelTrace.MoveabledPos = curPos;

                // The matching cursor line follows the handle, so the level stays visible while
                // dragging.
                curGraTrace.Position = curSelTrace.MoveabledPos;
                // The stored position is the handle's distance from the axis minimum divided by the
                // axis span. For example, a position of 4 on an axis from 0 to 8 stores (4 - 0) / 8
                // = 0.5.
                relPos = (curSelTrace.MoveabledPos - curSelTrace.MoveabledAxis.Min) / (curSelTrace.MoveabledAxis.Max - curSelTrace.MoveabledAxis.Min);

                // The fraction is valid only when the axis Max differs from its Min. Because
                // curPos is clamped, the fraction lies between 0 and 1, and StoreTracePosition
                // saves it rather than the raw axis value.
                StoreTracePosition(curSelTrace, relPos);

                // All three updates run on every drag step, so curves, cursor readouts and the
                // trigger marker are recomputed from the new handle position before the repaint.
                UpdateCurves();
                UpdateCursorsData();
                UpdateTrigLevelPosition();
            }

            Refresh();

        }
        #endregion


        /// <summary>
        /// On left panel mouse button has been released
        /// </summary>
        void OnLeftPanelMouseUp()
        {
            // Clears every left-panel selection and hides every handle line, whatever was
            // selected. With nothing selected, a release only repaints.
            for (int i = 0; i < nbChannel; i++)
            {
                posTraceCursorSelected[i] = false;
                posTraceCursorM1Selected[i] = false;
                posTraceCursorM2Selected[i] = false;

                posTraceCursor[i].DoDraw = false;
                posTraceCursorM1[i].DoDraw = false;
                posTraceCursorM2[i].DoDraw = false;
            }

            posTraceCursorMathSelected = false;
            posTraceCursorExtSelected = false;
            posTraceCursorMath.DoDraw = false;
            posTraceCursorExt.DoDraw = false;

            Refresh();
        }

        /// <summary>
        /// On right pabe pressed
        /// </summary>
        /// <param name="sender"></param>
        void OnRightPanelMouseDown(object sender, int x, int y, LVGraphicDrawable[] obj)
        {
            // Selects the trigger level handle only when it is drawn and under the pointer;
            // otherwise nothing changes and no repaint happens.
            if ((graphicTrigLevel.IsTargeted(x, y)) && graphicTrigLevel.DoDraw)
            {
                trigLevelCursorSelected = true;
                trigLevelCursor.DoDraw = true;
                Refresh();
            }
        }

        /// <summary>
        /// On right panel mouse moved
        /// </summary>
        /// <param name="sender"></param>
        void OnRightPanelMove(object sender, int x, int y)
        {
            float trigLevelPosition;

            OscilloscopeSettings oscSettings = Instrument.Current.GetSetting<OscilloscopeSettings>();
            OscilloscopeColorSettings oscColSettings = Instrument.Current.GetSetting<OscilloscopeColorSettings>();

            if (trigLevelCursorSelected)
            {
                // The y pixel becomes a value on the handle's own axis, clamped to that axis's
                // range.
                trigLevelPosition = graphicTrigLevel.MoveabledAxis.GetAxisDataFromImgData(y);
                if (trigLevelPosition > graphicTrigLevel.MoveabledAxis.Max)
                {
                    trigLevelPosition = graphicTrigLevel.MoveabledAxis.Max;
                }
                else if (trigLevelPosition < graphicTrigLevel.MoveabledAxis.Min)
                {
                    trigLevelPosition = graphicTrigLevel.MoveabledAxis.Min;
                }

                // The handle position is stored first, because the settings value below is derived
                // from MoveabledPos rather than from the local variable.
                graphicTrigLevel.MoveabledPos = trigLevelPosition;
                trigLevelCursor.Position = graphicTrigLevel.MoveabledPos;

                // Sets the handle to the axis color on every drag step.
                graphicTrigLevel.ItemColor = oscColSettings.AxisColor;

                // External trigger source uses the channel 1 axis for scaling
                OscilloscopeSettings.Source trigSource = oscSettings.TrigSource;
                if (trigSource == OscilloscopeSettings.Source.Ext)
                {
                    trigSource = OscilloscopeSettings.Source.Ch1;
                }

                // Maps the handle onto the source channel's vertical axis. MoveabledPos divided by
                // the handle axis span gives a fraction, which then scales the channel span and is
                // offset by the channel minimum. Example: with a handle axis from 0 to 10, a
                // handle at 5 and a channel axis from -4 to 4, the result is 5 / 10 * 8 - 4 = 0.
                // The source enum value is used directly as the curveVAxis index.
                oscSettings["TrigLevel"].Value = (float)((graphicTrigLevel.MoveabledPos / (graphicTrigLevel.MoveabledAxis.Max - graphicTrigLevel.MoveabledAxis.Min))
                    * (curveVAxis[(int)trigSource].Max - curveVAxis[(int)trigSource].Min) + curveVAxis[(int)trigSource].Min);


                // Recomputes curves, readouts and the trigger marker from the new level before
                // repainting.
                UpdateCurves();
                UpdateCursorsData();
                UpdateTrigLevelPosition();
                Refresh();

            }
        }

        /// <summary>
        /// On right panel mouse button has been released
        /// </summary>
        void OnRightPanelMouseUp()
        {
            // Ends the trigger drag and hides the level line; later right-panel moves do nothing
            // until the next press.
            trigLevelCursorSelected = false;
            trigLevelCursor.DoDraw = false;
            Refresh();
        }

        #endregion

        /// <summary>
        /// Store trace position in settings depending on the trace (so the settings manager
        /// can restore it next time).
        /// </summary>
        /// <param name="cursorSel">Cursor of the trace</param>
        /// <param name="posTrace">Position of the trace</param>
        protected virtual void StoreTracePosition(LVGraphicLinTriangleCursor cursorSel, float posTrace)
        {
            // Matches the handle by reference against the stored handle objects. Index 0 maps to
            // the Ch1 entries and index 1 to the Ch2 entries, and only those two indices are
            // mapped. The two channel traces are written through the string indexer and the other
            // handles through properties. A handle that matches none of them stores nothing.
            OscilloscopeSettings oscSettings = Instrument.Current.GetSetting<OscilloscopeSettings>();

            if (cursorSel == graphicPosTrace[0])
            {
                oscSettings["Ch1Position"].Value = posTrace;
            }
            else if (cursorSel == graphicPosTrace[1])
            {
                oscSettings["Ch2Position"].Value = posTrace;
            }
            else if (cursorSel == graphicPosTraceM1[0])
            {
                oscSettings.Ch1M1Position = posTrace;
            }
            else if (cursorSel == graphicPosTraceM1[1])
            {
                oscSettings.Ch2M1Position = posTrace;
            }
            else if (cursorSel == graphicPosTraceM2[0])
            {
                oscSettings.Ch1M2Position = posTrace;
            }
            else if (cursorSel == graphicPosTraceM2[1])
            {
                oscSettings.Ch2M2Position = posTrace;
            }
            else if (cursorSel == graphicPosTraceMath)
            {
                oscSettings.ChMathPosition = posTrace;
            }
            else if (cursorSel == graphicPosTraceExt)
            {
                oscSettings.ChEPostion = posTrace;
            }
        }

        /// <summary>
        /// Print a little graph showing values(cursors...)
        /// </summary>
        /// <param name="g">Graphic device</param>
        /// <param name="offset">Where to start to draw this graph on the device</param>
        public void PrintData(System.Drawing.Graphics g, Point offset)
        {
            // PRint table header
            int left = offset.X;
            // The table uses cells 90 wide and 33 high, and text is inset 9 right and 8 down from
            // each cell's corner. width and height must stay equal to colWidth and rowHeight, or
            // the text drifts away from the grid lines.
            int top = offset.Y;
            int left2 = offset.X + 9;
            int width = 90;
            int top2 = offset.Y + 8;
            int height = 33;

            int colWidth = 90;
            int rowHeight = 33;

            SolidBrush blackBrush = new SolidBrush(Color.Black);
            Pen blackPen = new Pen(Color.Black);
            // Both fonts are 12 point; the bold one is for titles and the regular one for values
            // and descriptions.
            Font normalFont = new Font("Microsoft Sans Serif", 12, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            Font boldFont = new Font("Microsoft Sans Serif", 12, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));

            // Print table
            g.DrawLine(blackPen, left, top, left + (colWidth) * 7, top);
            // The first four horizontal lines span all seven columns. The last one, which closes
            // the time row, spans only four, because the time row has just a title and three
            // values.
            g.DrawLine(blackPen, left, top + (rowHeight) * 1, left + (colWidth) * 7, top + (rowHeight) * 1);
            g.DrawLine(blackPen, left, top + (rowHeight) * 2, left + (colWidth) * 7, top + (rowHeight) * 2);
            g.DrawLine(blackPen, left, top + (rowHeight) * 3, left + (colWidth) * 7, top + (rowHeight) * 3);
            g.DrawLine(blackPen, left, top + (rowHeight) * 4, left + (colWidth) * 4, top + (rowHeight) * 4);

            // The vertical lines at columns 0 to 4 run through all four rows.
            g.DrawLine(blackPen, left, top, left, top + (rowHeight) * 4);
            g.DrawLine(blackPen, left + (colWidth) * 1, top, left + (colWidth) * 1, top + (rowHeight) * 4);
            g.DrawLine(blackPen, left + (colWidth) * 2, top, left + (colWidth) * 2, top + (rowHeight) * 4);
            g.DrawLine(blackPen, left + (colWidth) * 3, top, left + (colWidth) * 3, top + (rowHeight) * 4);
            g.DrawLine(blackPen, left + (colWidth) * 4, top, left + (colWidth) * 4, top + (rowHeight) * 4);
            // The lines at columns 5 to 7 stop at the third row, so the time row is boxed in only
            // over its four cells.
            g.DrawLine(blackPen, left + (colWidth) * 5, top, left + (colWidth) * 5, top + (rowHeight) * 3);
            g.DrawLine(blackPen, left + (colWidth) * 6, top, left + (colWidth) * 6, top + (rowHeight) * 3);
            g.DrawLine(blackPen, left + (colWidth) * 7, top, left + (colWidth) * 7, top + (rowHeight) * 3);



            // In the header row, the six title labels fill columns 1 to 6; column 0 is left empty
            // for the row titles below it.
            g.DrawString(cur1TitleLabel.Text, boldFont, blackBrush, left2 + width * 1, top2 + 0);
            g.DrawString(cur2TitleLabel.Text, boldFont, blackBrush, left2 + width * 2, top2 + 0);
            g.DrawString(diffTitleLabel.Text, boldFont, blackBrush, left2 + width * 3, top2 + 0);
            g.DrawString(rmsTitleLabel.Text, boldFont, blackBrush, left2 + width * 4, top2 + 0);
            g.DrawString(avgTitleLabel.Text, boldFont, blackBrush, left2 + width * 5, top2 + 0);
            g.DrawString(freqTitleLabel.Text, boldFont, blackBrush, left2 + width * 6, top2 + 0);
            // Row 1 holds the first channel's title and six values, in the same column order as
            // the headers.
            g.DrawString(ch1TitleLabel.Text, boldFont, blackBrush, left2, top2 + 1 * height);
            g.DrawString(ch1C1Label.Text, normalFont, blackBrush, left2 + width * 1, top2 + 1 * height);
            g.DrawString(ch1C2Label.Text, normalFont, blackBrush, left2 + width * 2, top2 + 1 * height);
            g.DrawString(ch1DiffLabel.Text, normalFont, blackBrush, left2 + width * 3, top2 + 1 * height);
            g.DrawString(ch1RmsLabel.Text, normalFont, blackBrush, left2 + width * 4, top2 + 1 * height);
            g.DrawString(ch1AvgLabel.Text, normalFont, blackBrush, left2 + width * 5, top2 + 1 * height);
            g.DrawString(ch1FreqLabel.Text, normalFont, blackBrush, left2 + width * 6, top2 + 1 * height);

            // Row 2 holds the second channel's title and six values.
            g.DrawString(ch2TitleLabel.Text, boldFont, blackBrush, left2, top2 + 2 * height);
            g.DrawString(ch2C1Label.Text, normalFont, blackBrush, left2 + width * 1, top2 + 2 * height);
            g.DrawString(ch2C2Label.Text, normalFont, blackBrush, left2 + width * 2, top2 + 2 * height);
            g.DrawString(ch2DiffLabel.Text, normalFont, blackBrush, left2 + width * 3, top2 + 2 * height);
            g.DrawString(ch2RmsLabel.Text, normalFont, blackBrush, left2 + width * 4, top2 + 2 * height);
            g.DrawString(ch2AvgLabel.Text, normalFont, blackBrush, left2 + width * 5, top2 + 2 * height);
            g.DrawString(ch2FreqLabel.Text, normalFont, blackBrush, left2 + width * 6, top2 + 2 * height);

            // Row 3 fills only the first four columns, matching the shorter grid lines drawn for
            // it.
            g.DrawString(timeTitleLabel.Text, boldFont, blackBrush, left2, top2 + 3 * height);
            g.DrawString(timeC1Label.Text, normalFont, blackBrush, left2 + width * 1, top2 + 3 * height);
            g.DrawString(timeC2Label.Text, normalFont, blackBrush, left2 + width * 2, top2 + 3 * height);
            g.DrawString(timeDiffLabel.Text, normalFont, blackBrush, left2 + width * 3, top2 + 3 * height);

            // The three description lines are placed at rows 4 to 6. Row 4 text starts at top + 8
            // + 132 = top + 140, just below the grid's bottom line at top + 132, so these lines
            // read as free text under the table.
            g.DrawString(timeBaseDescLabel.Text, normalFont, blackBrush, left2, top2 + 4 * height);
            g.DrawString(this.ch1DescLabel.Text, normalFont, blackBrush, left2, top2 + 5 * height);
            g.DrawString(this.ch2DescLabel.Text, normalFont, blackBrush, left2, top2 + 6 * height);

            // The pen, brush and fonts are created on each call and released here after all
            // drawing is finished.
            blackPen.Dispose();
            blackBrush.Dispose();
            normalFont.Dispose();
            boldFont.Dispose();
        }


        /// <summary>
        /// Print the scope graphic panel.
        /// </summary>
        /// <param name="e">Print page event args</param>
        /// <param name="offset">Where to start drawing the scope</param>
        /// <param name="dims">Dimension of the graphic section of the scope</param>
        public void PrintScopeGraphicPanel(PrintPageEventArgs e, Point offset, Size dims)
        {
            // Resets the world transform to identity so that offset and dims are applied without
            // any scaling or translation left by earlier drawing on the page.
            e.Graphics.ResetTransform();

            // LVWindowsForm printing
               graphicPanel.Print(e.Graphics, offset, dims);
        }

        /// <summary>
        /// Formats floats to be displayed in the grid
        /// </summary>
        /// <param name="aDouble">Value to format</param>
        /// <returns>Formatted value</returns>
        protected virtual string CustomFormatFloat(double aDouble)
        {
            // Formats with exactly three decimals, so 1.2 becomes 1.200. The decimal separator
            // follows the current culture, and derived panels can override the method to change
            // the grid format.
            return aDouble.ToString("0.000");
        }


       

        /// <summary>
        /// A read returns the last accepted value. Writes are dropped while PreAcqTriggered is
        /// false, so PreAcqTriggered must be set to true first; clearing it later does not reset
        /// this value.
        /// </summary>
        public bool IsTriggered
        {
            set
            {
                // Update isTriggered only if preAcqTriggered is true
                if (preAcqTriggered == true)
                {
                    isTriggered = value;
                }
            }
            get
            {
                return isTriggered;
            }
        }

        /// <summary>
        /// Determines if the external input is visible
        /// </summary>
        /// <returns>True if visible</returns>
        protected bool IsExtInputVisible()
        {
            // Reports whether the external input setting is shown, using its Visible flag rather
            // than its value.
            OscilloscopeSettings oscSettings = Instrument.Current.GetSetting<OscilloscopeSettings>();
            return oscSettings["ChEInput"].Visible;
        }

        /// <summary>
        /// Set/Get pre-acq trigger detection (used to detect trigger while still in pre-acquisition)
        /// </summary>
        public bool PreAcqTriggered
        {
            get
            {
                return preAcqTriggered;
            }
            // A plain store with no side effects; its value decides whether later writes to
            // IsTriggered are kept.
            set
            {
                preAcqTriggered = value;
            }
        }

        /// <summary>
        ///  Dispose method
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // components is disposed only on an explicit Dispose, not from a finalizer;
            // base.Dispose runs in both cases.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
