namespace GooglePlayGames {
    // denotes the version of this plugin
    public class PluginVersion {
        // A constant that uniquely identifies the version of this plugin.
        public const int VersionInt = 2306;

        // A descriptive name that can be used for logging.
        public const string VersionString = "0.9.02";

        // The minimum expected version of play services.
        public const long MinGmsCoreVersionCode = 4452000;
    }
}
