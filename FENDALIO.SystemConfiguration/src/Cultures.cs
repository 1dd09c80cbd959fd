using System;
using System.Globalization;
using MITEZA.Localization;

// To get some array of cultures and members useful
// for using in switch statements (on Resources or whatnot)
// we can't pull from CultureInfo directly.
// Instead, we have to write our own static class.

namespace FENDALIO.SystemConfiguration
{
    /// <summary>
    /// Class that contains a couple of static CultureInfo fields.
    /// Useful for switch statements, Resources
    /// </summary>
    public static class Cultures
    {
        // English culture
        public static readonly CultureInfo EnUsCulture = new CultureInfo("en-US");

        // SFC English date time formats
        public static string[] EnUsCultureDateTimeFormats =
            new string[]
                {
                    Cultures.EnUsCulture.DateTimeFormat.ShortDatePattern,
                    Cultures.EnUsCulture.DateTimeFormat.ShortTimePattern,
                    Cultures.EnUsCulture.DateTimeFormat.LongDatePattern,
                    Cultures.EnUsCulture.DateTimeFormat.LongTimePattern,
                    Cultures.EnUsCulture.DateTimeFormat.FullDateTimePattern
                };

        /// <summary>
        /// The operating system culture.
        /// Some cases the operating system culture is different from
        /// the application culture. We will use this culture in those scenarios.
        /// </summary>
        private static CultureInfo _systemCulture;

        /// <summary>
        /// Must be set before the first read, or the getter throws; SystemCultureDateTimeFormats is
        /// also null until then.
        /// </summary>
        public static CultureInfo SystemCulture
        {
            get
            {
                if (Cultures._systemCulture == null)
                {
                    throw new Exception(ResourceStrings.SystemConfiguration_AccessedBeforeSet);
                }

                return Cultures._systemCulture;
            }

            set
            {
                // Setting null throws in the format rebuild below after the field has already been
                // cleared, so later reads throw too.
                Cultures._systemCulture = value;

                // The format array is rebuilt from the new culture on every set so it never lags
                // behind SystemCulture.
                Cultures.SystemCultureDateTimeFormats =
                    new[]
                        {
                            Cultures._systemCulture.DateTimeFormat.ShortDatePattern,
                            Cultures._systemCulture.DateTimeFormat.ShortTimePattern,
                            Cultures._systemCulture.DateTimeFormat.LongDatePattern,
                            Cultures._systemCulture.DateTimeFormat.LongTimePattern,
                            Cultures._systemCulture.DateTimeFormat.FullDateTimePattern
                        };
            }
        }

        /// <summary>
        /// System culture date time formats.
        /// </summary>
        public static string[] SystemCultureDateTimeFormats;
    }
}
