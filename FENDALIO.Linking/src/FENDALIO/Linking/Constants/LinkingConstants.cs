/*
 * Holds shared string values for UI settings and scenarios, and an enum of paste options whose
 * Description attributes supply each option's display text.
 */
using System.ComponentModel;

namespace FENDALIO.Linking.Constants
{
  internal static class Constants
  {
    public const string UI_SETTINGS_ID = "GeneralUISettings";
    /// <summary>
    /// Unlike UI_SETTINGS_ID these are static fields, not const, so they are read at run time and
    /// can be reassigned.
    /// </summary>
    public static string TEMPSCENARIO_NAME = "_CIQTEMPSCENARIO";
    public static string NO_SCENARIO_SELECTED_DISPLAY_NAME = "Active";
    public static string NO_SCENARIO_SELECTED_DISPLAY_SHEET = "No Scenarios";
  }

  public class SettingsConstants
  {
    public enum PowerPointPasteOptions
    {
      [Description("Paste as Picture")]
      AsPicture = 0,
      [Description("Paste as Text")]
      AsText = 1,
      [Description("Paste as Chart")]
      AsChart = 2,
      [Description("Paste as Default")]
      AsDefault = 3,
      [Description("Paste as PowerPoint Table")]
      AsPowerPointTable = 4,
      [Description("Paste as Word Table")]
      AsWordTable = 5,
    }
  }
}
