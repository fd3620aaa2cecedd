/*
 * Holds the multimeter's editable settings (meter type, coupling and one range list per meter
 * type) and pushes them to channel 3 of a generation controller. WriteSetting is the entry point.
 * For a changed setting name it updates which range settings are visible, then calls
 * SetCh3Coupling or SetCh3MaxAmplitude. Each of those fetches the controller from the current
 * instrument factory and writes only while the controller reports Is1250Connected. Range enums are
 * cast straight to MaxAmplitude, so their numeric values are what gets sent. On a 1250_20 device
 * the Define methods first swap the _1250_20_ entries for other entries of the same list.
 */
using System;
using System.ComponentModel;

using RaltaLia.Instrument;
using RaltaLia.Settings;
using RaltaLia.Acq;

using Zallevia.Generic._1250;
using RaltaLia.DalriVik.FunctionGenerator;


namespace RaltaLia.DalriVik.LVMultimeter
{
    /// <summary>
    /// Properties are reached through the base indexer by the same strings as their property names,
    /// so renaming a property also means changing the string literals in WriteAllSettings and
    /// WriteSetting.
    /// </summary>
    public class MultimeterSetting : Setting
    {
        /// <summary>
        /// Category numbers passed to TranslationAttribute: Coupling and the three range properties
        /// use 5, and Input uses 10.
        /// </summary>
        protected const int CATEGORY_MEASUREMENT = 5;
        protected const int CATEGORY_INPUT = 10;

        /// <summary>
        /// Resource base name shared by every Translation attribute here. Each attribute names its
        /// key with nameof, so a missing key fails at compile time rather than at run time.
        /// </summary>
        private const string STRINGS_RESOURCE = "RaltaLia.DalriVik.LVMultimeter.Resources.Translation.Strings";

        //CH3
        public enum MultimeterInputType { [Translation(STRINGS_RESOURCE, nameof(Resources.Translation.Strings.Voltmeter))]
                                          Voltmeter,
                                          [Translation(STRINGS_RESOURCE, nameof(Resources.Translation.Strings.Amperemeter))] 
                                          Amperemeter, 
                                          [Translation(STRINGS_RESOURCE, nameof(Resources.Translation.Strings.Ohmmeter))]
                                          Ohmmeter };

        /// <summary>
        /// Input has no initializer, so it starts at Voltmeter, the zero member, which matches its
        /// DefaultValue.
        /// </summary>
        [TranslationAttribute(STRINGS_RESOURCE, CATEGORY_INPUT, 
                                nameof(Resources.Translation.Strings.InputCategory), 
                                nameof(Resources.Translation.Strings.MeterType), 
                                nameof(Resources.Translation.Strings.InputDesc))]
        [DefaultValue(MultimeterInputType.Voltmeter)]
        [Localizable(true),
        Browsable(true),
        ReadOnly(false),
        TypeConverter(typeof(EnumerationConverter))]
        public MultimeterInputType Input { get; set; }


        /// <summary>
        /// Input is written first so visibility and both channel-3 values follow the current meter
        /// type. Each of the three range names then leads to the same SetCh3MaxAmplitude, which
        /// reads only the range of the current Input, so the ranges of the other meter types have
        /// no effect on the device.
        /// </summary>
        public override void WriteAllSettings()
        {
            WriteSetting("Input");
            WriteSetting("Coupling");
            WriteSetting("VoltRange");
            WriteSetting("OhmRange");
            WriteSetting("AmpRange");
        }

        public override void WriteSetting(string name)
        {
            // Without a factory no controller can be looked up, so the method returns before
            // touching visibility or the device. Names not listed in the switch are ignored as
            // well.
            if (Instrument.Instrument.Current.Factory == null)
            {
                return;
            }

            switch (name)
            {
                case "Input": 
                    // Coupling is hidden only for Ohmmeter, and exactly one range setting is
                    // shown. For example, Amperemeter shows Coupling and AmpRange and hides
                    // VoltRange and OhmRange.
                    this["Coupling"].Visible = ((MultimeterInputType)this["Input"].Value != MultimeterInputType.Ohmmeter);
                    this["VoltRange"].Visible = ((MultimeterInputType)this["Input"].Value == MultimeterInputType.Voltmeter);
                    this["OhmRange"].Visible = ((MultimeterInputType)this["Input"].Value == MultimeterInputType.Ohmmeter);
                    this["AmpRange"].Visible = ((MultimeterInputType)this["Input"].Value == MultimeterInputType.Amperemeter);
                    // Both channel-3 values are pushed here because the coupling code and the
                    // amplitude value both depend on the meter type.
                    SetCh3Coupling();
                    SetCh3MaxAmplitude();
                    break;
                case "Coupling":
                    SetCh3Coupling();
                    break;
                case "VoltRange":
                case "OhmRange":
                case "AmpRange":
                    SetCh3MaxAmplitude();
                    break;
            }
        }

