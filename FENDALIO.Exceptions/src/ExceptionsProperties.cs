/*
 * Declares exception types for automation, prerequisite, quick-key and linking failures; each
 * constructor builds its message and hands it to its base class, mostly from localized resource
 * strings.
 */
using MITEZA.Localization;

namespace FENDALIO.Exceptions
{
    public class LinkingUnSupportedChartException : AutomationActionException
    {
        public LinkingUnSupportedChartException() : base(string.Format(ResourceStrings.Linking_UnSupported_Chart_ErrorMessage))
        {
        }
    }

    public class WordSelectionOutsideOfBoundsException : AutomationActionException
    {
        public WordSelectionOutsideOfBoundsException() : base(ResourceStrings.Word_SelectionOutsideOfBounds)
        {
        }
    }

    public class PrerequisiteException : FENDALIOException
    {
        /// <summary>
        /// The caller's text fills the resource template's placeholder, so the final message is the
        /// template wrapped around it.
        /// </summary>
        public PrerequisiteException(string message) : base(string.Format(ResourceStrings.PrerequisiteException, message))
        {
        }
    }
    public class LegacyQuickKeyParseException : FENDALIOException
    {
        #region constructors
        /// <summary>
        /// The message fills placeholder {0} with keysString and {1} with name.
        /// </summary>
        public LegacyQuickKeyParseException(string keysString, string name) : base(string.Format(ExceptionMessage, keysString, name))
        {
            
        }
        #endregion
        /// <summary>
        /// Unlike the others, this template is fixed literal text rather than a localized resource.
        /// </summary>
        private static readonly string ExceptionMessage = @"Unable to convert {0} with Key Combination {1} from MELMEFEN to MI.";
    }

    public class UnsupportedLinkDestinationException : LinkingException
    {
        public UnsupportedLinkDestinationException() : base(ResourceStrings.Word_Linking_UnsupportedLinkDestination)
        {
        }

        /// <summary>
        /// Lets a caller replace the default resource message with its own text.
        /// </summary>
        public UnsupportedLinkDestinationException(string message) : base(message)
        {
        }
    }
}
