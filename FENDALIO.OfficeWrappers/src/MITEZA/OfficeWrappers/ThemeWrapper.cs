/*
 * Wraps an Office theme object through the pooled factory. It exposes the theme's color scheme as
 * a FENDALIO ThemeColorScheme wrapper, built fresh on every read from the theme's
 * ThemeColorScheme. The Dispose override only calls the base disposal.
 */
using Microsoft.Office.Core;
using System;
using FENDALIO.ComWrappers;
using MITEZA.OfficeWrappers;

namespace MITEZA.OfficeWrappers
{
    public class ThemeWrapper : ComWrapper<OfficeTheme>, IDisposable
    {
        /// <summary>
        /// Pooled factory: a recycled ThemeWrapper is rebound with Initialize; otherwise a new one
        /// is constructed through the private constructor.
        /// </summary>
        public static ThemeWrapper CreateWrapper(OfficeTheme wrappedObject)
        {
            ThemeWrapper newInstance = WrapperPoolsManager.GetWrapper(typeof(ThemeWrapper)) as ThemeWrapper;
            if (newInstance != null)
            {
                newInstance.Initialize(wrappedObject);
            }
            else
            {
                newInstance = new ThemeWrapper(wrappedObject);
            }

            return newInstance;
        }

        private ThemeWrapper(OfficeTheme wrappedObject) : base(wrappedObject)
        {
        }

        public FENDALIO.OfficeWrappers.ThemeColorScheme ThemeColorScheme 
        {
            // Each read calls ThemeColorScheme.CreateWrapper again, so callers get a separate
            // wrapper every time.
            get { return FENDALIO.OfficeWrappers.ThemeColorScheme.CreateWrapper(this.WrappedObject.ThemeColorScheme); }
        }

        public override void Dispose()
        {
            base.Dispose();
        }
    }
}
