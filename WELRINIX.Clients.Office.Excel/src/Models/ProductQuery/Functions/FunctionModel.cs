/*
 * Turns service metadata into function descriptors and exposes user settings that it reads from
 * local storage, service metadata and the registry, all through a COM-visible model. Descriptors
 * are built lazily under a lock on the unified list the first time any descriptor getter runs.
 * They are then split into a non-legacy list and a legacy list, each numbered on its own.
 * Initialize must run after Unity has set the dependency properties, because it uses
 * OfficeSettingsFolder and captures the cancellation token later given to channels. Changes to
 * three stored settings are raised as events on the dispatcher captured at construction.
 */
namespace WELRINIX.Clients.Office.Excel.Models.ProductQuery.Functions {
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using System.Runtime.InteropServices;
  using System.Runtime.Serialization.Json;
  using System.Threading;
  using System.Threading.Tasks;
  using System.Windows.Threading;
  using System.Xml.Linq;
  using System.Xml.Serialization;
  using Microsoft.Practices.EnterpriseLibrary.Logging;
  using Microsoft.Practices.Unity;
  using Microsoft.Win32;
  using ExcelApplication = Microsoft.Office.Interop.Excel.Application;
  using WELRINIX.Clients.Office.Common;
  using WELRINIX.Clients.Office.Common.FeatureFlags;
  using WELRINIX.Clients.Office.Common.Genix;
  using WELRINIX.Clients.Office.Common.Models;
  using WELRINIX.Clients.Office.Common.Models.Dependencies;
  using WELRINIX.Clients.Office.Common.Models.Metadata;
  using WELRINIX.Clients.Office.Common.Models.ProductQuery.Functions.PersistedFormulas;
  using WELRINIX.Clients.Office.Common.Models.Registry;
  using WELRINIX.Clients.Office.Common.Security;
  using WELRINIX.Clients.Office.Common.ServiceProxies;
  using WELRINIX.Clients.Office.Common.Storage.Folder;
  using WELRINIX.Clients.Office.Common.Utilities;
  using WELRINIX.Clients.Office.Excel.Legacy;
  using WELRINIX.Clients.Office.Excel.Models.ProductQuery.Functions;
  using WELRINIX.Clients.Office.Excel.Models.ProductQuery.Functions.Descriptors;
  using EntLibUtilities = WELRINIX.Clients.Office.Common.Utilities.EntLibUtilities;

  [ComVisible(true)]
  [Guid("5E7E2B9A-FFE8-40C0-8394-6643ADBD87E1")]
  [ClassInterface(ClassInterfaceType.None)]
  [ComDefaultInterface(typeof(IFunctionModel))]
  [ComSourceInterfaces(typeof(IFunctionModelEvents), typeof(IFunctionRefreshEvents))]
  public abstract partial class FunctionModel : ObservableBase, IFunctionModel {
    /// <summary>
    /// Captured from the constructing thread, so settings events are always raised on that thread's
    /// dispatcher, whatever thread the storage change came from.
    /// </summary>
    private readonly Dispatcher mainThreadDispatcher;
    /// <summary>
    /// Doubles as the lock object for all three lists and the features descriptor, and its
    /// emptiness is the "not built yet" flag.
    /// </summary>
    private readonly List<FunctionDescriptor> unifiedFunctionDescriptors;
    private readonly List<FunctionDescriptor> functionDescriptors;
    private readonly List<FunctionDescriptor> legacyFunctionDescriptors;
    private RegistryProvider registryProvider;
    private CancellationToken cancellationToken;
    private FunctionFeaturesDescriptor functionFeaturesDescriptor;
    /// <summary>
    /// Null means the stored value has not been read yet.
    /// </summary>
    private bool? _UseInvoke3ForRefresh;
    private long _originalCalcMode;

