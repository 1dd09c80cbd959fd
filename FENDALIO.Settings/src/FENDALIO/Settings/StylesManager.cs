/*
 * Keeps the styles used by format cycles: built-in styles from an embedded JSON resource and user
 * styles saved under a storage key. RebuildCache merges both into a list, an Id map and an
 * upper-case name map, and a user style replaces a built-in one with the same caseless name. The
 * getters rebuild on demand whenever a cache is null or empty. Writing CustomExcelCellStyles
 * saves, rebuilds and then broadcasts a change notice. The name helpers check and generate names
 * against the merged list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FENDALIO.Interfaces;
using FENDALIO.Utilities;
using MITEZA.PubSub;

namespace FENDALIO.Settings
{
    public class StylesManager
    {
        /// <summary>
        /// Created on first access with a plain null check and no lock.
        /// </summary>
        private static StylesManager _instance;

        private List<FormatCycleStep> _customStyles;
        private List<FormatCycleStep> _mitezaStyles;
        private List<FormatCycleStep> _allStyles;

        private Dictionary<string, FormatCycleStep> _allStylesMap;
        /// <summary>
        /// Keyed by upper-cased style name; CaselessTryGetValue depends on this.
        /// </summary>
        private Dictionary<string, FormatCycleStep> _allStylesByNameMap;

        public static StylesManager Instance
        {
            get
            {
                if (_instance == null) _instance = new StylesManager();

                return _instance;
            }
        }

        public List<FormatCycleStep> CustomExcelCellStyles
        {
            get
            {
                // If storage holds nothing that parses, the rebuild leaves this null, so the
                // getter can return null and will rebuild again on the next read.
                if (_customStyles == null)
                {
                    RebuildCache();
                }

                return _customStyles;
            }
            // Saves first, rebuilds from storage second and broadcasts last, so listeners already
            // see the updated maps when they react.
            private set
            {
                var json = JsonUtilities.ToJson(value, true, false);
                StorageFolderWrapper.SetStorageItem("ExcelCustomFormatStyles", json);

                RebuildCache();

                PubSubManager.NotifyBroadcast("CustomStylesAndCycles:CustomStylesChanged", this, null);
            }
        }

        /// <summary>
        /// Drops any entry with the same Id before appending, so saving a style updates it instead
        /// of duplicating it; a null list is replaced by a new one.
        /// </summary>
        public void SetCustomStyle(FormatCycleStep customStyles)
        {
            var customStylesList = CustomExcelCellStyles ?? new List<FormatCycleStep>();
            customStylesList.RemoveAll(s => s.Id == customStyles.Id);
            customStylesList.Add(customStyles);

            CustomExcelCellStyles = customStylesList;
        }

        public void RemoveCustomStyle(string id)
        {
            var customStylesList = CustomExcelCellStyles;
            customStylesList.RemoveAll(s => s.Id == id);

            CustomExcelCellStyles = customStylesList;
        }

        public List<FormatCycleStep> MITEZAExcelCellStyles
        {
            get
            {
                // An empty result also triggers a reload, so if no built-in style is enabled the
                // resource is parsed again on each access.
                if (_mitezaStyles == null || _mitezaStyles.Count == 0)
                {
                    var styles = JsonUtilities.ParseJson<List<FormatCycleStep>>(CoreSettings.GetResourceAsString("Resources.MITEZAExcelCellFormatStyles.json"));
                    _mitezaStyles = FilterDisabledMITEZAExcelCellStyles(styles);
                    if (_mitezaStyles != null)
                    {
                        _mitezaStyles.Sort(FormatCycleStep.GetComparison());
                    }
                }

                return _mitezaStyles;
            }
        }

        private List<FormatCycleStep> FilterDisabledMITEZAExcelCellStyles(List<FormatCycleStep> styles)
        {
            List<FormatCycleStep> results = new List<FormatCycleStep>();
            foreach (FormatCycleStep style in styles)
            {
                if (style.Enabled)
                {
                    results.Add(style);
                }
            }
            return results;
        }

        public List<FormatCycleStep> ExcelCellStyles
        {
            get
            {
                // An empty cache counts as unbuilt, so every read rebuilds while there are no
                // styles at all.
                if (_allStyles == null || _allStyles.Count == 0) RebuildCache();

                return _allStyles;
            }
        }

        public Dictionary<string, FormatCycleStep> ExcelCellStylesMap
        {
            get
            {
                if (_allStylesMap == null || _allStylesMap.Count == 0) RebuildCache();

                return _allStylesMap;
            }
        }

        public Dictionary<string, FormatCycleStep> ExcelCellStylesByNameMap
        {
            get
            {
                if (_allStylesByNameMap == null || _allStylesByNameMap.Count == 0) RebuildCache();

                return _allStylesByNameMap;
            }
        }

        /// <summary>
        /// Rereads the custom styles from storage each time. Built-ins seed the name map, and
        /// custom styles then overwrite entries by upper-cased name; for example, a custom
        /// "heading" replaces a built-in "Heading". Two built-ins with the same caseless name, or
        /// two merged styles with the same Id, make ToDictionary throw.
        /// </summary>
        public void RebuildCache()
        {
            _allStyles = null;
            _allStylesMap = null;
            _allStylesByNameMap = null;

            _customStyles = null;
            var json = StorageFolderWrapper.GetStorageItemOrDefault<string>("ExcelCustomFormatStyles");
            _customStyles = JsonUtilities.ParseJson<List<FormatCycleStep>>(json);
            if (_customStyles != null)
            {
                _customStyles.Sort(FormatCycleStep.GetComparison());
            }
            
            _allStylesByNameMap = MITEZAExcelCellStyles.ToDictionary(style => style.Name.ToUpper());
            if (_customStyles != null)
            {
                foreach (FormatCycleStep customStyle in _customStyles)
                {
                    _allStylesByNameMap[customStyle.Name.ToUpper()] = customStyle;
                }
            }
            _allStyles = _allStylesByNameMap.Values.ToList();
            _allStylesMap = _allStyles.ToDictionary(style => style.Id);
        }

        /// <summary>
        /// Appends 1, 2, 3 and so on, shortening the base so the result stays within 40 characters.
        /// Example: a 40-character name already in use is tried next as its first 39 characters
        /// plus "1". It loops until a free name is found, and the empty id means almost any
        /// existing style counts as a clash.
        /// </summary>
        public string GetUniqueStyleName(string original)
        {
            if (!IsStyleNameInUse(original, string.Empty)) return original;

            string newName;
            var i = 1;
            do
            {
                var number = i.ToString();
                newName = original.Substring(0, Math.Min(40 - number.Length, original.Length)) + number;

                if (!IsStyleNameInUse(newName, string.Empty)) return newName;

                i++;
            } while (true);
        }

        /// <summary>
        /// Compares names caselessly and ignores the style whose Id equals id, so a style being
        /// renamed does not clash with itself.
        /// </summary>
        public bool IsStyleNameInUse(string name, string id)
        {
            var upperName = name.ToUpper();

            foreach (var style in ExcelCellStyles)
            {
                if (style.Name.ToUpper() == upperName && style.Id != id) return true;
            }

            return false;
        }
    }
}