        private void SetCh3Coupling()
        {
            // The controller is looked up again on every call under the "MultimeterVI" key. A null
            // result, or a controller whose Is1250Connected is false, leaves channel 3 unchanged.
            IGenericGenerationController generationController = (IGenericGenerationController)Instrument.Instrument.Current.Factory.GetMultipleInstanceOf("MultimeterVI", typeof(IGenericGenerationController));
            if (generationController != null)
            {
                if (generationController.Is1250Connected)
                {
                    switch (Input)
                    {
                        case MultimeterInputType.Voltmeter:
                            // Meter type and Coupling are combined into one device coupling code,
                            // e.g. Amperemeter with AC gives AC_Ampere. Ohmmeter sends Ohm
                            // whatever Coupling holds.
                            generationController.Ch3Coupling = (Coupling == CouplingType.AC) ? Zallevia.Generic._1250.Coupling.AC_Volt : Zallevia.Generic._1250.Coupling.DC_Volt;
                            break;
                        case MultimeterInputType.Amperemeter:
                            generationController.Ch3Coupling = (Coupling == CouplingType.AC) ? Zallevia.Generic._1250.Coupling.AC_Ampere : Zallevia.Generic._1250.Coupling.DC_Ampere;
                            break;
                        case MultimeterInputType.Ohmmeter:
                            generationController.Ch3Coupling = Zallevia.Generic._1250.Coupling.Ohm;
                            break;
                    }
                }
            }
        }

