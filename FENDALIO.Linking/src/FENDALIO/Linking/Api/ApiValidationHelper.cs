/*
 * Defines the data shapes a linking API passes around: summary and validation rows for links and
 * sources, scenario models, change-source parameters and file information. ApiValidationHelper
 * holds four static predicates that sort a ValidationResult into application-wide, source-file,
 * sheet or link problems by testing it against fixed sets. No member name appears in more than one
 * set, and a value in none of them makes all four return false. SourceFileInformation gives value
 * equality for the HashSet in ApiChangeSourceInitializeModel and a newest-first ordering.
 */
using FENDALIO.Linking.Validators;
using System;
using System.Collections.Generic;
using MITEZA.Scenarios;

namespace FENDALIO.Linking.Api
{
  public class ApiLimInitalizeModel
  {
    public string DestinationFile { get; set; }
    public int LinkCount;
    public int SlideCount;
  }

  /// <summary>
  /// One row per link, holding identity, source location, display text and scenario state (current
  /// scenario, scenario list, child-link flag).
  /// </summary>
  public class ApiLimSummaryRow
  {
    public string Id { get; set; }
    public string SourceFullFileName { get; set; }
    public bool IsChildlinkScenarioEnabled { get; set; }

    public string DisplayLocation;
    public string DisplayName;
    public string DefaultDisplayName;
    public string DestinationType;
    public string SourceType;
    public string Sheet;
    public string SourceAddress;
    public string SourceFile;
    public string LastUpdated;
    public string CurrentScenario;
    public List<ScenarioData> ScenarioList;
  }

  /// <summary>
  /// Row for one source file in a validation pass; the error flag, message and resolve options
  /// travel with both link id lists and the count of links in the source.
  /// </summary>
  public class ApiLimValidateSourceRow
  {
    public string Id { get; set; }
    public string SourceFile;
    public string Count;
    public string Result;
    public bool hasError;
    public string SourcePath { get; set; }
    public string ErrorMessage;
    public int LinksInSource;
    public List<string> ErrorLinkIds;
    public List<string> LinkIds;
    public List<ApiValidationResolveModel> ResolveOptions;

  }

  public class ApiLimValidateLinkRow
  {
    public string Id { get; set; }
    public bool hasError;
    public string SourceFile;
    public string SourceType;
    public string DestinationType;
    public List<ApiValidationResolveModel> ResolveOptions;
    public string DisplayLocation { get; set; } 
    public string SourcePath { get; set; }
    public string DisplayName { get; set; }
    public string ErrorMessage { get; set; }
  }

  /// <summary>
  /// Aggregate validation outcome; each of the three counts sits beside its list, and SheetErrors
  /// reuses the source-row type, so sheet rows carry the same fields as source rows.
  /// </summary>
  public class ApiLimValidationResult
  {
    public string Message;
    public string Result;
    public int SourceErrorCount;
    public int LinkErrorCount;
    public int SheetErrorCount;

    public List<ApiLimValidateSourceRow> SourceErrors;
    public List<ApiLimValidateLinkRow> LinkErrors;
    public List<ApiLimValidateSourceRow> SheetErrors;
  }

  public class ApiScenarioModel
  {
    public int Id;
    public string ScenarioName;
  }

  public class ApiAllScenariosModelForDestination
  {
    public List<ScenarioData> ScenarioList;
    public string currentScenario { get; set; }
    public bool isEnabled { get; set; }
    public bool isactive { get; set; }
  }

  public class ApiValidationResolveModel
  {
    public int Id;
    public string ResolveStep;
  }

  public class ApiLinkSource
  {
    public int id { get; set; }
    public string SourceName { get; set; }
    public string FullPath { get; set; }
    public int LinkCount { get; set; }
    public string CurrentScenario { get; set; }
    public List<ScenarioData> ScenariosInSource;
    public List<ApiLimSummaryRow> LinksInSource;
    public bool ScenariosEnabled { get; set; }
    public List<string> FilePaths { get; set; }
    public bool IsParentLinkScenariosActive { get; set; }
    public string ThumbnailImage { get; set; }
    public int ThumbnailIndex { get; set; }
  }

  public class ApiValidationHelper
  {
    /// <summary>
    /// Returns true only for the six listed results; each is compared with ==, so any value outside
    /// the set returns false.
    /// </summary>
    public static bool CheckForGlobalErrors(ValidationResult value)
    {
      if (value == ValidationResult.ApplicationBusy ||
          value == ValidationResult.ExcelDialogWindowOpen ||
          value == ValidationResult.ExcelPluginDisabled ||
          value == ValidationResult.FileInEditMode ||
          value == ValidationResult.NoPrinterInstalled ||
          value == ValidationResult.LocalDiskNotFoundError)
      {
        return true;
      }
      else
      {
        return false;
      }
    }

    /// <summary>
    /// Returns true for the twelve listed file-level results, which include missing paths, password
    /// protection, shared mode, access denial and hidden workbooks.
    /// </summary>
    public static bool CheckForSourceError(ValidationResult value)
    {
      if (value == ValidationResult.NetworkConnectionError ||
          value == ValidationResult.DocumentPasswordProtected ||
          value == ValidationResult.FileInSharedMode ||
          value == ValidationResult.FileNotFound ||
          value == ValidationResult.InvalidFile ||
          value == ValidationResult.LocationIsProtectedOrLocked ||
          value == ValidationResult.PathNotFound ||
          value == ValidationResult.SameNameAlreadyOpen ||
          value == ValidationResult.UnableToOpenFile ||
          value == ValidationResult.UnauthorizedAccess ||
          value == ValidationResult.WorkbookPasswordProtected ||
          value == ValidationResult.HiddenWorkbook)
      {
        return true;
      }
      else
      {
        return false;
      }
    }

