using System;
using System.Collections.Generic;
using System.Linq;
using FENDALIO.Logging;
using FENDALIO.Utilities.Helper;

namespace FENDALIO.Linking.NamedRange
{
    /// <summary>
    /// Wraps three named shared memory blocks that let Excel processes exchange pasted names, paste
    /// flags and updated file paths. Every write reads the current contents, merges, and writes
    /// back the whole array.
    /// </summary>
    public class NamedRangeSharedMemoryManager
    {
        #region Plugin memory shared constants
        // The Shared memory that contains the names which are created during copy/paste operations
        public const string PASTED_NAME_SHARED_MEMORY = "MITEZA.ExcelLinking.NameSharedMemory";

        // The Shared memory that should contain the flags indicating paste,
        // so that we should ignore that during Workbook close event
        public const string PASTE_FLAG_SHARED_MEMORY = "MITEZA.ExcelLinking.FlagSharedMemory";

        // The Shared memory that contains the file paths of workbooks
        // whose named ranges were updated
        public const string UPDATE_FLAG_SHARED_MEMORY = "MITEZA.ExcelLinking.UpdateSharedMemory";
        #endregion

        #region Constructor and  member variables
        public NamedRangeSharedMemoryManager()
        {
            // All three blocks use the same size parameters. Their meaning is defined by
            // NameRangeSharedMemory.
            _pastedNames = new NameRangeSharedMemory(PASTED_NAME_SHARED_MEMORY, 51200L, 512000L, 1000);
            _pasteFlags = new NameRangeSharedMemory(PASTE_FLAG_SHARED_MEMORY, 51200L, 512000L, 1000);
            _updateFlags = new NameRangeSharedMemory(UPDATE_FLAG_SHARED_MEMORY, 51200L, 512000L, 1000);
        }

        private NameRangeSharedMemory _pastedNames;
        private NameRangeSharedMemory _pasteFlags;
        private NameRangeSharedMemory _updateFlags;

        #endregion

        /// <summary>
        /// This will get multiple names in that process from MemoryMappedFile
        /// </summary>
        /// <returns>Array of NameInfo that contains the Name and the FilePath</returns>
        public NameInfo[] GetNamesFromNameSharedMemory()
        {
            if (_pastedNames.DataAvailable)
            {
                return _pastedNames.GetSharedMemoryData<NameInfo[]>();
            }
            return null;
        }

        /// <summary>
        /// This will get multiple flags based on filepath and paste value in MemoryMappedFile
        /// </summary>
        /// <returns>Array of PasteFlag that has filepath and boolean value indicating paste or not</returns>
        public PasteFlag[] GetFlagsFromFlagSharedMemory()
        {
            if (_pasteFlags.DataAvailable)
            {
                return _pasteFlags.GetSharedMemoryData<PasteFlag[]>();
            }
            return null;
        }

        /// <summary>
        /// Get all the Update flags from the shared memory
        /// </summary>
        /// <returns></returns>
        public string[] GetFlagsFromUpdateFlagSharedMemory()
        {
            if (_updateFlags.DataAvailable)
            {
                return _updateFlags.GetSharedMemoryData<string[]>();
            }
            return null;
        }

        /// <summary>
        /// For a single process we will add single MemoryMappedFile data each time
        /// When a new process appends this will add the data to already existing
        /// IList data in MMF and write it back to MMF
        /// </summary>
        /// <param name="nameInfo">Name and its filepath</param>
        public void SetNameSharedMemoryData(NameInfo nameInfo)
        {
            var inputArray = new NameInfo[] { nameInfo };
            var CombinedArray = AppendNameSharedMemoryData(inputArray);
            _pastedNames.SetSharedMemoryData(CombinedArray);
        }

