namespace RaltaLia.Acq
{
    /// <summary>
    /// Kind of acquisition data. A dispatcher sends a capture to the buffers of the type its
    /// virtual controller was registered with (DA_*), and a data provider registers its buffer
    /// under the type of its LVAcqData, so each DA_* member shares its value with that data type.
    /// </summary>
    public enum LVAcqDataType
    {
        NONE = 0,
        DA_DYNAMIC = 1,
        DA_MULTIMETER = 2,
        INT_TYPE_MULTIMETER_STRUCT = DA_MULTIMETER,
        DA_OSCILLOSCOPE = 3,
        ALT_CONTINUOUS = DA_OSCILLOSCOPE,
        DA_SPEC_ANALYZER = 4,
        SpectrumAnalyzerVI = DA_SPEC_ANALYZER,
        CHANNEL012YYDW1 = 5,
        LVPreTrig = 6,
    }
}
