using FENDALIO.ComWrappers;
using FENDALIO.ExcelWrappers;
using FENDALIO.Interfaces;
using FENDALIO.Logging;
using FENDALIO.Notification;
using FENDALIO.Notification.ToastNotification;
using FENDALIO.OfficeAutomation;
using FENDALIO.OfficeWrappers;
using FENDALIO.Settings;
using FENDALIO.Utilities;
using FENDALIO.Utilities.Enums;
using FENDALIO.Utilities.Helper;
using MITEZA.Localization;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;

namespace FENDALIO.Linking.NamedRange
{
    /// <summary>
    /// Process-wide coordinator whose caches are shared by every caller through the Default
    /// instance.
    /// </summary>
    public class NamedRangeManager
    {
        private NamedRangeManager()
        {
            _nameCache = new NameToDeleteCache();
            _flagCache = new PasteFlagCache();
            _updateCache = new HashSet<string>();
            _sharedMemoryMngr = new NamedRangeSharedMemoryManager();
        }

        /// <summary>
        /// Double-checked lock: the barrier stops another thread from seeing a non-null _default
        /// before the constructor's cache assignments are visible.
        /// </summary>
        private static void EnsureDefault()
        {
            if (_default == null)
            {
                lock (_sync)
                {
                    if (_default == null)
                    {
                        NamedRangeManager namedRangeManager = new NamedRangeManager();
                        Thread.MemoryBarrier();
                        _default = namedRangeManager;
                    }
                }
            }
        }

        public static NamedRangeManager Default
        {
            get
            {
                EnsureDefault();
                return _default;
            }
        }


        public NameToDeleteCache GetNamedRangeCache()
        {
            return _nameCache;
        }

        public PasteFlagCache GetFlagCache()
        {
            return _flagCache;
        }

        public NamedRangeSharedMemoryManager GetSharedMemory()
        {
            return _sharedMemoryMngr;
        }

        /// <summary>
        /// Drops from the local delete cache every name listed in shared memory, but leaves the
        /// shared memory itself untouched, unlike RefreshNameCache.
        /// </summary>
        public void RemoveNamesFromCache()
        {
            var names = _sharedMemoryMngr.GetNamesFromNameSharedMemory();
            if (names == null)
            {
                return;
            }
            foreach (NameInfo name in names)
            {
                _nameCache.Remove(name.FilePath, name.Name);
            }
        }

        #region App Events

        /// <summary>
        /// Read-only workbooks keep their cache entries; otherwise any state left under the same
        /// full path is cleared so a reopened file starts fresh.
        /// </summary>
        private void AppEvents_WorkbookOpenEvent(Workbook wbWrap)
        {
            if (wbWrap.IsReadOnly) return;
            var fullName = wbWrap.FullName;
            _nameCache.Remove(fullName);
            _flagCache.Remove(fullName);
            _updateCache.Remove(fullName);
        }

        public void AppEvents_WorkbookBeforeSaveEvent(Workbook wbWrap, bool SaveAsUI, ref bool Cancel)
        {
            // Shared memory is merged first so names and flags written by other processes are seen
            // before deciding what to delete.
            RefreshCaches();
            string fullName = wbWrap.FullName;
            if (_nameCache.Contains(fullName) && !_nameCache.IsEmpty(fullName))
            {
                List<string> nameList = _nameCache.GetNameList(fullName);
                using (Names names = wbWrap.Names)
                {
                    foreach (string name in nameList)
                    {
                        names.Delete(name);
                        NamedRangeTimeStampCache.Instance.RemoveTimeStamp(name, wbWrap);

                    }
                }
                _nameCache.Remove(fullName);
            }

            // Paste and update state for this path is cleared on every save, even when no names
            // were pending.
            _flagCache.Remove(fullName);
            _updateCache.Remove(fullName);
        }

        private void AppEvents_WorkbookBeforeCloseEvent(Workbook WbWrap, ref bool cancel)
        {
            RefreshCaches();
            if (_flagCache.GetFlag(WbWrap.FullName) || _updateCache.Contains(WbWrap.FullName))
            {
                if (UserOfficeSettings.Default.AutoGenerateNamedRanges && UserOfficeSettings.Default.UnsavedNamedRangePrompt)
                {
                    if (WbWrap.Saved)
                    {
                        // Clearing Saved makes Excel treat the workbook as changed, so the user is
                        // asked to save before it closes.
                        WbWrap.Saved = false;
                    }

                    ToastNotificationManager.Instance.Show(ResourceStrings.Excel_NamedRanges_UnsavedNamesPrompt, ToastNotificationType.Warning);
                }
            }
        }

