using System;
using System.Collections.Generic;
using System.Linq;
using FENDALIO.ExcelWrappers;
using FENDALIO.OfficeWrappers.OfficeWrapperEnums;
using FENDALIO.Logging;
using FENDALIO.ExcelWrappers.Utils;

namespace FENDALIO.ExcelUndo
{
    /// <summary>
    /// Implements an <see cref="UndoStep"/> capable of undoing the effect of a change to the workbook's named ranges.
    /// </summary>
    public class NamedRangesUndoStep : UndoStep
    {
        /// <summary>
        /// Base class for internal named range states.
        /// </summary>
        internal abstract class NamedRangeStateBase
        {
            protected readonly string _name;

            /// <summary>
            /// Recovers the saved state.
            /// </summary>
            /// <param name="workbook">The <see cref="Workbook"/> to operate on.</param>
            internal abstract void RecoverState(Workbook workbook);

            internal string Name
            {
                get { return _name; }
            }

            protected NamedRangeStateBase(string name)
            {
                _name = name;
            }
        }

        /// <summary>
        /// Implements an internal state for representing the disappearance of a <see cref="Name"/>.
        /// </summary>
        internal class NonexistentNamedRangeState : NamedRangeStateBase
        {
            public NonexistentNamedRangeState(string name) : base(name)
            {
            }

            /// <summary>
            /// Undo of a name that did not exist deletes it only if it is present now, so a missing
            /// name is not an error.
            /// </summary>
            internal override void RecoverState(Workbook workbook)
            {
                using (Names names = workbook.Names)
                {
                    if (names.Contains(_name))
                    {
                        names.Delete(_name);
                    }
                }
            }
        }

        /// <summary>
        /// Implements an internal state for recovering of a <see cref="Name"/>.
        /// </summary>
        internal class NamedRangeState : NamedRangeStateBase
        {
            private readonly string _nameLocal;
            private readonly ExcelXLMMacroType _macroType;
            private readonly string _refersTo;
            /// <summary>
            /// The local and R1C1 forms are kept as objects because they are passed back unchanged
            /// to Add and to the setters.
            /// </summary>
            private readonly object _refersToLocal;
            private readonly object _refersToR1C1;
            private readonly object _refersToR1C1Local;
            private readonly bool _visible;
            private readonly string _shortcutKey;
            /// <summary>
            /// Categories are never read from the name, so recreated names always get empty
            /// categories.
            /// </summary>
            private readonly string _category = string.Empty;
            private readonly string _categoryLocal = string.Empty;

            internal NamedRangeState(Name namedRange) : base(namedRange.NameString)
            {
                _nameLocal = namedRange.NameLocal;
                _macroType = namedRange.MacroType;
                _refersTo = namedRange.RefersTo;
                _refersToLocal = namedRange.RefersToLocal;
                _refersToR1C1 = namedRange.RefersToR1C1;
                _refersToR1C1Local = namedRange.RefersToR1C1Local;
                // If reading Visible or ShortcutKey fails, the defaults false and null are used
                // and the state is still recorded.
                try
                {
                    _visible = namedRange.Visible;
                    _shortcutKey = namedRange.ShortcutKey;
                }
                catch (Exception)
                {
                    /*There are defined name hide them read removes missing part after last sharp sign and fails */
                }
            }

            /// <summary>
            /// A missing name is recreated with every saved property; an existing one is changed
            /// only when its RefersTo differs, so visibility and shortcut are left alone.
            /// </summary>
            internal override void RecoverState(Workbook workbook)
            {
                using (Names names = workbook.Names)
                {
                    if (!names.Contains(_name))
                    {
                        using (names.Add(_name, _refersTo, _visible, _macroType, _shortcutKey, _category, _nameLocal, _refersToLocal, _categoryLocal, _refersToR1C1, _refersToR1C1Local))
                        {
                            return;
                        }
                    }

                    using (Name name = names[_name])
                    {
                        // All four reference forms are reset together so they stay consistent with
                        // each other.
                        if (name.RefersTo != _refersTo)
                        {
                            name.RefersTo = _refersTo;
                            name.RefersToLocal = _refersToLocal;
                            name.RefersToR1C1 = _refersToR1C1;
                            name.RefersToR1C1Local = _refersToR1C1Local;
                        }
                    }
                }
            }
        }

        private readonly List<NamedRangeStateBase> _states = new List<NamedRangeStateBase>();
        /// <summary>
        /// True only for the whole-workbook constructor: undo then also deletes names that were
        /// added after learning.
        /// </summary>
        private readonly bool _fullSync;

        private NamedRangesUndoStep(Workbook workbook)
        {
            _fullSync = true;
            LearnCurrentState(workbook);
        }

        private NamedRangesUndoStep(Workbook workbook, string[] names)
        {
            LearnCurrentState(workbook, names);
        }