        private void SetCh3MaxAmplitude()
        {
            // Same lookup and connection check as SetCh3Coupling, repeated so this method can run
            // on its own after a range change.
            IGenericGenerationController generationController = (IGenericGenerationController)Instrument.Instrument.Current.Factory.GetMultipleInstanceOf("MultimeterVI", typeof(IGenericGenerationController));
            if (generationController != null)
            {
                if (generationController.Is1250Connected)
                {
                    switch (Input)
                    {
                        case MultimeterInputType.Voltmeter:
                            // Volt and amp ranges go through the device-dependent Define methods,
                            // while the ohm range below is cast directly.
                            generationController.Ch3MaxAmpl = DefineMaxAmplitudeEquivalence(VoltRange);
                            break;
                        case MultimeterInputType.Amperemeter:
                            generationController.Ch3MaxAmpl = DefineMaxAmplitudeAmperemeterRangeValue(AmpRange);
                            break;
                        case MultimeterInputType.Ohmmeter:
                            // No device check here: _1kOhm is 1000000 and goes out as
                            // (MaxAmplitude)1000000 whichever device is connected.
                            generationController.Ch3MaxAmpl = (MaxAmplitude)OhmRange;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Only Voltmeter and Amperemeter read this value. Ohmmeter ignores it, which is why
        /// WriteSetting hides it for that type.
        /// </summary>
        public enum CouplingType {
            [Translation(STRINGS_RESOURCE, nameof(Resources.Translation.Strings.AC))] AC = 0,
            [Translation(STRINGS_RESOURCE, nameof(Resources.Translation.Strings.DC))] DC = 1,
        }

        [TranslationAttribute(STRINGS_RESOURCE, CATEGORY_MEASUREMENT, 
                                nameof(Resources.Translation.Strings.MeasurementCategory),
                                nameof(Resources.Translation.Strings.CouplingType), 
                                nameof(Resources.Translation.Strings.CoupDesc))]
        [DefaultValue(CouplingType.DC)]
        [Localizable(true),
        Browsable(true),
        ReadOnly(false),
        TypeConverter(typeof(EnumerationConverter))]
        public CouplingType Coupling { get; set; } = CouplingType.DC;



        /// <summary>
        /// Entries prefixed _1250_20_ use the small values 1 to 100 and the others use 200 to
        /// 80000. Because each value is cast directly to MaxAmplitude, changing a number changes
        /// what the device receives, and two members sharing a value would clash as case labels in
        /// DefineMaxAmplitudeEquivalence.
        /// </summary>
        public enum VoltList {
            [Translation(STRINGS_RESOURCE, nameof(Resources.Translation.Strings._1250_20_100mV))] _1250_20_100mV = 1,
            [Translation(STRINGS_RESOURCE, nameof(Resources.Translation.Strings._1250_20_200mV))] _1250_20_200mV = 2,
            [Translation(STRINGS_RESOURCE, nameof(Resources.Translation.Strings._1250_20_500mV))] _1250_20_500mV = 5, 
            [Translation(STRINGS_RESOURCE, nameof(Resources.Translation.Strings._1250_20_1V))] _1250_20_1V = 10,
            [Translation(STRINGS_RESOURCE, nameof(Resources.Translation.Strings._1250_20_2V))] _1250_20_2V = 20,
            [Translation(STRINGS_RESOURCE, nameof(Resources.Translation.Strings._1250_20_5V))] _1250_20_5V = 50,
            [Translation(STRINGS_RESOURCE, nameof(Resources.Translation.Strings._1250_20_10V))] _1250_20_10V = 100,
            [Translation(STRINGS_RESOURCE, nameof(Resources.Translation.Strings._200mV))]       _200mV = 200,
            [Translation(STRINGS_RESOURCE, nameof(Resources.Translation.Strings._400mV))]       _400mV = 400,
            [Translation(STRINGS_RESOURCE, nameof(Resources.Translation.Strings._800mV))]       _800mV = 800,
            [Translation(STRINGS_RESOURCE, nameof(Resources.Translation.Strings._2V))]           _2V = 2000,
            [Translation(STRINGS_RESOURCE, nameof(Resources.Translation.Strings._4V))]           _4V = 4000,
            [Translation(STRINGS_RESOURCE, nameof(Resources.Translation.Strings._8V))]           _8V = 8000,
            [Translation(STRINGS_RESOURCE, nameof(Resources.Translation.Strings._20V))]          _20V = 20000,
            [Translation(STRINGS_RESOURCE, nameof(Resources.Translation.Strings._40V))]          _40V = 40000,
            [Translation(STRINGS_RESOURCE, nameof(Resources.Translation.Strings._80V))]          _80V = 80000,
        }

        [TranslationAttribute(STRINGS_RESOURCE, CATEGORY_MEASUREMENT, 
                                nameof(Resources.Translation.Strings.MeasurementCategory),
                                nameof(Resources.Translation.Strings.RangeType), 
                                nameof(Resources.Translation.Strings.VRangeDesc))]
        [DefaultValue(VoltList._2V)]
        [Localizable(true),
        Browsable(true),
        ReadOnly(false),
        TypeConverter(typeof(EnumerationConverter))]
        public VoltList VoltRange { get; set; } = VoltList._2V;



        /// <summary>
        /// The largest value, 2000000000, still fits the default int underlying type. A larger
        /// entry would not compile unless the enum's underlying type were changed.
        /// </summary>
        public enum OhmList { 
                                [Translation(STRINGS_RESOURCE, nameof(Resources.Translation.Strings._100Ohm))]     _100Ohm = 100000, 
                                [Translation(STRINGS_RESOURCE, nameof(Resources.Translation.Strings._200Ohm))]     _200Ohm = 200000, 
                                [Translation(STRINGS_RESOURCE, nameof(Resources.Translation.Strings._1kOhm))]     _1kOhm = 1000000, 
                                [Translation(STRINGS_RESOURCE, nameof(Resources.Translation.Strings._2kOhm))]     _2kOhm = 2000000, 
                                [Translation(STRINGS_RESOURCE, nameof(Resources.Translation.Strings._10kOhm))]    _10kOhm = 10000000, 
                                [Translation(STRINGS_RESOURCE, nameof(Resources.Translation.Strings._20kOhm))]    _20kOhm = 20000000, 
                                [Translation(STRINGS_RESOURCE, nameof(Resources.Translation.Strings._100kOhm))]   _100kOhm = 100000000, 
                                [Translation(STRINGS_RESOURCE, nameof(Resources.Translation.Strings._200kOhm))]   _200kOhm = 200000000, 
                                [Translation(STRINGS_RESOURCE, nameof(Resources.Translation.Strings._1MOhm))]     _1MOhm = 1000000000, 
                                [Translation(STRINGS_RESOURCE, nameof(Resources.Translation.Strings._2MOhm))]     _2MOhm = 2000000000 
        };

        [TranslationAttribute(STRINGS_RESOURCE, CATEGORY_MEASUREMENT, 
                                nameof(Resources.Translation.Strings.MeasurementCategory),
                                nameof(Resources.Translation.Strings.RangeType), 
                                nameof(Resources.Translation.Strings.ORangeDesc))]
        [DefaultValue(OhmList._1kOhm)]
        [Localizable(true),
        Browsable(true),
        ReadOnly(false),
        TypeConverter(typeof(EnumerationConverter))]
        public OhmList OhmRange { get; set; } = OhmList._1kOhm;




        /// <summary>
        /// Prefixed entries use 0 to 4 and the others use 20 to 400. _1250_20_10mA is 0, the
        /// default of the enum type, but AmpRange is initialized to _20mA.
        /// </summary>
        public enum AmpList {
            [Translation(STRINGS_RESOURCE, nameof(Resources.Translation.Strings._1250_20_10mA))]    _1250_20_10mA = 0,         
            [Translation(STRINGS_RESOURCE, nameof(Resources.Translation.Strings._1250_20_20mA))]    _1250_20_20mA = 1,
            [Translation(STRINGS_RESOURCE, nameof(Resources.Translation.Strings._1250_20_40mA))]    _1250_20_40mA = 2,
            [Translation(STRINGS_RESOURCE, nameof(Resources.Translation.Strings._1250_20_80mA))]    _1250_20_80mA = 3,
            [Translation(STRINGS_RESOURCE, nameof(Resources.Translation.Strings._1250_20_200mA))]   _1250_20_200mA = 4,
            [Translation(STRINGS_RESOURCE, nameof(Resources.Translation.Strings._20mA))]            _20mA = 20,
            [Translation(STRINGS_RESOURCE, nameof(Resources.Translation.Strings._40mA))]            _40mA = 40,
            [Translation(STRINGS_RESOURCE, nameof(Resources.Translation.Strings._80mA))]            _80mA = 80,
            [Translation(STRINGS_RESOURCE, nameof(Resources.Translation.Strings._200mA))]           _200mA = 200,
            [Translation(STRINGS_RESOURCE, nameof(Resources.Translation.Strings._400mA))]           _400mA = 400,
        };

        [TranslationAttribute(STRINGS_RESOURCE, CATEGORY_MEASUREMENT, 
                                nameof(Resources.Translation.Strings.MeasurementCategory),
                                nameof(Resources.Translation.Strings.RangeType), 
                                nameof(Resources.Translation.Strings.ARangeDesc))]
        [DefaultValue(AmpList._20mA)]
        [Localizable(true),
        Browsable(true),
        ReadOnly(false),
        TypeConverter(typeof(EnumerationConverter))]
        public AmpList AmpRange { get; set; } = AmpList._20mA;

        /// <summary>
        /// Compares the connected device's name with the enum name of Device1250_20 using ordinal,
        /// case-sensitive Equals. A name that differs only in case counts as a different device.
        /// </summary>
        private static bool Is1250_20CurrentConnectedDevice()
        {
            string currentlyConnectedDevice = GenericUtilities.RetrieveConnectedDevice();
            // The connected device is read afresh on each call, so both Define methods follow a
            // device change without any cached state.
            return currentlyConnectedDevice.Equals(FunctionGeneratorSettings.DeviceType.Device1250_20.ToString());
        }

        /// <summary>
        /// On any device other than 1250_20 the value is cast unchanged, prefixed entries included,
        /// so _1250_20_40mA goes out as 2. On a 1250_20 device each prefixed entry is first swapped
        /// for an unprefixed one: _1250_20_40mA (2) becomes _80mA (80). The switch has no default,
        /// so unprefixed entries such as _200mA pass through unchanged on every device.
        /// </summary>
        public MaxAmplitude DefineMaxAmplitudeAmperemeterRangeValue(AmpList ampRange)
        {
            if (!Is1250_20CurrentConnectedDevice())
            {
                return (MaxAmplitude)ampRange;
            }
            switch (ampRange)
            {
                case AmpList._1250_20_10mA:  ampRange = AmpList._20mA;   break;
                case AmpList._1250_20_20mA:  ampRange = AmpList._40mA;   break;                
                case AmpList._1250_20_40mA:  ampRange = AmpList._80mA;   break;                
                case AmpList._1250_20_80mA:  ampRange = AmpList._200mA;  break;  
                case AmpList._1250_20_200mA: ampRange = AmpList._400mA;  break;             
            }
            return (MaxAmplitude)ampRange;
        }

        /// <summary>
        /// Works like the amperemeter mapping. On a 1250_20 device _1250_20_1V (10) becomes _2V and
        /// is sent as 2000, while on other devices it is sent as 10. Unprefixed entries such as _8V
        /// (8000) reach the cast unchanged on every device.
        /// </summary>
        public MaxAmplitude DefineMaxAmplitudeEquivalence(VoltList voltRange)
        {
            if (!Is1250_20CurrentConnectedDevice())
            {
                return (MaxAmplitude)voltRange;
            }
            switch (voltRange)
            {
                case VoltList._1250_20_100mV:   voltRange = VoltList._200mV; break;
                case VoltList._1250_20_200mV:   voltRange = VoltList._400mV; break;
                case VoltList._1250_20_500mV:   voltRange = VoltList._800mV; break;             
                case VoltList._1250_20_1V:      voltRange = VoltList._2V;    break;                
                case VoltList._1250_20_2V:      voltRange = VoltList._4V;    break;                
                case VoltList._1250_20_5V:      voltRange = VoltList._8V;    break;                
                case VoltList._1250_20_10V:     voltRange = VoltList._20V;   break;
            }
            return (MaxAmplitude)voltRange;
        }
    }
}
