using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using FENDALIO.IO;
using System.Diagnostics;
using FENDALIO.PlatformInvoke;
using FENDALIO.Utilities.Helper;
using FENDALIO.Logging;
using MITEZA.WindowsHelper;

namespace FENDALIO.WindowsHelper
{
    public class ClipboardChainRepairer
    {
        private static ClipboardChainRepairer _default;
        private static object _sync = new object();

        /// <summary>
        /// Double-checked lazy creation; the barrier stops another thread from seeing _default
        /// before the constructor has finished.
        /// </summary>
        private static void EnsureDefault()
        {
            if (_default == null)
            {
                lock (_sync)
                {
                    if (_default == null)
                    {
                        ClipboardChainRepairer newDefault = new ClipboardChainRepairer();
                        System.Threading.Thread.MemoryBarrier();
                        _default = newDefault;
                    }
                }
            }
        }

        public static void Initialize()
        {
            //Moved all the initialization code to the static constructor,
            //and this is now just a wrapper for an unnecessary utility
            //that might be needed by Common.
            EnsureDefault();            
        }

        public static ClipboardChainRepairer Default
        {
            get
            {
                EnsureDefault();
                return _default;
            }
        }
        
        /// <summary>
        /// Maps a clipboard-chain window handle to the next handle in the chain, both stored as
        /// 32-bit ints.
        /// </summary>
        public Dictionary<int, int> ActiveClipboardHandles
        {
            get
            {
                if (_activeClipboardHandles == null)
                {
                    _activeClipboardHandles = new Dictionary<int, int>();
                }
                return _activeClipboardHandles;
            }
        }
        
        private Dictionary<int, int> _activeClipboardHandles;                        
        private String _repairFileName = Path.Combine(RegistryOfficeSettings.Default.FormulaBuilderMetadata, "clipboardChain.bin");
        /// <summary>
        /// Lock named across processes, so every process using the shared chain file serialises its
        /// reads and writes.
        /// </summary>
        static private GlobalReaderWriterLock s_readerWriterLock = new GlobalReaderWriterLock("MELMEFENClipboardChainLock", 1);
        static private FileSystemWatcher s_fileWatcher;
        static private bool s_fileWatcherChanging = false;
        static private volatile bool s_fileWatcherPending = false;
        
        private ClipboardChainRepairer()
        {
            _activeClipboardHandles = ReadListFromFile();            
        }

        /// <summary>
        /// A change to the shared file by any process reloads the in-memory map. If the watcher
        /// cannot be created, the class still works, but without that sync.
        /// </summary>
        static ClipboardChainRepairer()
        {
            try
            {
                s_fileWatcher = new FileSystemWatcher(RegistryOfficeSettings.Default.FormulaBuilderMetadata);
                s_fileWatcher.NotifyFilter = NotifyFilters.LastWrite; // should be enough for our needs
                s_fileWatcher.IncludeSubdirectories = false;
                s_fileWatcher.Filter = "clipboardChain.bin";
                s_fileWatcher.Changed += new FileSystemEventHandler(_fileWatcher_Changed);
                s_fileWatcher.EnableRaisingEvents = true; //turn on notifications
            } 
            catch (Exception e)//not expecting this to fail, but will handle anyway
            {
                Logger.Default.Error(e);
                if (s_fileWatcher != null)
                {
                    s_fileWatcher.Dispose();
                }
                s_fileWatcher = null;//just in case
            }
            
        }

