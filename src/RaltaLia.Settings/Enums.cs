namespace RaltaLia.Settings
{
    /// <summary>
    /// Off must stay 0: fields start at Off, and writing Off into another enum selects its first
    /// member (Normal, None).
    /// </summary>
    public enum OnOff
    {
        [Translation(Translator.OwnStrings, "Off")] Off = 0,
        [Translation(Translator.OwnStrings, "On")] On = 1
    }

    public enum AcDc
    {
        [Translation(Translator.OwnStrings, "AC")] Ac = 0,
        [Translation(Translator.OwnStrings, "DC")] Dc = 1
    }
}