        /// <summary>
        /// Static variant that builds its own shared-memory manager, so it depends only on shared
        /// memory and not on this instance's caches.
        /// </summary>
        public static void AppEvents_NamedRangeBeforeCloseEvent(Workbook WbWrap, ref bool Cancel)
        {
            var memMgr = new NamedRangeSharedMemoryManager();
            var filePaths = memMgr.GetFlagsFromUpdateFlagSharedMemory();
            if (filePaths == null)
            {
                return;
            }

            var flags = memMgr.GetFlagsFromFlagSharedMemory();
            bool isUpdateFlagPresent = true;
            var filePathUpdates = new HashSet<string>(filePaths);
            // Returns without prompting when this workbook's path is not among the update flags.
            if (!filePathUpdates.Contains(WbWrap.FullName))
            {
                return;
            }
            if(flags != null)
            {
                // Any paste flag whose path is in the update list suppresses the prompt, even if
                // that path belongs to another workbook.
                foreach(var flag in flags)
                {
                    if(filePathUpdates.Contains(flag.FilePath))
                    {
                        isUpdateFlagPresent = false;
                    }
                }
            }

            if (isUpdateFlagPresent && UserOfficeSettings.Default.AutoGenerateNamedRanges && UserOfficeSettings.Default.UnsavedNamedRangePrompt)
            {
                if (WbWrap.Saved)
                {
                    WbWrap.Saved = false;
                }

                ToastNotificationManager.Instance.Show(ResourceStrings.Excel_NamedRanges_UnsavedNamesPrompt, ToastNotificationType.Warning);
                // All paths read above are removed from the update shared memory, not only this
                // workbook's, so each is prompted at most once.
                memMgr.DeleteDataFromUpdateFlagSharedMemory(filePaths.ToList());
            }
        }
        #endregion

        #region Plugin related operations
        /// <summary>
        /// Order matters only in that all three must run before the callers read _nameCache,
        /// _flagCache or _updateCache.
        /// </summary>
        private void RefreshCaches()
        {
            RefreshNameCache();
            RefreshPasteFlagCache();
            RefreshUpdateFlagCache();
        }

        private void RefreshNameCache()
        {
            // Takes the names from shared memory and updates the cache and
            // removes the process names from shared memory at the end.
            if (_sharedMemoryMngr.GetNamesFromNameSharedMemory() != null)
            {
                var deleteList = new List<NameInfo>();
                foreach (var name in _sharedMemoryMngr.GetNamesFromNameSharedMemory())
                {
                    try
                    {
                        // Only names actually present locally are removed from shared memory; the
                        // rest stay for other processes that own them.
                        if (_nameCache.Remove(name.FilePath, name.Name))
                        {
                            deleteList.Add(name);
                        }
                    }
                    catch (IndexOutOfRangeException)
                    {
                    }
                }
                _sharedMemoryMngr.DeleteDataFromNameSharedMemory(deleteList);
            }
        }

        private void RefreshPasteFlagCache()
        {
            // Takes the paste flags from shared memory and updates the Dictionary
            if (_sharedMemoryMngr.GetFlagsFromFlagSharedMemory() != null)
            {
                var deletelist = new List<PasteFlag>();
                foreach (PasteFlag flag in _sharedMemoryMngr.GetFlagsFromFlagSharedMemory())
                {
                    // Only files already tracked locally are updated, and they are set to true
                    // whatever the flag's stored value; flags for unknown files stay in shared
                    // memory.
                    if (_flagCache.ContainsKey(flag.FilePath))
                    {
                        _flagCache.SetFlag(flag.FilePath, true);
                        deletelist.Add(flag);
                    }
                }
                _sharedMemoryMngr.DeleteDataFromPasteFlagSharedMemory(deletelist);
            }
        }

        private void RefreshUpdateFlagCache()
        {
            var fileList = _sharedMemoryMngr.GetFlagsFromUpdateFlagSharedMemory();
            var deleteList = new List<string>();
            if (fileList != null)
            {
                foreach (var fileName in fileList)
                {
                    // New paths go into the local set and are consumed from shared memory; paths
                    // already cached are left in shared memory.
                    if(!_updateCache.Contains(fileName))
                    {
                        _updateCache.Add(fileName);
                        deleteList.Add(fileName);
                    }
                }
            }
            // Skips the shared-memory rewrite when nothing new was consumed.
            if(deleteList.Count > 0)
            {
                _sharedMemoryMngr.DeleteDataFromUpdateFlagSharedMemory(deleteList);
            }
        }
        #endregion

