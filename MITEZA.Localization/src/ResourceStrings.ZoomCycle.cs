/*
 * Exposes localized text for a zoom-cycling feature as static read-only properties: labels for
 * zoom levels 25, 50, 75, 100 and 200, an input header, a selection header and a validation
 * message. Each getter looks up its text by a key string through ResourceManager with
 * resourceCulture on every read, so nothing is cached here.
 */
namespace MITEZA.Localization
{
    public partial class ResourceStrings
    {
        /// <summary>
        /// The key literal repeats the property name; renaming the property alone leaves the lookup
        /// on the old key.
        /// </summary>
        public static string Zoom_Cycle_Input_Header
        {
            get
            {
                return ResourceManager.GetString("Zoom_Cycle_Input_Header", resourceCulture);
            }
        }
        public static string Zoom_Cycle_Selection_Header
        {
            get
            {
                return ResourceManager.GetString("Zoom_Cycle_Selection_Header", resourceCulture);
            }
        }
        public static string Zoom_Cycle_Zoom_Level_100
        {
            get
            {
                return ResourceManager.GetString("Zoom_Cycle_Zoom_Level_100", resourceCulture);
            }
        }
        public static string Zoom_Cycle_Zoom_Level_200
        {
            get
            {
                return ResourceManager.GetString("Zoom_Cycle_Zoom_Level_200", resourceCulture);
            }
        }
        /// <summary>
        /// The level properties run in name order, not numeric order, so 25 comes after 200; this
        /// order has no effect on lookups.
        /// </summary>
        public static string Zoom_Cycle_Zoom_Level_25
        {
            get
            {
                return ResourceManager.GetString("Zoom_Cycle_Zoom_Level_25", resourceCulture);
            }
        }
        public static string Zoom_Cycle_Zoom_Level_50
        {
            get
            {
                return ResourceManager.GetString("Zoom_Cycle_Zoom_Level_50", resourceCulture);
            }
        }
        public static string Zoom_Cycle_Zoom_Level_75
        {
            get
            {
                return ResourceManager.GetString("Zoom_Cycle_Zoom_Level_75", resourceCulture);
            }
        }

        /// <summary>
        /// This key has no Zoom_Cycle_ prefix, unlike the others.
        /// </summary>
        public static string ZoomLevel_ValidationErrorMessage
        {
            get
            {
                return ResourceManager.GetString("ZoomLevel_ValidationErrorMessage", resourceCulture);
            }
        }
    }
}