        static void _fileWatcher_Changed(object sender, FileSystemEventArgs e)
        {
            // Notifications stay on while reloading, so a change made meanwhile marks another
            // reload as pending; the finally only makes sure they are on.
            s_fileWatcherPending = true;
            while (s_fileWatcherPending && !s_fileWatcherChanging)
            {
                lock (_sync)
                {
                    if (!s_fileWatcherChanging)
                    {
                        try
                        {
                            s_fileWatcherChanging = true;
                            s_fileWatcherPending = false;
                            // The whole dictionary is replaced, so callers keep a local reference
                            // for the duration of an update-and-write.
                            Default._activeClipboardHandles = Default.ReadListFromFile();
                            ClipboardNotifier.LogAThing(TraceEventType.Verbose, TraceEventId.ClipboardChainRepairUpdatedInMemoryDictionary,
                                "ClipboardChainRepairer::_fileWatcher_Changed() - Updated active handles in response to file change event");
                        }
                        finally
                        {
                            s_fileWatcherChanging = false;
                            s_fileWatcher.EnableRaisingEvents = true;
                        }
                    }
                }
            }

        }
        /// <summary>
        /// If the file can't be serialized, we don't know if it is valid or not, so the only
        /// thing we can do is delete it to avoid errors when reading it next time.
        /// </summary>
        private void WriteListToFile(Dictionary<int, int> activeClipboardHandles)
        {
            Exception error = null;
            s_readerWriterLock.AcquireWriterLock();//wait for lock to be acquired            
            
            try //note: this doesn't sping, even under heavy load, but seems to still function .. provided good lock.
            {                
                using (var stream = new FileStream(_repairFileName, FileMode.Create, FileAccess.Write, FileShare.None))
                using (var writer = new BinaryWriter(stream))
                {
                    writer.Write(activeClipboardHandles.Count);
                    foreach (var pair in activeClipboardHandles)
                    {
                        writer.Write(pair.Key);
                        writer.Write(pair.Value);
                    }
                }
            }
            catch (Exception ex) //no exception to avoid blocking use flow since it's ok to not be able to repair the chain when necessary
            {
                Logger.Default.Error(ex);
                error = ex;
                // Only a SerializationException deletes the file; I/O errors leave it in place for
                // the next attempt.
                if (ex is SerializationException)
                {
                    try
                    {
                        if (File.Exists(_repairFileName))
                        {
                            File.Delete(_repairFileName);
                        }
                    }
                    catch (Exception e)
                    {
                        Logger.Default.Error(e);
                        error = e;
                    }
                }
            }
            finally
            {
                s_readerWriterLock.ReleaseWriterLock();
                if (error == null)
                {
                    ClipboardNotifier.LogAThing(TraceEventType.Verbose, TraceEventId.ClipboardChainRepairWriteListToFileSuccessful,
                                                "ClipboardChainRepairer::WriteListToFile() - Successful");
                }
                else
                {
                    ClipboardNotifier.LogAThing(TraceEventType.Error, TraceEventId.ClipboardChainRepairWriteListToFileSuccessful,
                                                String.Format("ClipboardChainRepairer::WriteListToFile() - Error writing file - {0}", error.ToString()));
                }
            }            
        }

        private Dictionary<int, int> ReadListFromFile()
        {
            Exception error = null;
            s_readerWriterLock.AcquireReaderLock();//wait for lock to be acquired            
            try
            {                
                if (File.Exists(_repairFileName))
                {
                    using (var stream = new FileStream(_repairFileName, FileMode.Open, FileAccess.Read, FileShare.None))
                    using (var reader = new BinaryReader(stream))
                    {
                        // A length that does not fit the layout marks the file as corrupt, which
                        // leads to its deletion in the catch block. A missing file just yields an
                        // empty map.
                        if (stream.Length < sizeof(int))
                        {
                            throw new SerializationException("The clipboard chain file is invalid.");
                        }
                        int count = reader.ReadInt32();
                        // Example: count 3 requires exactly 4 + 3*8 = 28 bytes; any other length
                        // is rejected, as is a negative count.
                        if (count < 0 || stream.Length != sizeof(int) + (long)count * 2 * sizeof(int))
                        {
                            throw new SerializationException("The clipboard chain file is invalid.");
                        }
                        var handles = new Dictionary<int, int>(count);
                        for (int i = 0; i < count; i++)
                        {
                            int key = reader.ReadInt32();
                            // Indexer assignment, so a repeated key keeps the last value instead
                            // of throwing.
                            handles[key] = reader.ReadInt32();
                        }
                        return handles;
                    }
                }
            }
            catch (Exception ex) //no exception to avoid blocking user flow since we can continue without the repair information (this is a workaround)
            {
                Logger.Default.Error(ex, "ClipboardChainRepairer - error reading from file");
                error = ex;
                if (ex is SerializationException)
                {
                    try
                    {
                        if (File.Exists(_repairFileName))
                        {
                            File.Delete(_repairFileName);
                        }
                    }
                    catch (Exception e)
                    {
                        Logger.Default.Error(e, "ClipboardChainRepairer - error deleting file after error reading it");
                        error = e;
                    }
                }
            }
            finally
            {                
                s_readerWriterLock.ReleaseReaderLock();
                if (error == null)
                {
                    ClipboardNotifier.LogAThing(TraceEventType.Verbose, TraceEventId.ClipboardChainRepairReadListFromFileSuccessful,
                                                "ClipboardChainRepairer::ReadListFromFile() - Successful");
                }
                else
                {
                    ClipboardNotifier.LogAThing(TraceEventType.Error, TraceEventId.ClipboardChainRepairReadListFromFileSuccessful,
                                                String.Format("ClipboardChainRepairer::ReadListFromFile() - Error reading file - {0}", error.ToString()));
                }
            }
            // Reached when the file is missing or unreadable; it always returns a fresh empty map.
            return new Dictionary<int, int>();//to avoid null
        }

