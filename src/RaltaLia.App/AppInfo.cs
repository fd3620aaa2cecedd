using System;
using System.Drawing;
using System.Resources;

namespace RaltaLia.App
{
    /// <summary>
    /// An application offered by the selector: its type, image and localized name.
    /// </summary>
    public class AppInfo
    {
        private readonly ResourceManager resources;
        private readonly string nameResKey;

        public AppInfo(Type appType, Bitmap image, Type stringsType, string nameResKey)
        {
            AppType = appType;
            Image = image;
            resources = new ResourceManager(stringsType);
            this.nameResKey = nameResKey;
        }

        public Type AppType { get; }

        public Bitmap Image { get; }

        public string Name => resources.GetString(nameResKey);
    }

    /// <summary>
    /// The selector's answer: which application, and whether it runs without hardware.
    /// </summary>
    public class AppToStart
    {
        public AppToStart(AppInfo info, bool standAloneMode)
        {
            Info = info;
            StandAloneMode = standAloneMode;
        }

        public AppInfo Info { get; }

        public bool StandAloneMode { get; }
    }
}
