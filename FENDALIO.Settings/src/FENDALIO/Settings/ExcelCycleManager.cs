/*
 * Merges the built-in Excel cycles from ExcelMiCycleManager with the user cycles from
 * CustomCycleLookup into one Id-keyed dictionary, and forwards their change notifications. The
 * constructor subscribes CycleChanged to both sources. CycleChanged clears the cached lists and
 * the dictionary before OnCycleChanged runs, and Dispose removes both subscriptions.
 */
using System.Collections.Generic;
using System.Linq;
using FENDALIO.Interfaces;
using FENDALIO.Utilities;

namespace FENDALIO.Settings
{
    public class ExcelCycleManager: System.IDisposable
    {
        public VoidEventHandler OnCycleChanged;
        static ExcelCycleManager _instance;
        IEnumerable<IFormatCycle> _miCycles;
        IEnumerable<IFormatCycle> _customCycles;
        Dictionary<string, IFormatCycle> _cycleById;

        protected ExcelCycleManager()
        {
            ExcelMiCycleManager.Instance.MiCycleUpdated += CycleChanged;
            CustomCycleLookup.Instance.CyclesChanged += CycleChanged;
        }

        public static ExcelCycleManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ExcelCycleManager();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Both sources are cached on first use, and CycleChanged resets both caches, so
        /// _miCycles, _customCycles and _cycleById are rebuilt after a change.
        /// </summary>
        IEnumerable<IFormatCycle> MiCycles =>
            _miCycles ?? (_miCycles = ExcelMiCycleManager.Instance.CycleSettings.FormatCycles.Values.JsonClone().Cast<IFormatCycle>());

        IEnumerable<IFormatCycle> CustomCycles =>
            _customCycles ?? (_customCycles = CustomCycleLookup.Instance.Values.Cast<IFormatCycle>());

        void CycleChanged()
        {
            _miCycles = null;
            _customCycles = null;
            _cycleById = null;
            OnCycleChanged?.Invoke();
        }

        #region IDispose

        public void Dispose()
        {
            ExcelMiCycleManager.Instance.MiCycleUpdated -= CycleChanged;
            CustomCycleLookup.Instance.CyclesChanged -= CycleChanged;
        }

        /// <summary>
        /// The built-in reload that follows raises nothing, because MiCycleManager announces only
        /// when an earlier copy existed. The caches here are cleared when
        /// CustomCycleLookup.Invalidate raises CyclesChanged, unless an EventSuspensionKey defers
        /// it.
        /// </summary>
        internal void Invalidate()
        {
            ExcelMiCycleManager.Instance.InvalidateCache();
            CustomCycleLookup.Instance.Invalidate();
        }

        #endregion

        /// <summary>
        /// ToDictionary throws ArgumentException if a built-in and a custom cycle share an Id. An
        /// empty result is rebuilt on every access.
        /// </summary>
        public Dictionary<string, IFormatCycle> CycleByGuid => _cycleById == null || _cycleById.Count == 0 ? 
            (_cycleById = MiCycles.Concat(CustomCycles).ToDictionary(cycle => cycle.Id)) : _cycleById;
    }
}