        #region Core Operations
        /// <summary>
        /// Adds a workbook-level name for the range and registers it so it can be removed on save
        /// or prompted on close.
        /// </summary>
        public static string CreateMELMEFENAutoNamedRange(Range range)
        {
            using (var wksht = range.Worksheet)
            using (var wkbk = wksht.Workbook)
            using (var app = wkbk.Application)
            using (var names = wkbk.Names)            
            {
                // Calculation is switched to manual while the name is added, and the finally block
                // restores the previous mode even if adding fails.
                var excelReCalcCurrentMode = app.Calculation;
                try
                {
                    app.Calculation = OfficeWrapperEnums.ExcelCalculation.xlCalculationManual;
                    // The "N" format gives 32 hex digits without hyphens, so names look like
                    // CIQANR_ followed by 32 characters, 39 in all, and are unique per call.
                    var namedRangeName = cPreAutoNamedRangeTag + System.Guid.NewGuid().ToString("N");
                    names.Add(namedRangeName, range, false);
                    NamedRangeTimeStampCache.Instance.AddTimeStamp(namedRangeName, wkbk);
                    var filePath = wkbk.FullName;
                    // With no plugin type, the name goes into this process's delete cache;
                    // otherwise only the file path is published to update shared memory for
                    // another process to pick up.
                    if (RegistryOfficeSettings.Default.PluginType == OfficeApplicationId.None)
                    {
                        Default.GetNamedRangeCache().Add(filePath, namedRangeName);
                    }
                    else
                    {
                        Default.GetSharedMemory().SetUpdateSharedMemoryData(filePath);
                    }

                    // A false paste flag is added only if the path is not yet tracked, so an
                    // existing true flag is not reset.
                    if (!Default.GetFlagCache().ContainsKey(filePath))
                    {
                        Default.GetFlagCache().Add(filePath, false);
                    }
                    if (!string.IsNullOrEmpty(namedRangeName))
                    {
                        // The address is absolute and external, including the workbook and sheet,
                        // so the same cell maps to one cached name across sheets.
                        var adddressName = range.GetAddressLocal(true, true, true);
                        NamedRangeCache.Instance.AddCachedItem(filePath, adddressName, namedRangeName, wkbk);
                    }
                    return namedRangeName;
                }
                finally
                {
                    app.Calculation = excelReCalcCurrentMode;
                }
            }
        }

        /// <summary>
        /// Returns false only when the user declines after being warned that the active workbook
        /// has at least NAMED_RANGES_MAX_NUMBER names; every other path allows the operation.
        /// </summary>
        public static bool HighNamedRangesNumberWarning(Application app)
        {
            if (UserOfficeSettings.Default.AutoGenerateNamedRanges)
            {
                Workbook wkbk = null;
                if (app.TryGetActiveWorkbook(out wkbk, false))
                {
                    using (wkbk)
                    using (var names = wkbk.Names)
                    {
                        var namesCount = names.Count;
                        // With a limit of 1000, a workbook holding 999 names passes silently and
                        // one holding 1000 triggers the prompt.
                        if (UserOfficeSettings.Default.HighNamedRangesNumberWarning && namesCount >= NAMED_RANGES_MAX_NUMBER)
                        {
                            string message = string.Empty; 

                            var result = HighNamedRangeNumberDoNotShowAgainPrompt.Show(
                                string.Format(
                                    ResourceStrings.Excel_NamedRange_HighNamedRangesNumber, 
                                    NAMED_RANGES_MAX_NUMBER, 
                                    message));

                            // Both disable choices turn the warning off permanently and save the
                            // setting before returning.
                            if (result == DoNotShowAgainResult.ContinueAndDisable)
                            {
                                UserOfficeSettings.Default.HighNamedRangesNumberWarning = false;
                                UserOfficeSettings.Default.Save();
                                return true;
                            }
                            else if (result == DoNotShowAgainResult.CancelAndDisable)
                            {
                                UserOfficeSettings.Default.HighNamedRangesNumberWarning = false;
                                UserOfficeSettings.Default.Save();
                                return false; //Do not allow copy paste
                            }
                            else if (result == DoNotShowAgainResult.Continue)
                            {
                                return true;
                            }
                            else
                            {
                                return false; //Do not allow copy paste
                            }                            
                        }
                    }
                    return true;
                }
            }
            return true;
        }

        /// <summary>
        /// Must be paired with Uninitialize on the same Application so the handler is detached and
        /// this instance is no longer referenced by it.
        /// </summary>
        public void Initialize(Application application)
        {
            application.WorkbookCloseEvent += AppEvents_WorkbookCloseEvent;
        }

        public void Uninitialize(Application application)
        {
            application.WorkbookCloseEvent -= AppEvents_WorkbookCloseEvent;
        }
        #endregion

        #region App Events

        /// <summary>
        /// Hands close notifications to NamedRangeCache so its per-workbook entries follow the
        /// workbook's lifetime.
        /// </summary>
        private void AppEvents_WorkbookCloseEvent(Workbook wbWrap)
        {
            NamedRangeCache.Instance.OnWorkbookClose(wbWrap);
        }

        #endregion

        /// <summary>
        /// Lock object used only by EnsureDefault.
        /// </summary>
        private static object _sync = new object();
        private static int NAMED_RANGES_MAX_NUMBER = 1000;
        public const string cPreAutoNamedRangeTag = "CIQANR_";
        private static NamedRangeManager _default;
        /// <summary>
        /// Per workbook full path, names created locally that must be deleted before save.
        /// </summary>
        private NameToDeleteCache _nameCache;
        /// <summary>
        /// Per workbook full path, whether a paste has been recorded.
        /// </summary>
        private PasteFlagCache _flagCache;
        /// <summary>
        /// Workbook full paths taken from update shared memory, used to decide the close prompt.
        /// </summary>
        private HashSet<string> _updateCache;
        private NamedRangeSharedMemoryManager _sharedMemoryMngr;
    }
}