        /// <summary>
        /// For a single process set multiple files path in MemoryMappedFile
        /// With multiple worksheets for each open workbook we should set multiple Filepath
        /// When a new process appends this will add the data to already existing
        /// IList data in MMF and write it back to MMF
        /// </summary>
        /// <param name="nameInfos">List of Name with its filepath</param>
        public void SetNameSharedMemoryData(NameInfo[] nameInfos)
        {
            var CombinedArray = AppendNameSharedMemoryData(nameInfos);
            _pastedNames.SetSharedMemoryData(CombinedArray);
        }

        public void SetUpdateSharedMemoryData(string filePath)
        {
            var inputArray = new string[] { filePath };
            var CombinedArray = AppendUpdateSharedMemoryData(inputArray);
            _updateFlags.SetSharedMemoryData(CombinedArray);
        }

        /// <summary>
        /// For a single process set multiple files path in MemoryMappedFile
        ///  When a new process appends this will add the data to already existing
        ///  IList data in MMF and write it back to MMF
        /// </summary>
        /// <param name="filePaths">Filepath list</param>
        public void SetUpdateSharedMemoryData(string[] filePaths)
        {
            var CombinedArray = AppendUpdateSharedMemoryData(filePaths);
            _updateFlags.SetSharedMemoryData(CombinedArray);
        }


        /// <summary>
        /// basically everytime a process writes a name to shared memory  we append that with the existing data
        /// </summary>
        /// <param name="nameList">Names to append to the shared memory</param>
        /// <returns>Combined array of shared memory</returns>
        private NameInfo[] AppendNameSharedMemoryData(NameInfo[] nameList)
        {
            if (_pastedNames.DataAvailable)
            {
                // Reading and rewriting are separate steps with no lock here. Two processes
                // appending at once can each write back a merge that lacks the other's entry.
                var sharedMemoryValueList = new List<NameInfo>(GetNamesFromNameSharedMemory().Concat(nameList));
                return sharedMemoryValueList.ToArray();
            }
            return nameList;
        }

        /// <summary>
        /// For a single process we will add single MemoryMappedFile data each time
        /// When a new process appends this will add the data to already existing
        /// IList data in MMF and write it back to MMF
        /// </summary>
        /// <param name="flag">Flag indicating if its paste</param>
        public void SetFlagSharedMemoryData(PasteFlag flag)
        {
            PasteFlag[] inputArray = new PasteFlag[] { flag };
            PasteFlag[] CombinedArray = AppendFlagSharedMemoryData(inputArray);
            _pasteFlags.SetSharedMemoryData(CombinedArray);
        }


        /// <summary>
        /// For a single process we will add single MemoryMappedFile data each time
        /// When a new process appends this will add the data to already existing
        /// IList data in MMF and write it back to MMF
        /// </summary>
        /// <param name="flags">Flags indicating if its paste</param>
        public void SetFlagSharedMemoryData(PasteFlag[] flags)
        {
            PasteFlag[] CombinedArray = AppendFlagSharedMemoryData(flags);
            _pasteFlags.SetSharedMemoryData(CombinedArray);
        }

        private PasteFlag[] AppendFlagSharedMemoryData(PasteFlag[] flagList)
        {
            if (_pasteFlags.DataAvailable)
            {
                var sharedMemoryValueList = new List<PasteFlag>(GetFlagsFromFlagSharedMemory().Concat(flagList));
                return sharedMemoryValueList.ToArray();
            }
            return flagList;
        }

        private string[] AppendUpdateSharedMemoryData(string[] flagList)
        {
            if (_updateFlags.DataAvailable)
            {
                // The HashSet removes duplicates, so the same path posted twice is stored once.
                // Names and paste flags are not deduplicated.
                return (new HashSet<string>(new List<string>(GetFlagsFromUpdateFlagSharedMemory().Concat(flagList)))).ToArray();
            }
            return flagList;
        }