        /// <summary>
        /// Note:   This needs to be called *after* any ChangeClipboardChain calls involving this handle to ensure
        ///         that the handle that we grab is the handle to the Root of this clipboard chain link.
        /// </summary>        
        public void AddActiveCliboardHandle(IntPtr handle, IntPtr nextHandle)
        {
            //don't think we'll ever hit this, but just to be safe.
            int key = 0;
            int value = 0;
            try
            {
                // ToInt32 throws on a 64-bit handle above the int range; the catch then logs the
                // entry and does not store it.
                key = handle.ToInt32();
                value = nextHandle.ToInt32();
                var dictionary = ActiveClipboardHandles; //note making a local reference to the dictionary so that it doesn't change underneath us between the Update/Remove actions and the Write to file action.  Lame ...
                
                //sometimes we try to add a handle that already exists with a different value. 
                if (dictionary.ContainsKey(key) && dictionary[key] != value)
                {
                    dictionary[key] = value;
                }
                else
                {
                    dictionary.Add(key, value);
                }

                ClipboardNotifier.LogAThing(TraceEventType.Verbose, TraceEventId.ClipboardChainRepairAddHandle, 
                                            String.Format("ClipboardChainRepairer::AddActiveClipboardHandle({0},{1})", key, value));
                
                WriteListToFile(dictionary);
            }
            catch (Exception ex)//no rethrow to avoid blocking user work flow (repair file may be potentially unusable)
            {                
                Logger.Default.Error(ex, String.Format("ClipboardChainRepairer::AddActiveCliboardHandle({0}, {1})", key, value));
            }
        }

        public void UpdateActiveClipboardHandle(IntPtr handle, IntPtr newNextHandle)
        {
            //don't think we'll ever hit this path, but just to be safe.
            int key = 0;
            int newValue = 0;
            try            
            {
                var dictionary = ActiveClipboardHandles; //note making a local reference to the dictionary so that it doesn't change underneath us between the Update/Remove actions and the Write to file action.  Lame ...
                key = handle.ToInt32();
                newValue = newNextHandle.ToInt32();

                // Unknown handles and unchanged values are ignored, so nothing is written for
                // them.
                if (dictionary.ContainsKey(key) && dictionary[key] != newValue)
                {
                    dictionary[key] = newValue;

                    ClipboardNotifier.LogAThing(TraceEventType.Verbose, TraceEventId.ClipboardChainRepairUpdatedInMemoryDictionary,
                                                String.Format("ClipboardChainRepairer::UpdateActiveClipbaordHandle({0},{1})", key, newValue));
                    
                    WriteListToFile(dictionary);
                }                
            }
            catch (Exception ex)//no rethrow to avoid blocking user work flow (repair file may be potentially unusable)
            {                
                Logger.Default.Error(ex, String.Format("ClipboardChainRepairer::UpdateActiveClipboardHandle({0},{1})", key, newValue));
            }                        
        }