    protected FunctionModel() {
      this.mainThreadDispatcher = Dispatcher.CurrentDispatcher;
      // Starts as an empty array rather than null, so readers can enumerate it before anything
      // else is assigned.
      this.DependencyRegionPrototype = new DependencyRegion[0];
      this.unifiedFunctionDescriptors = new List<FunctionDescriptor>();
      this.functionDescriptors = new List<FunctionDescriptor>();
      this.legacyFunctionDescriptors = new List<FunctionDescriptor>();
      this.registryProvider = new RegistryProvider();
    }

    /// <summary>
    /// Until this runs, cancellationToken is the default token, which can never be cancelled, so
    /// channels created earlier ignore cancellation.
    /// </summary>
    public virtual void Initialize(object application, OfficeModel officeModel) {
      cancellationToken = officeModel.CancellationToken;

      OfficeSettingsFolder.ItemChanged += OfficeSettingsFolderItemChanged;
    }

    /// <summary>
    /// Undoes the subscription made in Initialize so the storage folder no longer keeps this model
    /// alive.
    /// </summary>
    public override void DisposeManaged() {
      OfficeSettingsFolder.ItemChanged -= OfficeSettingsFolderItemChanged;
    }

    public void EnsureFunctionDescriptors() {
      try {
        // lock is reentrant, so the getters below can hold this lock and still call in here on the
        // same thread without deadlocking.
        lock (unifiedFunctionDescriptors) {
          // An empty list counts as unbuilt, so if metadata yields no enabled function, every
          // later getter call rebuilds from metadata again.
          if (unifiedFunctionDescriptors.Count == 0) {
            BuildFunctionDescriptors();
          }
        }
      } catch (Exception exception) {
        // Reports the failure and then rethrows it unchanged, so the getter that triggered the
        // build also fails and nothing is cached.
        exception.HandleException(true, false);
        throw;
      }
    }

    /// <summary>
    /// Rebuilds all three descriptor lists from service metadata under one lock, so readers never
    /// see a half-built set.
    /// </summary>
    public void BuildFunctionDescriptors() {
      lock (unifiedFunctionDescriptors) {
        Logger.Writer.WriteInfoMessage("Building function descriptors");
        // Clearing all three lists first means a rebuild never leaves entries from an earlier
        // build mixed with new ones.
        unifiedFunctionDescriptors.Clear();
        functionDescriptors.Clear();
        legacyFunctionDescriptors.Clear();

        // Throws if the metadata string is not valid XML; EnsureFunctionDescriptors logs and
        // rethrows, and the lists stay empty, so the next call tries again.
        var document = XDocument.Parse(MetadataManager.GetObject<string>(MetadataType.Functions, "FunctionDescriptors"));

        XmlSerializer featureDescriptorSerializer = new XmlSerializer(typeof(FunctionFeaturesDescriptor));
        XElement featureElement = document.Descendants(XName.Get("features", "http://www.welrinix.com/applications/office")).FirstOrDefault();
        // The features element is optional; without it the previous features descriptor is kept.
        if (featureElement != null) {
          FunctionFeaturesDescriptor featureDescriptor = (FunctionFeaturesDescriptor)featureDescriptorSerializer.Deserialize(featureElement.CreateReader());
          this.functionFeaturesDescriptor = featureDescriptor;
        }

        // The current office model decides which descriptors and mode entries are enabled in the
        // loop below.
        OfficeModel officeModel = OfficeModelProvider.Peek();
        // Read once per build, defaulting to false, so changing the registry value takes effect
        // only on the next rebuild.
        bool disableCIQUDF = CommonUtilities.GetOfficeRegistryValue<bool>("DisableCIQUDF", false);
        XmlSerializer descriptorSerializer = new XmlSerializer(typeof(FunctionDescriptor));
        // Every function element in the namespace is deserialized in document order, which fixes
        // the order of all the lists and numbering that follow.
        var descriptors = document.Descendants(XName.Get("function", "http://www.welrinix.com/applications/office")).Select(el => (FunctionDescriptor)descriptorSerializer.Deserialize(el.CreateReader())).ToList();
        foreach (FunctionDescriptor descriptor in descriptors) {
          // Enabled state depends on the current office model, so it is recomputed on every build
          // rather than taken from the XML.
          descriptor.UpdateEnabled(officeModel);
          if (!descriptor.Enabled)
            continue;

          //If the DisableCIQUDF registry value is set, legacy functions are not loaded into the model.
          if (descriptor.LegacyFunction && disableCIQUDF)
            continue;

          // Mode entries are refreshed only for descriptors that passed the filters above.
          if (descriptor.ModeMap != null && descriptor.ModeMap.Length > 0) {
            for (int i = 0; i < descriptor.ModeMap.Length; i++) {
              FunctionModeDescriptor modeDescriptor = descriptor.ModeMap[i];
              modeDescriptor.UpdateEnabled(officeModel);
            }
          }
          unifiedFunctionDescriptors.Add(descriptor);
        }

        // Legacy and non-legacy functions are numbered from zero in separate sequences, each in
        // metadata order; the DispId read from metadata is kept as ExternalDispId.
        int externalDispId = 0;
        int internalDispId = 0;
        // Example: metadata A (non-legacy, DispId 10), B (legacy, DispId 20), C (non-legacy,
        // DispId 30) gives A DispId 0 and ExternalDispId 10, B DispId 0 and ExternalDispId 20, and
        // C DispId 1 and ExternalDispId 30.
        foreach (FunctionDescriptor descriptor in unifiedFunctionDescriptors) {
          if (!descriptor.LegacyFunction) {
            FunctionDescriptor descriptorToUpdate = descriptor;
            descriptorToUpdate.ExternalDispId = descriptorToUpdate.DispId;
            descriptorToUpdate.DispId = internalDispId++;
            functionDescriptors.Add(descriptorToUpdate);
          } else {
            FunctionDescriptor descriptorToUpdate = descriptor;
            descriptorToUpdate.ExternalDispId = descriptorToUpdate.DispId;
            descriptorToUpdate.DispId = externalDispId++;
            legacyFunctionDescriptors.Add(descriptorToUpdate);
          }
        }

        Logger.Writer.WriteInfoMessage("Building function descriptors DONE");
      }
    }

