/*
 * Holds the drawing state of an oscilloscope display document and picks display scales from the
 * captured data. Each channel gets a list entry of NBR_TRACE_MAX_PERSISTENCE curve slots, plus its
 * own axes, triangle markers, cursors and selection flags. The constructor must run in order:
 * nbChannel is stored, InitializeComponent runs, CreateTraces sizes the arrays from nbChannel, and
 * InitTraces fills every slot. DoAutoScale reads the current OscilloscopeSettings and writes a
 * scale for Ch1 (or XY), Ch2 and Ext. Each scale comes from SelectOptimalScale, which measures the
 * min and max of the first curve slot and returns the smallest enum scale that fits the room
 * around the channel position.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using System.ComponentModel;
using RaltaLia.Settings;
using RaltaLia.Windows.Forms;

using System.Drawing;
using RaltaLia.App;

namespace RaltaLia.Instrument.IxbeRa
{
    public partial class OscilloscopeGraphicPanel : Document
    {
        protected bool isTriggered = false;
        protected bool posTraceCursorMathSelected = false;
        protected bool posTraceCursorExtSelected = false;
        /// <summary>
        /// Null until CreateTraces sizes it to nbChannel, and its elements stay null until
        /// InitTraces fills them; the same holds for the other per-channel arrays below.
        /// </summary>
        protected LVGraphicPointCurve[] curveM1Ch;
        protected LVGraphicPointCurve[] curveM2Ch;
        protected float posTrigM1 = 0;
        protected float posTrigM2 = 0;
        protected LVGraphicLinTriangleCursor[] graphicPosTrace;
        protected LVGraphicLinTriangleCursor[] graphicPosTraceM1;
        protected LVGraphicLinTriangleCursor[] graphicPosTraceM2;
        protected LVGraphicLinTriangleCursor graphicPosTraceMath;
        protected LVGraphicLinTriangleCursor graphicPosTraceExt;
        protected LVGraphicLinTriangleCursor graphicXCursor;
        protected LVGraphicLinTriangleCursor graphicXM1Cursor;
        protected LVGraphicLinTriangleCursor graphicXM2Cursor;
        protected LVGraphicLinTriangleCursor graphicTrigDelay;
        protected LVGraphicLinTriangleCursor graphicTrigLevel;
        protected LVGraphicCursor[] posTraceCursor;
        protected LVGraphicCursor[] posTraceCursorM1;
        protected LVGraphicCursor[] posTraceCursorM2;
        protected LVGraphicLinAxis[] curveVAxis;
        protected LVGraphicLinAxis[] curveVM1Axis;
        protected LVGraphicLinAxis[] curveVM2Axis;
        /// <summary>
        /// Parallel to posTraceCursor, indexed by channel; reset to false by InitTraces.
        /// </summary>
        protected bool[] posTraceCursorSelected;
        protected bool[] posTraceCursorM1Selected;
        protected bool[] posTraceCursorM2Selected;
        protected bool[] m1ChOn;
        protected bool[] m2ChOn;
        protected bool xCursorSelected = false;
        protected bool xM1CursorSelected = false;
        protected bool xM2CursorSelected = false;
        protected bool trigDelayCursorSelected = false;
        protected LVGraphicDrawable selectedCursor = null;
        protected bool trigLevelCursorSelected = false;
        protected bool preAcqTriggered = false;

        /// <summary>
        /// The default of 2 is overwritten by the constructor before any array is sized, so every
        /// per-channel length follows the constructor argument.
        /// </summary>
        protected int nbChannel = 2;
        /// <summary>
        /// One array of NBR_TRACE_MAX_PERSISTENCE curves per channel, so curveCh[channel][slot].
        /// SelectOptimalScale reads curveCh[1][0] for Ch2, which assumes at least two channels.
        /// </summary>
        protected List<LVGraphicPointCurve[]> curveCh = new List<LVGraphicPointCurve[]>();

        protected LVGraphicLinAxis curveVMathAxis = new LVGraphicLinAxis();
        protected LVGraphicLinAxis curveHM1Axis = new LVGraphicLinAxis();
        protected LVGraphicLinAxis curveHM2Axis = new LVGraphicLinAxis();

        protected LVGraphicPointCurve curveExt = new LVGraphicPointCurve();
        /// <summary>
        /// This array is replaced in CreateTraces with a new one of the same length, and that one
        /// is filled by InitTraces.
        /// </summary>
        protected LVGraphicPointCurve[] curveMath = new LVGraphicPointCurve[NBR_TRACE_MAX_PERSISTENCE];
        protected LVGraphicCenterLinAxis graphicHAxis = new LVGraphicCenterLinAxis();
        protected LVGraphicCenterLinAxis graphicVAxis = new LVGraphicCenterLinAxis();

        protected LVGraphicCursor posTraceCursorMath = new LVGraphicCursor();
        protected LVGraphicCursor posTraceCursorExt = new LVGraphicCursor();

        protected int nbTrace = 1;
        protected int nbAcqPoints = 1000;
        protected int nbDisplayedPoints = 501;
        protected LVGraphicCursor verticalCursor1 = new LVGraphicCursor();
        protected LVGraphicCursor verticalCursor2 = new LVGraphicCursor();
        protected LVGraphicCursor horizontalCursor1 = new LVGraphicCursor();
        protected LVGraphicCursor horizontalCursor2 = new LVGraphicCursor();
        protected LVGraphicGrid graphicGrid = new LVGraphicGrid();
        protected LVGraphicPointCurve[] curveXY = new LVGraphicPointCurve[NBR_TRACE_MAX_PERSISTENCE];
        protected LVGraphicPointCurve[] curveM1XY = new LVGraphicPointCurve[NBR_TRACE_MAX_PERSISTENCE];
        protected LVGraphicPointCurve[] curveM2XY = new LVGraphicPointCurve[NBR_TRACE_MAX_PERSISTENCE];
        /// <summary>
        /// One horizontal axis per persistence slot, shared by all channels rather than kept per
        /// channel.
        /// </summary>
        protected LVGraphicLinAxis[] curveHAxis = new LVGraphicLinAxis[NBR_TRACE_MAX_PERSISTENCE];
        protected LVGraphicCursor trigDelayCursor = new LVGraphicCursor();
        protected LVGraphicCursor xCursor = new LVGraphicCursor();
        protected LVGraphicCursor xM1Cursor = new LVGraphicCursor();
        protected LVGraphicCursor xM2Cursor = new LVGraphicCursor();
        protected LVGraphicCursor trigLevelCursor = new LVGraphicCursor();

        public const float POS_TRACE_INIT = 0.5f;


        /// <summary>
        /// Chains to the two-channel constructor, so both share one initialization path.
        /// </summary>
        public OscilloscopeGraphicPanel() : this(2) { }

        public OscilloscopeGraphicPanel(int nbChannel)
        {
            // Must be assigned before CreateTraces, because every per-channel array length is read
            // from this field.
            this.nbChannel = nbChannel;
            InitializeComponent();
            CreateTraces();
            InitTraces();
        }
        
        // TXD Non traduisible
        protected void CreateTraces()
        {
            // Only allocates arrays; every reference element is null and every bool is false until
            // InitTraces runs, so drawing code must not run between the two calls.
            curveM1Ch = new LVGraphicPointCurve[nbChannel];
            curveM2Ch = new LVGraphicPointCurve[nbChannel];
            graphicPosTrace = new LVGraphicLinTriangleCursor[nbChannel];
            graphicPosTraceM1 = new LVGraphicLinTriangleCursor[nbChannel];
            graphicPosTraceM2 = new LVGraphicLinTriangleCursor[nbChannel];
            posTraceCursor = new LVGraphicCursor[nbChannel];
            posTraceCursorM1 = new LVGraphicCursor[nbChannel];
            posTraceCursorM2 = new LVGraphicCursor[nbChannel];
            posTraceCursorSelected = new bool[nbChannel];
            posTraceCursorM1Selected = new bool[nbChannel];
            posTraceCursorM2Selected = new bool[nbChannel];
            // Sized one larger than the channel count; InitTraces fills all nbChannel+1 entries.
            curveVAxis = new LVGraphicLinAxis[nbChannel+1];
            curveVM1Axis = new LVGraphicLinAxis[nbChannel];
            curveVM2Axis = new LVGraphicLinAxis[nbChannel];
            curveMath = new LVGraphicPointCurve[NBR_TRACE_MAX_PERSISTENCE];
            m1ChOn = new bool[nbChannel];
            m2ChOn = new bool[nbChannel];
        }

        // TXD Non traduisible
        protected void InitTraces()
        {
            // Clearing first lets InitTraces run again without appending extra channel entries, so
            // index i keeps matching channel i.
            curveCh.Clear();
            // Pre-allocate 16 traces components
            for (int i = 0; i < nbChannel; i++)
            {
                // The array is added before indexing curveCh[i], because the List indexer throws
                // for an entry that does not exist yet.
                curveCh.Add(new LVGraphicPointCurve[NBR_TRACE_MAX_PERSISTENCE]);
                for (int j = 0; j < NBR_TRACE_MAX_PERSISTENCE; j++)
                {
                    curveCh[i][j] = new LVGraphicPointCurve();
                }
            }

            // These per-slot objects are shared across channels, one per persistence slot.
            for (int i = 0; i < NBR_TRACE_MAX_PERSISTENCE; i++)
            {
                curveXY[i] = new LVGraphicPointCurve();
                curveM1XY[i] = new LVGraphicPointCurve();
                curveM2XY[i] = new LVGraphicPointCurve();
                curveHAxis[i] = new LVGraphicLinAxis();
                curveMath[i] = new LVGraphicPointCurve();
            }

            for (int i = 0; i < nbChannel+1; ++i)
            {
                curveVAxis[i] = new LVGraphicLinAxis();
            }

            for (int i = 0; i < nbChannel; ++i)
            {
                curveM1Ch[i] = new LVGraphicPointCurve();
                curveM2Ch[i] = new LVGraphicPointCurve();

                curveVM1Axis[i] = new LVGraphicLinAxis();
                curveVM2Axis[i] = new LVGraphicLinAxis();

                // All triangle markers in this method, per channel and single, are built with the
                // same (15, 7) arguments.
                graphicPosTrace[i] = new LVGraphicLinTriangleCursor(15, 7);
                graphicPosTraceM1[i] = new LVGraphicLinTriangleCursor(15, 7);
                graphicPosTraceM2[i] = new LVGraphicLinTriangleCursor(15, 7);

                posTraceCursor[i] = new LVGraphicCursor();
                posTraceCursorM1[i] = new LVGraphicCursor();
                posTraceCursorM2[i] = new LVGraphicCursor();
                // Explicit reset, so a repeated InitTraces call also clears selections left from
                // earlier use.
                posTraceCursorSelected[i] = false;
                posTraceCursorM1Selected[i] = false;
                posTraceCursorM2Selected[i] = false;

                m1ChOn[i] = false;
                m2ChOn[i] = false;
            }
            graphicPosTraceMath = new LVGraphicLinTriangleCursor(15, 7);
            graphicPosTraceExt = new LVGraphicLinTriangleCursor(15, 7);
            graphicXCursor = new LVGraphicLinTriangleCursor(15, 7);
            graphicXM1Cursor = new LVGraphicLinTriangleCursor(15, 7);
            graphicXM2Cursor = new LVGraphicLinTriangleCursor(15, 7);
            graphicTrigDelay = new LVGraphicLinTriangleCursor(15, 7);
            graphicTrigLevel = new LVGraphicLinTriangleCursor(15, 7);
        }

        readonly protected Point cursorTablePos = new Point(24, 50);

        // Persistence
        protected const int NBR_TRACE_MAX_PERSISTENCE = 16;
        // Cursors & Tables
        protected const int informationPanelHeight = 130;
        
        private AcDc couplingCh1;
        private AcDc couplingCh2;

        /// <summary>
        /// Applied only to the room above zero, so positive peaks keep a 1% margin while the room
        /// below zero is used in full.
        /// </summary>
        private const float TOLERANCE_SCALE_HIGH = 0.99f;

        protected const int ACTIVE = 0;
        private System.ComponentModel.IContainer components;

        //TXD Non traduisible
        public virtual void DoAutoScale()
        {
            // The settings are changed in place through their string keys, so each assignment is
            // written into the current settings object.
            OscilloscopeSettings settings = Instrument.Current.GetSetting<OscilloscopeSettings>();
            if (settings.Format == OscilloscopeSettings.FormatTypes.Normal)
            {
                settings["Ch1Scale"].Value = SelectOptimalScale(Curve.Ch1);
            }
            else
            {
                // In any format other than Normal, the Ch1 scale is fitted against the horizontal
                // axis through the XY branch.
                settings["Ch1Scale"].Value = SelectOptimalScale(Curve.XY);
            }
            settings["Ch2Scale"].Value = SelectOptimalScale(Curve.Ch2);
            // When the external input is not visible, SelectOptimalScale returns the first enum
            // value rather than measuring curveExt.
            settings["ChEScale"].Value = SelectOptimalScale(Curve.Ext);
        }


        /// <summary>
        /// Select the optimal (lowest allowed by channel) Scale for given Curve 
        /// </summary>
        /// <param name="channel">Channel to find optimal scale for</param>
        /// <returns>The optimal Scale</returns>
        private OscilloscopeSettings.Scale SelectOptimalScale(Curve channel)
        {
            // The infinite starting values make the first sample replace both. With no data they
            // stay infinite: -infinity is below every finite bound, so the first allowed scale is
            // returned.
            float dataMax = float.NegativeInfinity;
            float dataMin = float.PositiveInfinity;
            float yAvailableAboveZero = 0;
            float yAvailableBelowZero = 0;
            LVGraphicPointCurve curve;
            float channelPosition;
            // Enum.GetValues returns the values sorted by magnitude, so the loop below tries
            // scales from smallest to largest and the first fit is the lowest.
            Array arrayOfValueForEnum = Enum.GetValues(typeof(OscilloscopeSettings.Scale));
            object[] allowedValues;
            OscilloscopeSettings settings = Instrument.Current.GetSetting<OscilloscopeSettings>();

            if (channel == Curve.Ch1)
            {
                curve = curveCh[0][0];
                channelPosition = settings.Ch1Position;
                // The room is the axis span split at the channel position. Example: with an axis
                // from -5 to 5 and a position of 0.3, the room above is 10*0.7 = 7 and below is
                // 10*0.3 = 3.
                yAvailableAboveZero = (graphicVAxis.Max - graphicVAxis.Min) * (1 - channelPosition);
                yAvailableBelowZero = (graphicVAxis.Max - graphicVAxis.Min) * channelPosition;
                allowedValues = settings["Ch1Scale"].AllowedEnumValues;

            }
            else if (channel == Curve.Ch2)
            {
                curve = curveCh[1][0];
                channelPosition = settings.Ch2Position;
                yAvailableAboveZero = (graphicVAxis.Max - graphicVAxis.Min) * (1 - channelPosition);
                yAvailableBelowZero = (graphicVAxis.Max - graphicVAxis.Min) * channelPosition;
                allowedValues = settings["Ch2Scale"].AllowedEnumValues;
            }
            else if (channel == Curve.Ext && IsExtInputVisible())
            {
                curve = curveExt;
                channelPosition = settings.ChEPostion;
                yAvailableAboveZero = (graphicVAxis.Max - graphicVAxis.Min) * (1 - channelPosition);
                yAvailableBelowZero = (graphicVAxis.Max - graphicVAxis.Min) * channelPosition;
                allowedValues = settings["ChEScale"].AllowedEnumValues;
            }
            else if (channel == Curve.XY)
            {
                curve = curveCh[0][0];
                channelPosition = settings.Ch1PositionX;
                yAvailableAboveZero = (graphicHAxis.Max - graphicHAxis.Min) * (1 - channelPosition);
                yAvailableBelowZero = (graphicHAxis.Max - graphicHAxis.Min) * channelPosition;
                allowedValues = settings["Ch1Scale"].AllowedEnumValues;
            }
            else
            {
                return (OscilloscopeSettings.Scale) arrayOfValueForEnum.GetValue(0);
            }

            // Each index i from 0 to Data.Count-1 is passed to GetYAtXPosition, and the min and
            // max are taken over those returned values.
            for (int i = 0; i < curve.Data.Count; ++i)
            {
                if (curve.GetYAtXPosition(i) > dataMax)
                {
                    dataMax = curve.GetYAtXPosition(i);
                }
                if (curve.GetYAtXPosition(i) < dataMin)
                {
                    dataMin = curve.GetYAtXPosition(i);
                }
            }

            for (int i = 0; i < arrayOfValueForEnum.Length; ++i)
            {
                // The enum's integer value, divided by 1000, scales the available room. Example: a
                // value of 500 with 7 above and 3 below fits when dataMax < 0.5*7*0.99 = 3.465 and
                // -dataMin < 0.5*3 = 1.5.
                int valueOfEnum = (int)arrayOfValueForEnum.GetValue(i);

                if ( (dataMax < (valueOfEnum / 1000.0f * yAvailableAboveZero * TOLERANCE_SCALE_HIGH)) && 
                    (-dataMin < (valueOfEnum / 1000.0f * yAvailableBelowZero)) )
                {
                    // An empty allowed list means every scale is accepted. A fitting scale that is
                    // not allowed is passed over, so the next larger one, which also fits, is tried.
                    if (allowedValues.Length == 0 || allowedValues.Contains((OscilloscopeSettings.Scale)arrayOfValueForEnum.GetValue(i)) )
                    {
                        return (OscilloscopeSettings.Scale)arrayOfValueForEnum.GetValue(i);
                    }
                }
            }

            // When no scale fits, the largest enum value is returned, whether or not it appears in
            // allowedValues.
            return (OscilloscopeSettings.Scale)arrayOfValueForEnum.GetValue(arrayOfValueForEnum.Length - 1);

        }

          #region Components
          /// <summary>
          /// These controls are protected fields, so subclasses of this panel can reach them
          /// directly.
          /// </summary>
          protected LVGraphicPanel graphicPanel;
          protected Label ch1DescLabel;
          protected Label ch2DescLabel;
          protected Label chEDescLabel;
          protected Label timeBaseDescLabel;
          protected Label trigStateLabel;
          protected Label trigSourceLabel;
          protected Label ch1TitleLabel;
          protected Label timeTitleLabel;
          protected Label ch2TitleLabel;
          protected Label cur1TitleLabel;
          protected Label cur2TitleLabel;
          protected Label diffTitleLabel;
          protected Label ch1C1Label;
          protected Label ch2C1Label;
          protected Label timeC1Label;
          protected Label timeC2Label;
          protected Label ch2C2Label;
          protected Label ch1C2Label;
          protected Label timeDiffLabel;
          protected Label ch2DiffLabel;
          protected Label ch1DiffLabel;
          protected Label ch2FreqLabel;
          protected Label ch1FreqLabel;
          protected Label ch2AvgLabel;
          protected Label ch1AvgLabel;
          protected Label ch2RmsLabel;
          protected Label ch1RmsLabel;
          protected Label freqTitleLabel;
          protected Label avgTitleLabel;
          protected Label rmsTitleLabel;
          protected Label ch1ScalingLabel;
          protected Label ch2ScalingLabel;
          #endregion
    }
}
