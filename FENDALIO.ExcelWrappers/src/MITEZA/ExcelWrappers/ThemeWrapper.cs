/*
 * Wraps an Office theme COM object so callers reach its color scheme through another wrapper
 * rather than the raw interop type. Instances are reused from a shared pool when one is available.
 */
using System;
using FENDALIO.ComWrappers;
using FENDALIO.OfficeWrappers;
using Excel = Microsoft.Office.Interop.Excel;
using Microsoft.Office.Core;

namespace MITEZA.ExcelWrappers
{
    public class ThemeWrapper : ComWrapper<Microsoft.Office.Core.OfficeTheme>, IDisposable
    {
        public static ThemeWrapper CreateWrapper(Microsoft.Office.Core.OfficeTheme wrappedObject)
        {
            // The as cast yields null both when the pool is empty and when it returns some other
            // type, and either case falls through to construction.
            ThemeWrapper newWrapper = WrapperPoolsManager.GetWrapper(typeof(ThemeWrapper)) as ThemeWrapper;

            if (newWrapper != null)
            {
                newWrapper.Initialize(wrappedObject);
            }
            else
            {
                newWrapper = new ThemeWrapper(wrappedObject);
            }

            return newWrapper;
        }

        /// <summary>
        /// Private, so CreateWrapper is the only way to get an instance.
        /// </summary>
        private ThemeWrapper(Microsoft.Office.Core.OfficeTheme wrappedObject) : base(wrappedObject)
        {
        }

        public FENDALIO.OfficeWrappers.ThemeColorScheme ThemeColorScheme
        {
            get
            {
                // Each read builds a new color scheme wrapper.
                return FENDALIO.OfficeWrappers.ThemeColorScheme.CreateWrapper(WrappedObject.ThemeColorScheme);
            }
        }

        #region IDisposable Members

        public override void Dispose()
        {
            base.Dispose();
        }
        #endregion  // IDisposable
    }
}
