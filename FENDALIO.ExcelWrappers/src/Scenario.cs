/*
 * Wraps one Excel scenario, exposing its read-only properties, deleting it, and applying it
 * through the COM Show call. During Show one COM error code is logged and reported as false
 * instead of being thrown.
 */
using System;
using System.Runtime.InteropServices;
using FENDALIO.Logging;
using FENDALIO.ComWrappers;

namespace FENDALIO.ExcelWrappers
{
    /// <summary>
    /// Excel application class for scenarios
    /// </summary>
    public class Scenario : ComWrapper<Microsoft.Office.Interop.Excel.Scenario>
    {
        /// <summary>
        /// Reuses a pooled wrapper through Initialize when WrapperPoolsManager supplies one,
        /// otherwise constructs a new one.
        /// </summary>
        public static Scenario CreateWrapper(Microsoft.Office.Interop.Excel.Scenario wrappedObject)
        {
            var wrapper = WrapperPoolsManager.GetWrapper(typeof(Scenario)) as Scenario;
            if (wrapper != null)
            {
                wrapper.Initialize(wrappedObject);
            }
            else
            {
                wrapper = new Scenario(wrappedObject);
            }
            return wrapper;
        }

        private Scenario(Microsoft.Office.Interop.Excel.Scenario wrappedObject) : base(wrappedObject) { }        

        public Range ChangingCells
        {
            // Each read wraps the scenario's COM range in a new Range wrapper.
            get { return Range.CreateWrapper(WrappedObject.ChangingCells); }            
        }

        public string Comment
        {
            get { return WrappedObject.Comment; }
        }

        public bool Hidden
        {
            get { return WrappedObject.Hidden; }
        }

        public bool Locked
        {
            get { return WrappedObject.Locked; }
        }

        public string Name
        {
            get { return WrappedObject.Name; }
        }

        public object Parent
        {
            get
            {
                return WrappedObject.Parent;
            }
        }

        public object Values
        {
            // Type.Missing passes no index, so the whole set of values is requested.
            get { return WrappedObject.get_Values(Type.Missing); }
        }

        public bool Delete()
        {
            return (bool)WrappedObject.Delete();
        }

        /// <summary>
        /// Shows the scenario in Excel and returns the COM result cast to bool.
        /// </summary>
        public bool Apply()
        {
            try
            {
                return (bool)WrappedObject.Show();
            }
            catch (COMException ce)
            {
                // Only this one error code is logged and turned into false; every other
                // COMException propagates unchanged.
                if (ce.ErrorCode == -2146827284)
                {
                    Logger.Default.Error(ce.Message);
                }
                else
                {
                    throw;
                }
                return false;
            }
        }
    }
}