    /// <summary>
    /// Set only in the constructor in this code, so it stays an empty array there.
    /// </summary>
    public DependencyRegion[] DependencyRegionPrototype { get; private set; }

    /// <summary>
    /// Lazily builds on first access; each getter returns a copy, so callers cannot change the
    /// shared lists.
    /// </summary>
    public FunctionDescriptor[] UnifiedDescriptors {
      get {
        lock (unifiedFunctionDescriptors) {
          this.EnsureFunctionDescriptors();
          return this.unifiedFunctionDescriptors.ToArray();
        }
      }
    }

    /// <summary>
    /// Returns only the non-legacy descriptors, with DispIds counting 0, 1, 2 in metadata order.
    /// </summary>
    public FunctionDescriptor[] Descriptors {
      get {
        lock (unifiedFunctionDescriptors) {
          this.EnsureFunctionDescriptors();
          return this.functionDescriptors.ToArray();
        }
      }
    }

    /// <summary>
    /// Returns only the legacy descriptors; it is empty whenever the DisableCIQUDF registry value
    /// was set at the last build.
    /// </summary>
    public FunctionDescriptor[] LegacyDescriptors {
      get {
        lock (unifiedFunctionDescriptors) {
          this.EnsureFunctionDescriptors();
          return this.legacyFunctionDescriptors.ToArray();
        }
      }
    }

    /// <summary>
    /// Returns the same instance rather than a copy, and it stays null if no build has yet found a
    /// features element.
    /// </summary>
    public FunctionFeaturesDescriptor FeaturesDescriptor {
      get {
        lock (unifiedFunctionDescriptors) {
          this.EnsureFunctionDescriptors();
          return functionFeaturesDescriptor;
        }
      }
    }

    public bool AutoSizeColumns { get; set; }

    public abstract object Evaluate(string expression);