    /// <summary>
    /// Returns true only for the three sheet results: protected, missing or hidden.
    /// </summary>
    public static bool CheckForSheetError(ValidationResult value)
    {
      if (value == ValidationResult.SheetIsProtected ||
          value == ValidationResult.SheetNotFound ||
          value == ValidationResult.SheetIsHidden)
      {
        return true;
      }
      else
      {
        return false;
      }
    }

    /// <summary>
    /// Returns true for the eleven listed link-level results, which cover missing objects,
    /// unsupported types, invalid anchors and a missing scenario.
    /// </summary>
    public static bool CheckForLinkError(ValidationResult value)
    {
      if (value == ValidationResult.ScenarioNotFound ||
          value == ValidationResult.InsertionInsideTextLink ||
          value == ValidationResult.InvalidLinkAnchors ||
          value == ValidationResult.LinkedObjectNotFound ||
          value == ValidationResult.LinkedObjectRefersToEntireWorksheet ||
          value == ValidationResult.LinkedObjectRefersToNonContiguousRange ||
          value == ValidationResult.LinkInUnsupportedOfficeVersion ||
          value == ValidationResult.ObjectNotFound ||
          value == ValidationResult.UnknownLinkType ||
          value == ValidationResult.UnsupportedLinkType ||
          value == ValidationResult.ChartTypeIsNotSupported)
      {
        return true;
      }
      else
      {
        return false;
      }
    }
  }


  /// <summary>
  /// The result of the ApiChangeSourceResult call
  /// </summary>
  public class ApiChangeSourceResult
  {
    public ErrorSeverity ErrorSeverity { get; set; }
    public string Message { get; set; }
    public ApiLimValidationResult ValidationResult { get; set; }
  }

  /// <summary>
  /// Parmaters needed for validation portion of the the ApiChangeSource call
  /// </summary>
  public class ApiChangeSourceInitializeModel
  {
    public Dictionary<string, bool> IdExistsInFile { get; set; }
    /// <summary>
    /// Being a HashSet, entries collapse by SourceFileInformation.Equals, so two objects with the
    /// same full name, file name and last write date count as one file.
    /// </summary>
    public HashSet<SourceFileInformation> UniqueFiles { get; set; }
    /// <summary>
    /// Each of the three ApiChangeSourceNewExcelVersions values carries its own
    /// AllLinksFromOneFile, CurrentFolder and PresOrDoc besides its file list.
    /// </summary>
    public ApiChangeSourceNewExcelVersions NewSourceFolderFiles { get; set; }
    public ApiChangeSourceNewExcelVersions NewDestinationFiles { get; set; }
    public ApiChangeSourceNewExcelVersions OpenFiles { get; set; }
    /// <summary>
    /// flag used to determin if only one link can be selected at a time
    /// </summary>
    public bool AllLinksFromOneFile { get; set; }
    /// <summary>
    /// The presentation or document folder
    /// </summary>
    public string CurrentFolder { get; set; }
    /// <summary>
    /// The presentation or document file name
    /// </summary>
    public string PresOrDoc { get; set; }
  }

  public class ApiChangeSourceNewExcelVersions
  {
    public List<SourceFileInformation> NewExcelFiles { get; set; }
    /// <summary>
    /// flag used to determin if only one link can be selected at a time
    /// </summary>
    public bool AllLinksFromOneFile { get; set; }
    /// <summary>
    /// The presentation or document folder
    /// </summary>
    public string CurrentFolder { get; set; }
    /// <summary>
    /// The presentation or document file name
    /// </summary>
    public string PresOrDoc { get; set; }
  }

  public class SourceFileInformation
  {
    public string FullFileName;
    public string FileName;
    public string FileFolder;
    public string LastWriteDate;
    public long LastWriteDateTicks;
    public bool FileFound;
    public bool FileOpen;
    public bool IsCloudFile;

    /// <summary>
    /// Value equality over FullFileName, FileName and LastWriteDate compared as ordinal strings;
    /// FileFound, FileOpen, IsCloudFile and the tick count take no part, and an argument of any
    /// other type gives false.
    /// </summary>
    public override bool Equals(System.Object obj)
    {
      bool Result = false;
      SourceFileInformation other = obj as SourceFileInformation;
      if(other != null)
      {
        Result = this.FullFileName.Equals(other.FullFileName) && this.FileName.Equals(other.FileName) && this.LastWriteDate.Equals(other.LastWriteDate);
      }
      return Result;
    }

    /// <summary>
    /// XORs the hashes of the same three fields Equals compares, so equal objects always produce
    /// equal hash codes as HashSet and Dictionary require.
    /// </summary>
    public override int GetHashCode()
    {
      return FullFileName.GetHashCode() ^ FileName.GetHashCode() ^ LastWriteDate.GetHashCode(); ;
    }

    /// <summary>
    /// Sorts by LastWriteDateTicks descending, so the newest file comes first: x at 200 ticks
    /// against y at 100 returns -1, putting x ahead. The signature fits
    /// Comparison&lt;SourceFileInformation&gt; for List.Sort.
    /// </summary>
    public static int Compare(SourceFileInformation x, SourceFileInformation y)
    {
      if(x.LastWriteDateTicks < y.LastWriteDateTicks)
      {
        return 1;
      }
      else if(x.LastWriteDateTicks > y.LastWriteDateTicks)
      {
        return -1;
      }
      else
      {
        return 0;
      }
    }
  }
}
