#region using


#endregion

namespace Nokia.Marvin.Utilities
{
    /// <summary>
    /// Provides general Marvin information such as file extensions and default paths.
    /// </summary>
    public sealed class MarvinInfo
    {
        /// <summary>
        /// Gets the release notes URL.
        /// </summary>
        /// <value>The release notes URL.</value>
        public static string ReleaseNotesUrl
        {
            get
            {
                return "https://trac.example/Marvin/wiki/MarvinReleaseNotes";
            }
        }


        /// <summary>
        /// Gets the offline file default path.
        /// </summary>
        /// <value>The offline file default path.</value>
        public static string OfflineFileDefaultPath
        {
            get
            {
                // Ends with a backslash, while OfflineDriverDefaultPath does not; code joining
                // file names onto these paths must allow for the difference.
                return @"c:\users\marvin\";
            }
        }

        /// <summary>
        /// Gets the offline file extension.
        /// </summary>
        /// <value>The offline file extension.</value>
        public static string OfflineFileExtension
        {
            get
            {
                // Includes the leading dot, which OfflineFileFilter relies on to build "*.ofl".
                return ".ofl";
            }
        }

        /// <summary>
        /// Gets the offline file filter.
        /// </summary>
        /// <value>The offline file filter.</value>
        public static string OfflineFileFilter
        {
            get
            {
                string offlineExt = MarvinInfo.OfflineFileExtension;
                // File dialog filter in "description|pattern" form, here "Marvin offline file
                // (*.ofl)|*.ofl".
                return "Marvin offline file (*" + offlineExt + ")|*" + offlineExt;
            }
        }

        /// <summary>
        /// Gets the offline driver default path.
        /// </summary>
        /// <value>The offline driver default path.</value>
        public static string OfflineDriverDefaultPath
        {
            get
            {
                return @"C:\Users\Marvin\Drivers";
            }
        }

        /// <summary>
        /// Gets the testplan file extension.
        /// </summary>
        /// <value>The testplan file extension.</value>
        public static string TestplanFileExtension
        {
            get
            {
                // Keeps the leading dot for the same reason as OfflineFileExtension.
                return ".tp";
            }
        }

        /// <summary>
        /// Gets the testplan file filter.
        /// </summary>
        /// <value>The testplan file filter.</value>
        public static string TestplanFileFilter
        {
            get
            {
                string testplanExt = MarvinInfo.TestplanFileExtension;
                // Same form as OfflineFileFilter: "Marvin testplan file (*.tp)|*.tp".
                return "Marvin testplan file (*" + testplanExt + ")|*" + testplanExt;
            }
        }

        
    }
}
