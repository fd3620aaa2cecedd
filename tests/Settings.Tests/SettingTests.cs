using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Xml;
using RaltaLia.Settings;
using RaltaLia.SoftwareUpdaterUtility;
using Xunit;

namespace Settings.Tests
{
    public class SettingTests
    {
        /// <summary>
        /// Logs each SettingsChanged with the value seen and whether the sender is the settings
        /// object. WriteSetting and Changed also log, so the log shows the order of all three.
        /// </summary>
        private static SweepSettings NewLoggedSettings()
        {
            SweepSettings s = new SweepSettings();
            foreach (string name in new[] { "CentralFreq", "Format", "BackColor", "GridColor" })
                s[name].SettingsChanged += (sender, args) => s.Log.Add("changed " + args.Setting.Name + " " + args.Setting.Value + " " + (sender == s));
            s.Changed += (sender, args) => s.Log.Add("grid");
            return s;
        }

        [Fact]
        public void ValueIsConvertedClampedThenAnnouncedThenWritten()
        {
            SweepSettings s = NewLoggedSettings();

            // 5 * 4 is an int below the 100000 minimum. It is converted to long and clamped before
            // the event, as the logged 100000 shows.
            s["CentralFreq"].Value = 5 * 4;
            // An OnOff value given to a Mode property arrives as Mode.Normal. The log holds the
            // converted value, not the given one.
            s["Format"].Value = OnOff.Off;

            Assert.Equal(new[]
            {
                "changed CentralFreq 100000 True", "write CentralFreq 100000", "grid",
                "changed Format Normal True", "write Format Normal", "grid"
            }, s.Log);
        }

        [Fact]
        public void LoadSettingsRestoresSavedSchemeThroughItems()
        {
            SweepSettings s = NewLoggedSettings();
            s.SaveSettings(1);
            // Setting the property directly and saving log nothing. Only the reload of scheme 1
            // goes through the items, and it logs BackColor alone.
            s.BackColor = Color.White;
            s.SaveSettings(2);
            s.LoadSettings(1);

            Assert.Equal(Color.Black, s.BackColor);
            Assert.Equal(new[] { "changed BackColor Color [Black] True", "write BackColor Color [Black]", "grid" }, s.Log);
        }

        [Fact]
        public void UpdateServerAnswerLoadsAndEmptyFileGivesNull()
        {
            string path = Path.GetTempFileName();
            try
            {
                // GetTempFileName creates an empty file. LoadXml gives null for it rather than
                // throwing.
                Assert.Null(Setting.LoadXml(path, typeof(ServerResponseData)));

                File.WriteAllText(path, "<?xml version=\"1.0\"?><ServerResponseData><Answer>UpdateAvailable</Answer><DownloadLink>http://example.org/setup.exe</DownloadLink></ServerResponseData>");
                ServerResponseData answer = (ServerResponseData)Setting.LoadXml(path, typeof(ServerResponseData));

                Assert.Equal(AnswerId.UpdateAvailable, answer.Answer);
                Assert.Equal("http://example.org/setup.exe", answer.DownloadLink);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void SavedXmlHoldsOnlyTheSubclassProperties()
        {
            string path = Path.GetTempFileName();
            try
            {
                Setting.SaveXml(path, new ServerResponseData { Answer = AnswerId.NoUpdateAvailable });
                XmlDocument doc = new XmlDocument();
                doc.Load(path);

                Assert.Equal("NoUpdateAvailable", doc.SelectSingleNode("/ServerResponseData/Answer").InnerText);
                // Two child elements only: no member of the Setting base is written.
                Assert.Equal(2, doc.DocumentElement.ChildNodes.Count);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void GridTextsComeFromResourceOrFallBack()
        {
            PropertyDescriptorCollection props = TypeDescriptor.GetProperties(new SweepSettings());
            PropertyDescriptor speed = props["Speed"], freq = props["CentralFreq"];

            // Category texts are padded with U+200B. Trimming leaves the translated text, while
            // the untrimmed strings sort by the order number in the attribute.
            Assert.Equal(new[] { "Speed", "Timing", "Speed of the sweep" }, new[] { speed.DisplayName, speed.Category.Trim('\u200B'), speed.Description });
            // NoSuchName is missing from the resource, so the display name falls back to the
            // property name.
            Assert.Equal(new[] { "CentralFreq", "Other" }, new[] { freq.DisplayName, freq.Category.Trim('\u200B') });
            Assert.True(string.Compare(freq.Category, speed.Category, StringComparison.CurrentCulture) < 0, "category order 5 before 10");
            // _50_mV names a missing key and gets a text built from its name. Fast has no
            // attribute and keeps its name.
            Assert.Equal(new[] { "Slow sweep", "50 mV", "Fast" }, new[] { Speed.Slow.GetTranslatedText(), Speed._50_mV.GetTranslatedText(), EnumLocalization.GetTranslatedText(Speed.Fast) });
        }

        [Fact]
        public void DropDownOffersAllowedValuesAndParsesTexts()
        {
            SweepSettings s = new SweepSettings();
            // The duplicate Fast is offered once, and the values come out in enum order rather
            // than list order.
            s["Speed"].AllowedEnumValues = new object[] { Speed.Fast, Speed.Slow, Speed.Fast };
            PropertyDescriptor speed = TypeDescriptor.GetProperties(s)["Speed"];
            ITypeDescriptorContext context = new Context(s, speed);

            Assert.Equal(new object[] { Speed.Slow, Speed.Fast }, speed.Converter.GetStandardValues(context).Cast<object>());
            // OldSlow and Slow both translate to "Slow sweep". Parsing that text gives Slow.
            Assert.Equal(Speed.Slow, speed.Converter.ConvertFrom(context, null, "Slow sweep"));
            // The bare enum name is accepted as well, even for a value outside the allowed list.
            Assert.Equal(Speed._50_mV, speed.Converter.ConvertFrom(context, null, "_50_mV"));
        }

        [Fact]
        public void NumberTextUsesFormatAndIsClampedWhenTyped()
        {
            SweepSettings s = new SweepSettings();
            PropertyDescriptor freq = TypeDescriptor.GetProperties(s)["CentralFreq"];
            ITypeDescriptorContext context = new Context(s, freq);

            // The "### ### ###" format from the Validation attribute groups digits by spaces.
            Assert.Equal("1 250 000", freq.Converter.ConvertToString(context, System.Globalization.CultureInfo.InvariantCulture, 1250000L));
            // Spaces and a comma decimal part are accepted when parsing.
            Assert.Equal(2500000L, freq.Converter.ConvertFrom(context, null, "2 500 000,0"));
            // A typed value below the minimum is clamped to 100000.
            Assert.Equal(100000L, freq.Converter.ConvertFrom(context, null, "12"));
        }

        /// <summary>
        /// Just enough context for the converters: instance and descriptor, with no container and
        /// no services.
        /// </summary>
        private class Context : ITypeDescriptorContext
        {
            public Context(object instance, PropertyDescriptor descriptor)
            {
                Instance = instance;
                PropertyDescriptor = descriptor;
            }

            public IContainer Container => null;
            public object Instance { get; }
            public PropertyDescriptor PropertyDescriptor { get; }
            public bool OnComponentChanging() => true;
            public void OnComponentChanged() { }
            public object GetService(Type serviceType) => null;
        }
    }
}
