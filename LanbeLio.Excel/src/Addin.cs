using System;
using FENDALIO.ExcelWrappers;

namespace LanbeLio.Excel
{
    /// <summary>
    /// The formula add-in's hold on the Excel it runs in: the application, its events and its
    /// settings. The Excel tools create it at start-up with the application they were given.
    /// </summary>
    public class Addin : IDisposable
    {
        private static Addin s_default;

        private Addin(Application application)
        {
            GlobalApplicationWapper_DoNotDispose = application;
            AppEvents = new ApplicationEvents(application);
            ExcelInfo = new ExcelInfo(application);
        }

        public static Addin Default
        {
            get { return s_default; }
        }

        /// <summary>
        /// Makes the add-in over the tools' application; the formula add-in is not loaded as an
        /// Office add-in of its own here.
        /// </summary>
        public static void InitializeDummyMELMEFENAddin(Application application)
        {
            if (s_default != null)
                s_default.Dispose();
            s_default = new Addin(application);
        }

        /// <summary>
        /// Shared by the whole add-in; its owner disposes it, not the callers.
        /// </summary>
        public Application GlobalApplicationWapper_DoNotDispose { get; private set; }

        public ApplicationEvents AppEvents { get; private set; }

        public ExcelInfo ExcelInfo { get; private set; }

        public void Dispose()
        {
            AppEvents.Dispose();
            if (s_default == this)
                s_default = null;
        }
    }
}