        public void DeleteDataFromNameSharedMemory(List<NameInfo> nameToDeleteList)
        {
            // Regroups the entries by file so that each name is removed per file. A file whose
            // last name is removed leaves the mapping entirely.
            var existingNamesInfo = GetNamesFromNameSharedMemory();
            var fileNameMapping = new Dictionary<string, HashSet<string>>();
            // This throws when shared memory has no data, because existingNamesInfo is then null.
            // Callers only reach here after a non-null read.
            foreach (var namesInfo in existingNamesInfo)
            {
                HashSet<string> nameLists = null;
                if (fileNameMapping.TryGetValue(namesInfo.FilePath, out nameLists))
                {
                    nameLists.Add(namesInfo.Name);
                }
                else
                {
                    nameLists = new HashSet<string>();
                    nameLists.Add(namesInfo.Name);
                    fileNameMapping.Add(namesInfo.FilePath, nameLists);
                }
            }
            foreach (var fileNameToDelete in nameToDeleteList)
            {
                HashSet<string> nameLists = null;
                if (fileNameMapping.TryGetValue(fileNameToDelete.FilePath, out nameLists))
                {
                    nameLists.Remove(fileNameToDelete.Name);
                    if (nameLists.Count == 0)
                    {
                        fileNameMapping.Remove(fileNameToDelete.FilePath);
                    }
                }
            }
            var newListOfNamesInfo = new List<NameInfo>();
            foreach (var keyValuePair in fileNameMapping)
            {
                foreach (var name in keyValuePair.Value)
                {
                    NameInfo nameInfo = new NameInfo(keyValuePair.Key, name);
                    newListOfNamesInfo.Add(nameInfo);
                }
            }
            // Clearing first makes the following Set write exactly the remaining list, not an
            // append onto the old data.
            _pastedNames.Clear();
            SetNameSharedMemoryData(newListOfNamesInfo.ToArray());
        }

        public void DeleteDataFromPasteFlagSharedMemory(List<PasteFlag> flagToDeleteList)
        {
            var existingPasteFlags = GetFlagsFromFlagSharedMemory();
            var fileFlagMapping = new Dictionary<string, bool>();
            foreach (var flag in existingPasteFlags)
            {
                // Appended paste flags are not deduplicated, so a later flag for the same file
                // replaces an earlier one here.
                fileFlagMapping[flag.FilePath] = flag.Flag;
            }
            foreach (var fileNameToDelete in flagToDeleteList)
            {
                fileFlagMapping.Remove(fileNameToDelete.FilePath);
            }
            var newListOfPasteFlags = new List<PasteFlag>();
            foreach (var keyValuePair in fileFlagMapping)
            {
                PasteFlag flag = new PasteFlag(keyValuePair.Key, keyValuePair.Value);
                newListOfPasteFlags.Add(flag);
            }
            _pasteFlags.Clear();
            SetFlagSharedMemoryData(newListOfPasteFlags.ToArray());
        }

        public void DeleteDataFromUpdateFlagSharedMemory(List<string> flagToDeleteList)
        {
            // Throws ArgumentNullException when no update data is present, because the HashSet
            // constructor rejects null.
            var existingFileflag = new HashSet<string>(GetFlagsFromUpdateFlagSharedMemory());
            foreach (var flag in flagToDeleteList)
            {
                existingFileflag.Remove(flag);
            }
            _updateFlags.Clear();
            SetUpdateSharedMemoryData(existingFileflag.ToArray());
        }

        /// <summary>
        /// Remove all the existing memory shared names
        /// </summary>
        public void NameSharedMemoryCleanup()
        {
            _pastedNames.Clear();
        }

        /// <summary>
        /// Remove all the existing memory shared paste flags
        /// </summary>
        public void FlagSharedMemoryCleanup()
        {
            _pasteFlags.Clear();
        }

        /// <summary>
        /// Remove all the existing memory shared update flags
        /// </summary>
        public void UpdateSharedMemoryCleanup()
        {
            _updateFlags.Clear();
        }

        public void SharedMemoryCleanup()
        {
            _pastedNames.Clear();
            _pasteFlags.Clear();
            _updateFlags.Clear();
        }

        public void Dispose()
        {
            _pastedNames.Dispose();
            _pasteFlags.Dispose();
            _updateFlags.Dispose();
        }
    }
}
