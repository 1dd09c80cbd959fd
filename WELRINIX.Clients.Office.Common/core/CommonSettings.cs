/*
 * Holds the process-wide environment choice in one shared settings object. Initialize replaces
 * that object, and reading Instance before any Initialize call creates one for Default.
 * ConfigurationName turns the stored environment into a configuration label.
 */
namespace WELRINIX.Clients.Office.Common
{
    public class CommonSettings
    {
        public enum EnvironmentEnum
        {
            Default,
            Development,
            Staging,
            Release
        }
        private static CommonSettings _instance;
        private EnvironmentEnum _environmentConfiguration;

        public static CommonSettings Instance
        {
            get
            {
                // A first read with no prior Initialize falls back to Default, whose
                // ConfigurationName is "Development".
                if (_instance == null)
                {
                    Initialize(EnvironmentEnum.Default);
                }
                return _instance;
            }
            protected set
            {
                _instance = value;
            }
        }


        private CommonSettings(EnvironmentEnum environment)
        {
            EnvironmentConfiguration = environment;
        }

        public static void Initialize(EnvironmentEnum environment)
        {
            // Each call discards the previous instance, so code still holding a reference to it
            // keeps the old environment.
            Instance = new CommonSettings(environment);
        }


        public CommonSettings.EnvironmentEnum EnvironmentConfiguration
        {
            get { return _environmentConfiguration; }
            set { _environmentConfiguration = value; }
        }

        public string ConfigurationName
        {
            get
            {
                // Release maps to "Production". Default, and any enum value not named here, map to
                // "Development".
                if (EnvironmentConfiguration == EnvironmentEnum.Development)
                    return "Development";
                else if (EnvironmentConfiguration == EnvironmentEnum.Staging)
                    return "Staging";
                else if (EnvironmentConfiguration == EnvironmentEnum.Release)
                    return "Production";
                else return "Development";
            }
        }

    }
}
