namespace WELRINIX.Clients.Office.Common.Models.Metadata
{
    /// <summary>
    /// The kinds of metadata the add-ins register providers for: user interface strings and
    /// menus, settings, and function descriptors. The other names are the ones callers use for
    /// the same kinds.
    /// </summary>
    public enum MetadataType
    {
        UserInterface = 0,
        Settings = 1,
        Functions = 2,

        // User interface strings, captions and menus
        Display = UserInterface,
        Caption = UserInterface,
        Text = UserInterface,
        Strings = UserInterface,
        Labels = UserInterface,
        Resource = UserInterface,
        Literal = UserInterface,
        Message = UserInterface,
        Application = UserInterface,
        CoreSettings = UserInterface,

        // Settings
        Setting = Settings,
        Configuration = Settings,
        Client = Settings,
        ClientSettings = Settings,
        ClientObject = Settings,
        Private = Settings,
        InCode = Settings,
        Global = Settings,
        GlobalSettings = Settings,
        Common = Settings,
        AppSetting = Settings,
        App = Settings,
        EnvParameters = Settings,
        Options = Settings,
        Config = Settings,
        General = Settings,
        LocalSettings = Settings,
        User = Settings,
        Url = Settings,
        MELMEFEN = Settings,
    }
}
