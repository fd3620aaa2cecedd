/*
 * Holds a server's reply to an update check as an AnswerId code plus a download link, both stored
 * properties with defaults.
 */
using RaltaLia.Settings;

namespace RaltaLia.SoftwareUpdaterUtility
{
    public enum AnswerId
    {
        UpdateAvailable,
        NoUpdateAvailable,
        SoftwareNotFound,
        InvalidSoftwareVersion,
        ServerError
    }
    
    public class ServerResponseData  : Setting
    {
        public AnswerId Answer
        {
            get
            {
                return answer;
            }
            set
            {
                answer = value;
            }
        }
        public string DownloadLink
        {
            get
            {
                return downloadLink;
            }
            set
            {
                downloadLink = value;
            }
        }

        /// <summary>
        /// Until Answer is set, it reads SoftwareNotFound.
        /// </summary>
        private AnswerId answer = AnswerId.SoftwareNotFound;
        /// <summary>
        /// Starts empty rather than null.
        /// </summary>
        private string downloadLink = "";
    }
}
