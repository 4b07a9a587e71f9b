namespace GooglePlayGames
{
    /// <summary>
    /// Plugin version constants. VersionKey is VersionString's digits zero-padded, so 0.9.21 gives
    /// 00921.
    /// </summary>
    public class PluginVersion
    {
        /// <summary>
        /// C++ version key.
        /// </summary>
        public const string VersionKeyCPP = "00911";

        /// <summary>
        /// Unity 5.0.  We need to use different binaries to run under 5.0 than 4.6 and it turns
        /// out that some binaries like Drive SDK are unable to work in both the "java" and "native"
        /// form.
        /// </summary>
        public const string VersionKeyU5 = "00915";

        public const int VersionInt = 2337;
        public const string VersionString = "0.9.21";
        public const string VersionKey = "00921";
        public const int MinGmsCoreVersionCode = 0;
    }
}