    [Dependency]
    public MetadataManager MetadataManager { get; set; }

    [Dependency]
    public ReferenceCountingProvider<OfficeModel> OfficeModelProvider { get; set; }

    [Dependency("settings\\office")]
    public StorageFolder OfficeSettingsFolder { get; set; }

    [Dependency]
    public ProductQueryServiceClientFactory ProductQueryServiceClientFactory { get; set; }

    [Dependency]
    public SecurityProvider SecurityProvider { get; set; }

    [Dependency]
    public IFunctionResponseHelper ResponseConverter { get; set; }

    [Dependency]
    public IFunctionRequestHelper RequestConverter { get; set; }

    [Dependency]
    public IFunctionErrorHandler ErrorHandler { get; set; }

    [Dependency]
    public IFunctionTraceWriter TraceWriter { get; set; }

    [Dependency]
    public IPersistedFormulaProvider FormulaProvider { get; set; }

    [Dependency]
    public IDependencySettings DependencySettings { get; set; }

    /// <summary>
    /// The cast assumes the current office model is an ExcelModel; any other model type throws an
    /// invalid cast exception here.
    /// </summary>
    public IExcelRefreshPerformanceLogger RefreshPerformanceLogger => ((ExcelModel)OfficeModelProvider.Peek()).RefreshPerformanceLogger;

    [Dependency]
    public ExcelLegacyRequestManager LegacyRequestManager { get; set; }

    [Dependency]
    public OfficeGenixRequestManager OfficeGenixRequestManager { get; set; }

    [Dependency]
    public IFeatureFlagService FeatureFlagService { get; set; }

    [Dependency]
    public IUnityContainer UnityContainer { get; set; }

    public event FunctionRefreshCompleteDelegate FunctionRefreshComplete;
    public event AllowDataRequestsChangedDelegate AllowDataRequestsChanged;
    public event AllowDataRequestsLargeChangedDelegate AllowDataRequestsLargeChanged;
    public event EnableOverwritePromptChangedDelegate EnableOverwritePromptChanged;

    /// <summary>
    /// Raised synchronously on the caller's thread, not through the dispatcher, and it does nothing
    /// when there are no subscribers.
    /// </summary>
    public void NotifyFunctionRefreshComplete(object varContext) {
      if (FunctionRefreshComplete != null) {
        FunctionRefreshComplete(varContext);
      }
    }

    public IExcelRefreshPerformanceEntry RefreshPerformanceEntryOnDeck { get; set; }

    public IFunctionChannel CreateChannel() {
      // The channel receives the live unified list, not a copy, so a later rebuild is visible
      // through it.
      return new FunctionChannel(UnityContainer, this, ProductQueryServiceClientFactory, cancellationToken, ResponseConverter, RequestConverter, MetadataManager, unifiedFunctionDescriptors, OfficeModelProvider, FormulaProvider, LegacyRequestManager, OfficeGenixRequestManager, FeatureFlagService);
    }

    /// <summary>
    /// The setter writes to the store, which can raise ItemChanged and so AllowDataRequestsChanged
    /// through OfficeSettingsFolderItemChanged.
    /// </summary>
    public bool AllowDataRequests {
      // Data requests are off until the user allows them.
      get { return OfficeSettingsFolder.GetStoreItemValue("allowDataRequests", false); }
      set { OfficeSettingsFolder.SetStoreItemValue("allowDataRequests", value); }
    }

    /// <summary>
    /// Like AllowDataRequests, setting it writes to storage, and listeners learn of the change
    /// through the ItemChanged handler.
    /// </summary>
    public int AllowDataRequestsExceptLarge {
      // Defaults to 99 when the setting was never stored.
      get { return OfficeSettingsFolder.GetStoreItemValue("allowDataRequestsExceptLarge", 99); }
      set { OfficeSettingsFolder.SetStoreItemValue("allowDataRequestsExceptLarge", value); }
    }

    public ExcelMultiThreadedCalculationConfig MultiThreadedCalculationConfig { get; set; }