        public void RemoveActiveClipboardHandle(IntPtr handle)
        {
            //don't think we'll ever hit this path, but just to be safe.
            int key = 0;
            try
            {
                var dictionary = ActiveClipboardHandles; //note making a local reference to the dictionary so that it doesn't change underneath us between the Update/Remove actions and the Write to file action.  Lame ...
                key = handle.ToInt32();  
                // Removing a key that is not present is allowed, but it still rewrites the file.
                dictionary.Remove(key);

                ClipboardNotifier.LogAThing(TraceEventType.Verbose, TraceEventId.ClipboardChainRepairRemoveHandle,
                                            String.Format("ClipboardChainRepairer::RemoveActiveClipbaordHandle({0})", key));
                
                WriteListToFile(dictionary);                
            }
            catch (Exception ex)//no rethrow to avoid blocking user work flow (repair file may be potentially unusable)
            {
                Logger.Default.Error(ex, String.Format("ClipboardChainRepairer::RemoveActiveClipboardHandle({0})", key));
            }
        }

        /// <summary>
        /// Iterate over the active clipboard handles and fix chain
        /// </summary>
        public void RepairChain()
        {
            int numBroken = 0; //for logging
            Exception error = null;
            try
            {   
                // Removal is deferred, because RemoveActiveClipboardHandle changes the dictionary
                // being enumerated.
                var keysToRemove = new List<IntPtr>(); //have to do this to avoid modifying the dictionary in the foreach loop, which throws exception

                foreach (var pair in ActiveClipboardHandles)//NOTE: Dictionary.Keys and Dictionary.Values return *new* collections!
                {
                    var handle = new IntPtr(pair.Key);
                    var nextHandle = new IntPtr(pair.Value);
                    // Only entries whose own window is gone get unlinked. The chain is only
                    // spliced past it when the next handle is zero or still a live window; either
                    // way the entry is dropped.
                    if (!User32.IsWindow(handle))//ASSUMPTION: "Helper Windows" can result in Not Handled clipboard formats
                    {
                        if (pair.Value == 0 || User32.IsWindow(nextHandle)) //going to look like case 3/4, but really, case 2A
                        {
                            ClipboardWrapper.ChangeClipboardChain(handle, nextHandle);
                        }
                        keysToRemove.Add(handle);
                    }                    
                }

                numBroken = keysToRemove.Count;
                foreach (var key in keysToRemove)
                {
                    // Each removal rewrites the shared file once, so N broken entries mean N
                    // writes.
                    RemoveActiveClipboardHandle(key);    
                }                
            }
            catch (Exception ex)//no rethrow to avoid blocking user-flow (assume there is nothing we will be able to do if there is something preventing us from this)            
            {
                Logger.Default.Error(ex, "ClipboardChainRepairer::RepairChain()");
                error = ex;
            }
            finally
            {
                if (error == null && numBroken == 0)
                {
                    ClipboardNotifier.LogAThing(TraceEventType.Verbose, TraceEventId.ClipboardChainRepairNotNecessary, 
                                                "ClipboardChainRepairer::RepairChain() - Nothing needed to be repaired. :D");
                }
                else
                {
                    // Successful repairs are also logged at Error level, under the NotNecessary
                    // event id.
                    ClipboardNotifier.LogAThing(TraceEventType.Error, TraceEventId.ClipboardChainRepairNotNecessary,
                                                (error == null)
                                                    ? String.Format("ClipboardChainRepairer::RepairChain() - {0} window{1} repaired successfully",
                                                        numBroken, (numBroken==1) ? String.Empty : "s")
                                                    : String.Format("ClipboardChainRepairer::RepairChain() - Error repairing chain - {0}", error.ToString())
                                               );
                }
            }
        }
    }

    
}
