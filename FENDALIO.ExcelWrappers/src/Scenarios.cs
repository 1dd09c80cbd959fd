/*
 * Wraps Excel's scenario collection with zero-based and name indexers, enumeration, Add and a
 * case-insensitive Contains. Both indexers hand out new Scenario wrappers. The int indexer checks
 * bounds itself and maps to COM's one-based Item, while the name indexer relies on COM and
 * translates one COM error into IndexOutOfRangeException. TryGetScenarioByName builds on the name
 * indexer to turn lookup failures into false.
 */
using System;
using FENDALIO.ComWrappers;
using MITEZA.Localization;

namespace FENDALIO.ExcelWrappers
{
    /// <summary>
    /// Excel application class for collection of scenarios
    /// </summary>
    public class Scenarios : ComWrapper<Microsoft.Office.Interop.Excel.Scenarios>, IEnumerableComWrapper<Scenario>, System.Collections.Generic.IEnumerable<Scenario>
    {
        /// <summary>
        /// Reuses a pooled wrapper when WrapperPoolsManager has one, otherwise constructs a new
        /// one.
        /// </summary>
        public static Scenarios CreateWrapper(Microsoft.Office.Interop.Excel.Scenarios wrappedObject)
        {
            var wrapper = WrapperPoolsManager.GetWrapper(typeof(Scenarios)) as Scenarios;
            if (wrapper != null)
            {
                wrapper.Initialize(wrappedObject);
            }
            else
            {
                wrapper = new Scenarios(wrappedObject);
            }
            return wrapper;
        }

        private Scenarios(Microsoft.Office.Interop.Excel.Scenarios wrappedObject) : base(wrappedObject) { }

        public int Count
        {
            get { return WrappedObject.Count; }
        }

        public Scenario this[string name]
        {
            get
            {
                try
                {
                    return Scenario.CreateWrapper(WrappedObject.Item(name));
                }
                catch (System.Runtime.InteropServices.COMException e)
                {
                    // Only this error code becomes IndexOutOfRangeException, with the localized
                    // message naming the scenario; other COM errors are rethrown as they are.
                    if (e.ErrorCode == unchecked( (int)0x8002000B ))
                    {
                        throw new IndexOutOfRangeException(string.Format(ResourceStrings.NotAScenarioInTheCollection, (name)));
                    }
                    else
                    {
                        throw;
                    }
                }
            }
        }

        public Scenario this[int index]
        {
            get
            {
                // Valid indexes run from 0 to Count - 1; with Count 3, an index of 3 or -1 throws
                // before COM is called.
                if (index < 0 || index > Count - 1)
                {
                    throw new IndexOutOfRangeException(string.Format(ResourceStrings.IndexOutOfRangeExceptionMessage, index, Count, ResourceStrings.Scenarios));
                }

                // COM items are one-based, so index 0 fetches Item(1).
                return Scenario.CreateWrapper(WrappedObject.Item(index + 1));
            }
        }

        public System.Collections.Generic.IEnumerator<Scenario> GetEnumerator()
        {
            return new ComWrapperEnumerator<Scenario>(this);
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Creates the scenario with the values argument left missing, an empty comment, and Locked
        /// and Hidden both false. It then fetches the scenario again by name to return a wrapper,
        /// rather than using the result of Add.
        /// </summary>
        public Scenario Add(string Name, Range ChangingCells)
        {
            this.WrappedObject.Add(Name, ChangingCells.GetUnsafeRange(), Type.Missing, string.Empty, false, false);
            return Scenario.CreateWrapper(WrappedObject.Item(Name));
        }

        public bool Contains(string scenarioName)
        {
            bool isFound = false;
            // Walks COM items 1 to Count, so an empty collection returns false without any lookup.
            for (int i = 1; i <= Count; i++)
            {
                // Each scenario wrapper is disposed by using before the next one is created,
                // including the one that matched.
                using (var currentScenario = Scenario.CreateWrapper(WrappedObject.Item(i)))
                {
                    // Names are compared ordinally while ignoring case, so "Base" matches "base".
                    if (currentScenario.Name.Equals(scenarioName, StringComparison.OrdinalIgnoreCase))
                    {
                        isFound = true;
                        break;
                    }
                }
            }
            return isFound;
        }

        /// <summary>
        /// The name indexer turns one COM error code into IndexOutOfRangeException and rethrows all
        /// other COMExceptions. That means the false branch here covers a COMException carrying
        /// this other code, and an unknown name reported as IndexOutOfRangeException.
        /// </summary>
        public bool TryGetScenarioByName(string scenarioName, out Scenario scenario)
        {
            // scenario stays null on every false return.
            scenario = null;
            try
            {
                scenario = this[scenarioName];
                return true;
            }
            catch (IndexOutOfRangeException)
            {
                return false;
            }
            catch (System.Runtime.InteropServices.COMException ce)
            {
                if (ce.ErrorCode == -2146827284)
                {
                    return false;
                }
                else
                {
                    throw;
                }
            }            
        }
    }
}