    public bool UseInvoke3ForRefresh {
      get {
        // Read from storage once and then cached; the setter updates the cache and the store
        // together.
        if (_UseInvoke3ForRefresh == null) {
          _UseInvoke3ForRefresh = this.OfficeSettingsFolder.GetStoreItemValue<bool>("UseInvoke3ForRefresh", false);
        }
        return _UseInvoke3ForRefresh.Value;
      }
      set {
        _UseInvoke3ForRefresh = value;
        // Stores the nullable cache field, which holds a value at this point because it was just
        // assigned.
        this.OfficeSettingsFolder.SetStoreItemValue("UseInvoke3ForRefresh", _UseInvoke3ForRefresh);
      }
    }

    public long OriginalCalcMode { get => _originalCalcMode; set { _originalCalcMode = value; } }
    public long ProcessQueCount { get; set; }
    public long ProcessPendingQueCount { get; set; }
    public long ProcessRefreshCount { get; set; }
    public long ProcessErrorCount { get; set; }

    /// <summary>
    /// Reads the registry on every access, so external edits take effect without a restart.
    /// </summary>
    public bool RefreshClientFunctionsOnWorkbookLoad {
      get {
        // Opens the key for write because a missing value is written back below.
        using (RegistryKey hkey = CommonUtilities.OpenOrCreateSubKey(Registry.CurrentUser, CommonUtilities.GetOfficeRegistryKeyName(null), RegistryKeyPermissionCheck.ReadWriteSubTree)) {
          string refreshOnLoad = @"EnableClientFunctionsRefreshOnLoad";
          // The last argument is passed as false to the provider's read, and a null result falls
          // through to the seeding step below.
          object retVal = this.registryProvider.GetValue(hkey.Name, refreshOnLoad, false);
          // Only a DWORD counts; any other stored type is replaced with 0.
          if (retVal != null && retVal is Int32) {
            return ((int)retVal) != 0;
          }
          // Seeds the value as 0 so it is present for later edits, and refresh on load stays off.
          this.registryProvider.SetValue(hkey.Name, refreshOnLoad, 0, (int)RegistryValueKind.DWord);
          return false;
        }
      }
    }

    /// <summary>
    /// Returns an empty string when no currency was stored.
    /// </summary>
    public string Currency {
      get { return OfficeSettingsFolder.GetStoreItemValue<string>("currency", string.Empty); }
    }

    /// <summary>
    /// Stays null when no magnitude was stored, so callers can tell "not set" from a stored zero.
    /// </summary>
    public int? Magnitude {
      get { return OfficeSettingsFolder.GetStoreItemValue<int?>("magnitude", null); }
    }

    public int ConversionMethod {
      get { return OfficeSettingsFolder.GetStoreItemValue<int>("conversionMode", 0); }
    }

    public int MeasurementUnit {
      get { return OfficeSettingsFolder.GetStoreItemValue<int>("measurementUnit", 0); }
    }

    /// <summary>
    /// Each of these getters reads storage on every call and falls back to the literal default
    /// shown when the key was never stored.
    /// </summary>
    public string DataLanguage {
      get { return OfficeSettingsFolder.GetStoreItemValue<string>("dataLanguage", "en-US"); }
    }

    public string NullValue {
      get { return OfficeSettingsFolder.GetStoreItemValue<string>("nullValue", "NA"); }
    }

    public string ReportingBasis {
      get { return OfficeSettingsFolder.GetStoreItemValue<string>("reportingBasis", "Current/Restated"); }
    }

    public string DateComparison {
      get { return OfficeSettingsFolder.GetStoreItemValue<string>("dateComparison", "Filing Date"); }
    }