        /// <summary>
        /// In full-sync mode names not in the saved list are deleted first, then each saved state
        /// is reapplied.
        /// </summary>
        protected override void OnExecuteUndo(Application application, Workbook persistedWorkbook, Worksheet persistedWorksheet)
        {
            if (_fullSync)
            {
                using (Names names = persistedWorkbook.Names)
                {
                    names.DeleteNames(delegate(string name)
                                          {
                                              // The match is an exact, case-sensitive string
                                              // comparison on the stored name.
                                              return !_states.Any(x => x.Name == name);
                                          });
                }
            }

            foreach (NamedRangeStateBase state in _states)
            {
                state.RecoverState(persistedWorkbook);
            }
        }


        /// <summary>
        /// Returns null, so callers must handle the absence of a cloned step.
        /// </summary>
        internal override UndoStep CloneToDifferentWorksheet(Worksheet newWorksheet)
        {
            // we cannot do an effective cloning with named ranges
            return null;
        }

        /// <summary>
        /// Factory to create a new <see cref="NamedRangesUndoStep"/>.
        /// </summary>
        /// <param name="application">The <see cref="Application"/> to get the <see cref="Workbook"/> whose named ranges will be tracked.</param>
        /// <returns>A new <see cref="NamedRangesUndoStep"/>.</returns>
        public static UndoStep Create(Application application)
        {
            try
            {
                // The workbook is released after learning; the states hold only copied values.
                using (Workbook workbook = application.GetActiveWorkbook(false))
                {
                    return new NamedRangesUndoStep(workbook);
                }
            }
            catch (Exception e)
            {
                Logger.Default.Error(e, "Error during creation of NamedRangesUndoStep.");
                return new FaultedUndoStep(e);
            }
        }

        /// <summary>
        /// Factory to create a new <see cref="NamedRangesUndoStep"/>.
        /// </summary>
        /// <param name="application">The <see cref="Application"/> to get the <see cref="Workbook"/> whose named ranges will be tracked.</param>
        /// <param name="names">An array of named ranges to track.</param>
        /// <returns>A new <see cref="NamedRangesUndoStep"/>.</returns>
        public static UndoStep Create(Application application, string[] names)
        {
            // This null check sits outside the try, so it throws instead of returning a faulted
            // step.
            if (names == null)
            {
                throw new ArgumentNullException("names", GlobalMessages.PARAMETER_CANNOT_BE_NULL);
            }

            try
            {
                using (Workbook workbook = application.GetActiveWorkbook(false))
                {
                    return new NamedRangesUndoStep(workbook, names);
                }
            }
            catch (Exception e)
            {
                Logger.Default.Error(e, "Error during creation of NamedRangesUndoStep.");
                return new FaultedUndoStep(e);
            }
        }

        /// <summary>
        /// Factory to create a new <see cref="NamedRangesUndoStep"/>.
        /// </summary>
        /// <param name="workbook">The <see cref="Workbook"/> whose named ranges will be tracked.</param>
        /// <returns>A new <see cref="NamedRangesUndoStep"/>.</returns>
        public static UndoStep Create(Workbook workbook)
        {
            if (workbook == null)
            {
                throw new ArgumentNullException("workbook", GlobalMessages.PARAMETER_CANNOT_BE_NULL);
            }
            try
            {
                return new NamedRangesUndoStep(workbook);
            }
            catch (Exception e)
            {
                Logger.Default.Error(e, "Error during creation of NamedRangesUndoStep.");
                return new FaultedUndoStep(e);
            }
        }

        /// <summary>
        /// Factory to create a new <see cref="NamedRangesUndoStep"/>.
        /// </summary>
        /// <param name="workbook">The <see cref="Workbook"/> whose named ranges will be tracked.</param>
        /// <param name="names">An array of named ranges to track.</param>
        /// <returns>A new <see cref="NamedRangesUndoStep"/>.</returns>
        public static UndoStep Create(Workbook workbook, string[] names)
        {
            if (workbook == null)
            {
                throw new ArgumentNullException("workbook", GlobalMessages.PARAMETER_CANNOT_BE_NULL);
            }
            if (names == null)
            {
                throw new ArgumentNullException("names", GlobalMessages.PARAMETER_CANNOT_BE_NULL);
            }

            try
            {
                return new NamedRangesUndoStep(workbook, names);
            }
            catch (Exception e)
            {
                Logger.Default.Error(e, "Error during creation of NamedRangesUndoStep.");
                return new FaultedUndoStep(e);
            }
        }
        
        private void LearnCurrentState(Workbook workbook)
        {
            PersistByName(workbook, true, true);
            using (Names names = workbook.Names)
            {
                foreach (Name nm in names)
                {
                    using (nm)
                    {
                        _states.Add(new NamedRangeState(nm));
                    }
                }
            }
        }

        /// <summary>
        /// Each requested name is recorded either with its current definition or as absent, so undo
        /// can recreate or remove it; repeating a name in the list gives repeated states.
        /// </summary>
        private void LearnCurrentState(Workbook workbook, string[] stateNames)
        {
            PersistByName(workbook, true, true);
            using (Names names = workbook.Names)
            {
                foreach (string name in stateNames)
                {
                    if (names.Contains(name))
                    {
                        using (Name nm = names[name])
                        {
                            _states.Add(new NamedRangeState(nm));
                        }
                    }
                    else
                    {
                        _states.Add(new NonexistentNamedRangeState(name));
                    }
                }
            }
        }
    }
}
