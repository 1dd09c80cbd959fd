/*
 * Wraps an Excel Style, exposing its name, its built-in flag and deletion. Equality is by name, so
 * two wrappers around different COM objects compare equal when their style names match. Clone
 * wraps the same COM object again, after a call that increments the reference count of the runtime
 * callable wrapper.
 */
using System;
using FENDALIO.ComWrappers;

namespace FENDALIO.ExcelWrappers
{
    using Excel = Microsoft.Office.Interop.Excel;
    /// <summary>
    /// COM Style wrapper. 
    /// </summary>
    public class Style : ComWrapper<Excel.Style>, IEquatable<Style>
    {
        /// <summary> Creates a wrapper over Style COM/Interop object. Reuses a wrapper instance
        /// from a pool, if an instance is available. 
        /// </summary>
        /// <param name="wrappedObject">Style Interop object.</param>
        /// <returns> Style wrapper.</returns>
        public static Style CreateWrapper(Excel.Style wrappedObject)
        {
            Style wrapper = WrapperPoolsManager.GetWrapper(typeof(Style)) as Style;
            if (wrapper != null)
                wrapper.Initialize(wrappedObject);
            else
                wrapper = new Style(wrappedObject);
            return wrapper;
        }

        private Style(Excel.Style style)
            : base(style)
        {
        }
        public Style Clone()
        {
            return Style.CreateWrapper((Excel.Style)ComWrapperHelperFunctions.IncrementRuntimeCallableWrapperReferenceCount(WrappedObject));
        }
        public void Delete()
        {
            WrappedObject.Delete();
        }

        public bool BuiltIn { get { return WrappedObject.BuiltIn; } }
        public string Name { get { return WrappedObject.Name; } }
        public bool Equals(Style other)
        {
            if (other == null) 
                return false;
            if (object.ReferenceEquals(this, other))
                return true;
            // string.Equals is ordinal and case-sensitive, so "Normal" and "normal" do not match.
            // A null Name on this side throws.
            return this.Name.Equals(other.Name);
        }
        public override int GetHashCode()
        {
            // The hash is taken from the name, which keeps it consistent with Equals; a null name
            // hashes to 0.
            if (this.Name != null) 
                return this.Name.GetHashCode(); 
            return 0;
        }
    }
}