    /// <summary>
    /// Example: a stored "-1" yields the double -1.0, while the default "NA" is returned as the
    /// string "NA"; parsing follows the current culture.
    /// </summary>
    public object NullValueObject {
      get {
        string nullValue = OfficeSettingsFolder.GetStoreItemValue<string>("nullValue", "NA");
        double nullDouble;
        // A numeric null value is returned as a double so cells receive a number; otherwise the
        // text is returned, "NA" by default.
        if (double.TryParse(nullValue, out nullDouble)) {
          return nullDouble;
        } else {
          return nullValue;
        }
      }
    }

    /// <summary>
    /// Returns an empty string when no extension properties were stored.
    /// </summary>
    public string FunctionExtensionProperties {
      get { return OfficeSettingsFolder.GetStoreItemValue<string>("extensionProperties", ""); }
    }

    /// <summary>
    /// Off by default; setting it also raises EnableOverwritePromptChanged through the storage
    /// change handler.
    /// </summary>
    public bool EnableDataRefreshOverwritePrompt {
      get { return OfficeSettingsFolder.GetStoreItemValue<bool>("enableOverwriteDataRefreshPrompt", false); }
      set { OfficeSettingsFolder.SetStoreItemValue("enableOverwriteDataRefreshPrompt", value); }
    }

    /// <summary>
    /// These three flags come from service metadata settings, not from the user's local store, so
    /// the user cannot change them here.
    /// </summary>
    public bool EnableIterationRefresh { get { return MetadataManager.GetObject<bool>(MetadataType.Settings, "EnableIterationRefresh"); } }

    public bool UseLegacyNamedRangeFormat { get { return MetadataManager.GetObject<bool>(MetadataType.Settings, "UseLegacyNamedRangeFormat"); } }

    public bool EnablePrecedentsCall { get { return MetadataManager.GetObject<bool>(MetadataType.Settings, "EnablePrecedentsCall"); } }

    /// <summary>
    /// Only switches the flag on; nothing in this code switches it back off.
    /// </summary>
    public void EnableAutoSizeColumns() {
      this.AutoSizeColumns = true;
    }

    public void CompactMemory() {
      // Runs in the background so the calling thread is not blocked; exceptions are handled
      // instead of surfacing.
      Task.Run(() => { CommonUtilities.CompactMemory(); }).HandleExceptions(false);
    }

    /// <summary>
    /// Forwards to the current Excel model; the same cast to ExcelModel as in
    /// RefreshPerformanceLogger applies.
    /// </summary>
    public void StartRefreshProgressIndicator() {
      ((ExcelModel)OfficeModelProvider.Peek()).StartRefreshProgressIndicator();
    }

    public void StopRefreshProgressIndicator() {
      ((ExcelModel)OfficeModelProvider.Peek()).StopRefreshProgressIndicator();
    }

    //
    // Private methods
    //

    private void OfficeSettingsFolderItemChanged(object sender, StorageFolderItemChangedEventArgs args) {
      // Storage change events may arrive off the main thread, so listeners are raised through the
      // dispatcher captured at construction.
      if (Equals(args.Item, "allowDataRequests")) {
        // Each event carries the value read back from storage at the time the dispatcher runs the
        // callback, not a value taken from the change event.
        mainThreadDispatcher.InvokeOnThread(() => {
          if (AllowDataRequestsChanged != null) {
            AllowDataRequestsChanged(this.AllowDataRequests);
          }
        });
      } else if (Equals(args.Item, "enableOverwriteDataRefreshPrompt")) {
        // Same pattern for the overwrite prompt setting; changes to any key other than these three
        // raise no event.
        mainThreadDispatcher.InvokeOnThread(() => {
          if (EnableOverwritePromptChanged != null) {
            EnableOverwritePromptChanged(this.EnableDataRefreshOverwritePrompt);
          }
        });
      } else if (Equals(args.Item, "allowDataRequestsExceptLarge")) {
        // Carries the integer setting, which defaults to 99 when it is absent from storage.
        mainThreadDispatcher.InvokeOnThread(() => {
          if (AllowDataRequestsLargeChanged != null) {
            AllowDataRequestsLargeChanged(this.AllowDataRequestsExceptLarge);
          }
        });
      }
    }
  }
}
