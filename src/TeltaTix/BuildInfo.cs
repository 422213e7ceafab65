/*
 * Plain holder of build details: a game version string, an internal integer version, and
 * per-platform URLs for version checks and app downloads.
 */
using GameFramework;

namespace TeltaTix
{
    public class BuildInfo
    {
        public BuildInfo()
        {
        }

        public string GameVersion
        {
            get;
            set;
        }

        /// <summary>
        /// Every property has a public setter and no validation, so any value, null strings
        /// included, is kept as set.
        /// </summary>
        public int InternalApplicationVersion
        {
            get;
            set;
        }

        public string CheckVersionUrl
        {
            get;
            set;
        }

        public string CheckVersionUrlIOS
        {
            get;
            set;
        }

        public string StandaloneAppUrl
        {
            get;
            set;
        }

        public string IosAppUrl
        {
            get;
            set;
        }

        public string AndroidAppUrl
        {
            get;
            set;
        }
    }
}
