using System;
using System.IO;
using System.Xml;

namespace Zallevia.Generic._1250
{
    /// <summary>
    /// Generic useful functions
    /// </summary>
    public static class GenericUtilities
    {

        #region CONSTS

        /// <summary>
        /// RaltaLia Application data path
        /// </summary>
        public const String Lvappdatapath = "\\Zallevia Didactic";

        /// <summary>
        /// Software  Application data path
        /// </summary>
        public const String Softappdatapath = "\\Virtual Instrument";

        /// <summary>
        /// Software UserData file name
        /// </summary>
        public const String Userdatafilename = "\\UserSettings.xml";

        #endregion CONSTS

        #region READ

        /// <summary>
        /// Retrieves the device connected under generic use
        /// </summary>
        /// <returns>ComboboxDevice</returns>
        public static String RetrieveConnectedDevice()
        {
            // A settings file just created empty by GetUserSettingsFilePath names no device. The
            // text is read by path, as Load(string) would take the path for a URL.
            string settingsText = File.ReadAllText(GetUserSettingsFilePath());
            if (settingsText.Length == 0)
                return "";
            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.LoadXml(settingsText);
            // Null when the root is not VirtualInstrumentSettings or it holds no Device child.
            return xmlDocument.SelectSingleNode("VirtualInstrumentSettings")?.SelectSingleNode("Device")?.InnerText;
        }

        #endregion READ

        /// <summary>
        /// Retrieves the Userdata path
        /// </summary>
        /// <returns>filepath</returns>
        public static String GetUserSettingsFilePath()
        {
            // Each folder level is created on its own, in order, so the file can be created after
            // them.
            var applicationFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + Lvappdatapath;
            if (!Directory.Exists(applicationFolderPath))
            {
                Directory.CreateDirectory(applicationFolderPath);
            }

            applicationFolderPath = applicationFolderPath + Softappdatapath;
            if (!Directory.Exists(applicationFolderPath))
            {
                Directory.CreateDirectory(applicationFolderPath);
            }

            applicationFolderPath = applicationFolderPath + Userdatafilename;
            if (!File.Exists(applicationFolderPath))
            {
                // Create returns an open stream; disposing it releases the handle so the same file
                // can be loaded right after. The new file is empty.
                File.Create(applicationFolderPath).Dispose();
            }

            return applicationFolderPath;
        }
    }
}
