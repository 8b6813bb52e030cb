namespace GooglePlayGames
{
    /// <summary>Version number and constants for this version of the plugin.</summary>
    /// <remarks>
    /// When releasing a new version,
    /// remember to change the value of VersionInt and to update VersionString.
    /// </remarks>
    public class PluginVersion
    {
        /// <summary>Version number of this build, as an integer.</summary>
        public const int VersionInt = 2306;

        /// <summary>Version number of this build, as a string.</summary>
        public const string VersionString = "0.9.02";

        /// <summary>
        /// The minimum version code of com.google.android.gms:play-services jar
        /// required for the plugin to access features it needs.
        /// </summary>
        public const long MinGmsCoreVersionCode = 4452000;
    }
}
