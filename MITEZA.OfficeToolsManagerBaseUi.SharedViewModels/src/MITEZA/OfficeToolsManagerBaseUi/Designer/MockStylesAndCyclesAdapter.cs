using System;
using System.Collections.Generic;
using System.Linq;
using FENDALIO.Interfaces;
using FENDALIO.Utilities;

namespace MITEZA.OfficeToolsManagerBaseUi.Designer
{
    /// <summary>
    /// Design-time styles and cycles adapter: styles and cycles are kept in memory, so the style
    /// and cycle editors can be shown in the designer.
    /// </summary>
    public class MockStylesAndCyclesAdapter : IStylesAndCyclesAdapter
    {
        private readonly List<FormatCycleStep> _customStyles = new List<FormatCycleStep>();
        private readonly Dictionary<string, CustomFormatCycle> _customCycles = new Dictionary<string, CustomFormatCycle>();

        public List<string> GetNativeFontNames() => new List<string> { "Arial", "Calibri", "Times New Roman" };

        public List<string> GetFontSizeList() => new List<string> { "8", "9", "10", "11", "12", "14", "16", "18", "20", "24" };

        public string GetDefaultFont() => "Calibri";

        public double GetDefaultFontSize() => 11;

        public string GetTextDirectionList() => JsonUtilities.ToJson(new List<string>(), true, false);

        /// <summary>
        /// Empty for an empty format, otherwise the format itself.
        /// </summary>
        public string ValidateNumberFormat(string format) => string.IsNullOrWhiteSpace(format) ? string.Empty : format;

        public List<FormatCycleStep> CustomStyles => _customStyles;

        public void SetStyle(FormatCycleStep style)
        {
            _customStyles.RemoveAll(s => s.Id == style.Id);
            _customStyles.Add(style);
        }

        public void DeleteCustomStyle(string id)
        {
            _customStyles.RemoveAll(s => s.Id == id);
        }

        public List<FormatCycleStep> MITEZAStyles { get; } = new List<FormatCycleStep>();

        public List<FormatCycleStep> ExcelCellStyles { get; } = new List<FormatCycleStep>();

        public Dictionary<string, CustomFormatCycle> CustomCycles => _customCycles;

        public bool TryGetDefaultStyleSetting(string key, out string value)
        {
            value = null;
            return false;
        }

        public bool TryGetDefaultStylePreviewSetting(string property, out string defaultPreviewValue)
        {
            defaultPreviewValue = null;
            return false;
        }

        public void SetCycle(CustomFormatCycle cycle)
        {
            _customCycles[cycle.Id] = cycle;
            CustomCyclesUpdated?.Invoke();
            CyclesUpdated?.Invoke();
        }

        public IOfficeToolsManagerAdapter GetCachedOTMAdapter() => new MockOfficeToolsManagerAdapter();

        public event VoidEventHandler CustomCyclesUpdated;

        public event VoidEventHandler CyclesUpdated;

        public string CaptureCellPropertyAutomationAction() => JsonUtilities.ToJson(new FormatCycleStep(true), true, false);

        public void DeleteCustomCycle(string id)
        {
            if (_customCycles.Remove(id))
            {
                CustomCyclesUpdated?.Invoke();
                CyclesUpdated?.Invoke();
            }
        }

        public void DeleteCustomCycle(int commandId)
        {
            CustomFormatCycle cycle = _customCycles.Values.FirstOrDefault(c => c.ExcelCommandId == commandId);
            if (cycle != null)
            {
                DeleteCustomCycle(cycle.Id);
            }
        }

        public bool IsCycleNameInUse(string name, string id)
        {
            return _customCycles.Values.Any(c => c.Id != id && string.Equals(c.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        public string GetNameForDuplicateCycle(string original)
        {
            return GetFreeName(original, n => IsCycleNameInUse(n, null));
        }

        public bool IsStyleNameInUse(string styleName, string id)
        {
            return _customStyles.Any(s => s.Id != id && string.Equals(s.Name, styleName, StringComparison.OrdinalIgnoreCase));
        }

        public string GetNameForDuplicateStyle(string name)
        {
            return GetFreeName(name, n => IsStyleNameInUse(n, null));
        }

        public FormatCycleStep CloneForEdit(FormatCycleStep model) => model.JsonClone();

        public void FillInDefaultSettings(List<FormatChange> model)
        {
        }

        public List<IFormatCycle> GetRelatedCycle(string id)
        {
            return _customCycles.Values.Where(c => c.StyleIds != null && c.StyleIds.Contains(id)).Cast<IFormatCycle>().ToList();
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// "Name (2)", "Name (3)"... the first one not in use.
        /// </summary>
        private static string GetFreeName(string name, Func<string, bool> inUse)
        {
            int number = 2;
            string candidate = name + " (" + number + ")";
            while (inUse(candidate))
            {
                number++;
                candidate = name + " (" + number + ")";
            }
            return candidate;
        }
    }
}
