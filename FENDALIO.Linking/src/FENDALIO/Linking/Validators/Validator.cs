/*
 * Validator is the abstract base for link validators. It holds the link being checked, an optional
 * explicit error text and a ValidationResult that starts as NotValidated. Subclasses such as
 * SourceValidator override Validate to set Result, and ErrorMessage turns that result into
 * localized text on each read.
 */
using System;
using FENDALIO.Linking.Helper;
using MITEZA.Localization;


namespace FENDALIO.Linking.Validators
{
	/// <summary>
	/// Base class for link validator classes
	/// </summary>
	public abstract class Validator
	{
		protected LinkInfo _linkInfo;
		/// <summary>
		/// If this holds non-empty text, ErrorMessage returns it unchanged and skips the Result
		/// mapping; SourceValidator.Validate sets it to null at the start of each run so an old
		/// message cannot hide a new result.
		/// </summary>
		protected string _errorMsg;


		/// <summary>
		/// Link validation result
		/// </summary>
		public ValidationResult Result { get; set; }

		/// <summary>
		/// The text is computed on each read rather than stored, so it follows later changes to
		/// Result. For example, Result FileNotFound gives General_Validation_XXXNotFoundMessage
		/// with the link's FullFileName filled in.
		/// </summary>
		public string ErrorMessage
		{
			get
			{
				if (!String.IsNullOrEmpty(_errorMsg))
					return _errorMsg;

				// Any result not listed below, including values added later, falls to the default
				// branch and yields the generic error text.
				switch (Result)
				{
					// NotValidated yields an empty string rather than the generic error, so a
					// validator that has not run shows no message.
					case ValidationResult.NotValidated:
						return String.Empty;
					case ValidationResult.Success:
						return ResourceStrings.General_General_Success;
					case ValidationResult.PathNotFound:
					// PathNotFound and FileNotFound share one message, and both read
					// _linkInfo.FullFileName, so they depend on the constructor that takes a link.
					case ValidationResult.FileNotFound:
						return String.Format(ResourceStrings.General_Validation_XXXNotFoundMessage,
							_linkInfo.FullFileName);
					case ValidationResult.SheetNotFound:
						return ResourceStrings.General_Validation_SheetNotFoundMessage;
					case ValidationResult.ObjectNotFound:
						return ResourceStrings.General_Validation_ObjectNotFoundMessage;
					case ValidationResult.FileInEditMode:
						return ResourceStrings.General_Validation_ExcelEditModeMessage;
					case ValidationResult.UnauthorizedAccess:
						return String.Format(ResourceStrings.General_Validation_PermissionRequiredMessage,
							_linkInfo.FullFileName);
					case ValidationResult.SameNameAlreadyOpen:
						// This case formats with FileName, the short name, while the not-found and
						// permission cases use FullFileName.
						return string.Format(ResourceStrings.General_Validation_SameNameAlreadyOpenMessage,
							_linkInfo.FileName);
					case ValidationResult.WorkbookPasswordProtected:
						return ResourceStrings.Excel_Validation_PasswordProtectedMessage;
					case ValidationResult.PresentationPasswordProtected:
						return ResourceStrings.PowerPoint_Validation_PasswordProtectedMessage;
					case ValidationResult.PresentationInUse:
						return ResourceStrings.PowerPoint_Validation_PresentationInUse;
					case ValidationResult.ExcelDialogWindowOpen:
						return ResourceStrings.General_Validation_ExcelPopupOpenMessage;
					case ValidationResult.NetworkConnectionError:
						return String.Format(ResourceStrings.General_Validation_NetworkConnectionErrorMessage,
							_linkInfo.FullFileName);
					case ValidationResult.LocalDiskNotFoundError:
						return String.Format(ResourceStrings.General_Validation_LocalDiskNotFoundErrorMessage,
							_linkInfo.FullFileName);
					case ValidationResult.NoPrinterInstalled:
						return ResourceStrings.Excel_Copy_NoPrintersInstalledErrorMessage;
					case ValidationResult.UnknownLinkType:
						return ResourceStrings.General_Validation_UnknownLinkType;
					case ValidationResult.FileInSharedMode:
						return ResourceStrings.Linking_SharedWorkbook_Not_Supported;
					case ValidationResult.LinkInUnsupportedOfficeVersion:
						return ResourceStrings.General_Validation_LinkInUnsupportedOfficeVersion;
					case ValidationResult.InvalidLinkAnchors:
						return ResourceStrings.General_Validation_InvalidLinkAnchors;
					case ValidationResult.UnsupportedLinkType:
						return ResourceStrings.General_Validation_UnsupportedType;
					case ValidationResult.UnsupportedShapeLink:
					// Unsupported shape links and unsupported slide links share a single
					// PowerPoint message.
					case ValidationResult.UnsupportedSlideLink:
						return ResourceStrings.General_UnsupportedLink_PowerPointLinkType;
					case ValidationResult.ChartLinkUnsupportedInOffice2003:
						return ResourceStrings.General_Validation_UnsupportedLinkTypeInOffice2003;
					case ValidationResult.ChartLinkUnsupportedInOffice2007Plus:
						return ResourceStrings.General_Validation_UnsupportedChartType;
					// Chart and table links that are unsupported in Office 2003 share the same
					// message text.
					case ValidationResult.TableLinkUnsupportedInOffice2003:
						return ResourceStrings.General_Validation_UnsupportedLinkTypeInOffice2003;
					case ValidationResult.ApplicationBusy:
						return ResourceStrings.General_Validation_ExcelApplicationBusy;
					case ValidationResult.HiddenWorkbook:
						return ResourceStrings.General_Validation_HiddenWorkbook;
					case ValidationResult.LinkedObjectNotFound:
						return ResourceStrings.General_Validation_LinkedObjectNotFound;
					case ValidationResult.LinkedObjectRefersToNonContiguousRange:
						return ResourceStrings.Excel_Validation_NamedRangeToNoncontiguousRange;
					case ValidationResult.ExcelPluginDisabled:
						// The same localized template serves both plugin-disabled cases; only the
						// literal application name differs.
						return string.Format(ResourceStrings.General_Validation_PluginDisabled, "Excel");
					case ValidationResult.PowerPointPluginDisabled:
						return string.Format(ResourceStrings.General_Validation_PluginDisabled, "PowerPoint");
					case ValidationResult.ShapeNotFound:
						return ResourceStrings.General_Validation_ShapeNotFound2;
					case ValidationResult.LinkedObjectRefersToEntireWorksheet:
						return ResourceStrings.Excel_Validation_NamedRangeToEntireWorksheet;
					case ValidationResult.UnableToOpenFile:
						return ResourceStrings.Excel_Unable_To_Open_File;
					// Success_SheetMoved returns the same text as Success, so callers can tell a
					// moved sheet only by reading Result.
					case ValidationResult.Success_SheetMoved:
						return ResourceStrings.General_General_Success;
					default:
						return ResourceStrings.General_General_Error;
				}
			}
		}

		/// <summary>
		/// Initializes new instance of this class
		/// </summary>
		protected Validator()
		{
			// This constructor leaves _linkInfo null, so the message branches that read the link's
			// file name must not be reached.
			Result = ValidationResult.NotValidated;
		}

		/// <summary>
		/// Initializes new instance of this class
		/// </summary>
		/// <param name="li">Link object</param>
		protected Validator(LinkInfo li)
		{
			_linkInfo = li;
			// Every validator starts as NotValidated, so until a subclass's Validate assigns a
			// result, ErrorMessage returns an empty string.
			Result = ValidationResult.NotValidated;
		}

		/// <summary>
		/// Validates all the link information of given link and updates status in validationResult field
		/// </summary>
		public virtual void Validate()
		{
		}
	}
}
