/*
 * Runs two cleanup actions, each confirmed by the user first. ClearBrowserCache removes a per-user
 * roaming folder and the cache entries whose URL matches a filter. ClearIsolatedStorage deletes
 * the IsolatedStorage folders under local and roaming app data. Each action asks a Yes/No/Cancel
 * question and acts only on Yes, so No and Cancel both do nothing. Failures inside the delete
 * steps are logged and not rethrown.
 */
using System;
using System.Windows.Forms;
using System.Windows.Threading;
using FENDALIO.Logging;
using MITEZA.PluginManager.Model;
using MITEZA.Localization;
using System.IO;

namespace MITEZA.PluginManager.ViewModel
{
    internal class ClearCacheAppDataViewModel
    {
       /// <summary>
       /// These paths are built from environment variables when the object is created; Path.Combine
       /// throws if a variable is missing, so construction itself would fail.
       /// </summary>
       string _localAppDataPath = Path.Combine(Environment.GetEnvironmentVariable("LocalAppData"), "IsolatedStorage");
       string _appDataPath = Path.Combine(Environment.GetEnvironmentVariable("AppData"), "IsolatedStorage");
       string _edgecachePath = Path.Combine(Environment.GetEnvironmentVariable("AppData"), "WELRINIX\\Office");
        public ClearCacheAppDataViewModel()
        {
        }

        public void ClearBrowserCache()
        {
            DialogResult dr = MessageBox.Show(ResourceStrings.PluginManager_ClearMIIeCacheConfirmation, "Fabrikam Insight", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);

            // This folder is deleted only when the user answers Yes; a delete failure is logged.
            if (dr == DialogResult.Yes && Directory.Exists(_edgecachePath))
            {
                // A separate try, so a failed folder delete is logged without stopping the
                // cache-entry step below.
                try
                {
                    DeleteIsolatedStorageFiles(_edgecachePath);
                }
                catch (Exception exp)
                {
                    Logger.Default.Error(exp.ToString());
                }
            }
            
            // Clear MI Cache only
            if (dr == DialogResult.Yes)
            {
                try
                {
                    // An entry matches when its URL contains any of these substrings;
                    // String.Contains compares case-sensitively.
                    string[] filterStrings ={"valvalor", "welrinix", "lanbelio", "snldev", "snlnet", "spgmidev", "spgmistage"};

                    new IECacheClearer().DeleteCacheEntries(CacheEntryURLFilter(filterStrings), false);

                    // The completion message appears only when deleting the entries threw nothing.
                    System.Windows.MessageBox.Show(ResourceStrings.PluginManager_ClearMIIeCacheComplete, "Fabrikam Insight", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Information);
                }
                catch (Exception exp)
                {
                    Logger.Default.Error(exp.ToString());
                }
            }
        }

        private Func<string, bool> CacheEntryURLFilter(string[] filterStrings)
        {
            // The filter returns true at the first matching substring; with an empty array it
            // returns false for every URL.
            return delegate(string url)
            {
                foreach(var f in filterStrings)
                {
                    if (url.Contains(f))
                        return true;
                }
                return false;
            };
        }
        
        public void ClearIsolatedStorage()
        {
            DialogResult dr = MessageBox.Show(ResourceStrings.PluginManager_ClearAppDataPrompt, "Fabrikam Insight", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);

            if (dr == DialogResult.Yes)
            {
                try
                {
                    // If the first delete throws, the second folder is not deleted and the
                    // completion message is not shown.
                    if (Directory.Exists(_localAppDataPath))
                    {
                        DeleteIsolatedStorageFiles(_localAppDataPath);
                    }

                    if (Directory.Exists(_appDataPath))
                    {
                        DeleteIsolatedStorageFiles(_appDataPath);
                    }

                    System.Windows.MessageBox.Show(ResourceStrings.PluginManager_ClearAppDataComplete, "Fabrikam Insight", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Information);
                }
                catch (Exception exp)
                {
                    Logger.Default.Error(exp.ToString());
                }
            }
        }

        private void DeleteIsolatedStorageFiles(string path)
        {
            DirectoryInfo di = new DirectoryInfo(path);
            // Deletes the folder itself along with all its files and subfolders, not just its
            // contents; a locked file makes this throw.
            di.Delete(true);
        }

       
    }
}
