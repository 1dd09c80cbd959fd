/*
 * Implements the Office add-in connection lifecycle and owns the shared office model for one
 * add-in instance. The model comes from an injected reference-counting provider. GetModel fetches
 * it lazily under a lock on this object, and OnConnection starts it with the host application.
 * OnStartupComplete runs the add-in checks, and OnDisconnection disposes the model's COM cache and
 * releases the provider reference. Fetch and teardown take the same lock, so a model request
 * cannot interleave with disconnection.
 */
using WELRINIX.Clients.Office.Common.Models;
using WELRINIX.Clients.Office.Common.Utilities;
using System;
using System.Linq;
using Extensibility;
using Microsoft.Practices.Unity;

namespace WELRINIX.Clients.Office.Common
{
	// This is the base class for any add-ins in the WELRINIX.Clients.Office suite, anything that connects to an Office Application
    public abstract class ConnectBase: MarshalByRefObject, IDTExtensibility2, IOfficeModelProvider
	{
		#region Constructor

        /// <summary>
        /// Unity fills this by property injection. It must be set before any model access,
        /// otherwise GetModel throws NullReferenceException.
        /// </summary>
        [Dependency]
        public ReferenceCountingProvider<OfficeModel> OfficeModelProvider { get; set; }

        /// <summary>
        /// Null until GetModel runs, and null again after OnDisconnection. Subclasses reading it
        /// directly bypass the lazy fetch.
        /// </summary>
        protected OfficeModel officeModel;

        private OfficeModel GetModel()
        {
            lock (this)
            {
                // Only the first call, or the first after a disconnection, takes a reference from
                // the provider; later calls reuse the cached model. This way each Get is matched
                // by one Release in OnDisconnection.
                if (officeModel == null)
                {
                    officeModel = OfficeModelProvider.Get();
                }

                return officeModel;
            }
        }
		#endregion

		#region IDTExtensibility2 Members

        public virtual void OnConnection(object application, ext_ConnectMode connectMode, object addInInst, ref Array custom)
        {
            LogWriterExtensions.WriteInfoMessage(Microsoft.Practices.EnterpriseLibrary.Logging.Logger.Writer, "OnConnection called {0}", GetHashCode());
            // GetModel runs before Start, so connection is normally where the provider reference
            // is taken.
            GetModel().Start(application);
            LogWriterExtensions.WriteInfoMessage(Microsoft.Practices.EnterpriseLibrary.Logging.Logger.Writer, "OnConnection called {0} DONE with ext_ConnectMode {1} ", GetHashCode(), connectMode);
        }

		public void OnStartupComplete(ref Array custom)
		{
			// The Office startup stopwatch is stopped here only while it is running and
			// MELMEFENProOfficeStartupTime is still zero or less.
			if(OfficeStartupPerformance.Default.IsRunning && OfficeModel.MELMEFENProOfficeStartupTime<=0)
			{
				OfficeStartupPerformance.Default.Stop();
			}

			// CheckAddins(false) runs only when AddInsInitialized is false, whereas EvaluateAddins
			// runs on every startup completion.
			if (!OfficeModel.AddInsInitialized)
			{
                LogWriterExtensions.WriteInfoMessage(Microsoft.Practices.EnterpriseLibrary.Logging.Logger.Writer, "CheckAddins Method is being Called during OnStartupComplete");
                GetModel().CheckAddins(false);
			}
			
			GetModel().EvaluateAddins();
            LogWriterExtensions.WriteInfoMessage(Microsoft.Practices.EnterpriseLibrary.Logging.Logger.Writer, "On Startup Completed");
		}
		
		public void OnBeginShutdown(ref Array custom)
		{
		}

        public virtual void OnDisconnection(ext_DisconnectMode RemoveMode, ref Array custom)
        {

            LogWriterExtensions.WriteInfoMessage(Microsoft.Practices.EnterpriseLibrary.Logging.Logger.Writer, "OnDisconnection called {0}", GetHashCode());
            lock (this)
            {
                LogWriterExtensions.WriteInfoMessage(Microsoft.Practices.EnterpriseLibrary.Logging.Logger.Writer, "OnDisconnection called {0} LOCKED", GetHashCode());
                try
                {
                    if (officeModel != null)
                    {
                        // The status change to false is sent only when the user unloaded the
                        // add-in (ext_dm_UserClosed) while the tools are running; other disconnect
                        // modes skip it.
                        if (RemoveMode == ext_DisconnectMode.ext_dm_UserClosed && officeModel.IsOfficeToolsRunning)
                        {
                            officeModel.InvokeMELMEFENProActiveStatusChange(false);
                            LogWriterExtensions.WriteInfoMessage(Microsoft.Practices.EnterpriseLibrary.Logging.Logger.Writer, "MELMEFENPro was manually Unchecked from COM-addin by User.");
                            LogWriterExtensions.WriteInfoMessage(Microsoft.Practices.EnterpriseLibrary.Logging.Logger.Writer, "Updating MelmefenPro Status. InvokeMELMEFENProActiveStatusChange = false");
                        }
                        // The steps run in this order: dispose the COM cache, clear the field so a
                        // later GetModel fetches afresh, then release the single reference that
                        // GetModel took.
                        officeModel.DisposeComObjectCache();
                        officeModel = null;
                        this.OfficeModelProvider.Release();
                    }
                }
                catch (Exception e)
                {
					//Safe catch and log the Native Exceptions occur during OnDisconnection
					LogWriterExtensions.WriteInfoMessage(Microsoft.Practices.EnterpriseLibrary.Logging.Logger.Writer, "An exception was caught during OnDisconnection: {0}", e.ToString());
                }

                LogWriterExtensions.WriteInfoMessage(Microsoft.Practices.EnterpriseLibrary.Logging.Logger.Writer, "OnDisconnection called {0} DONE with ext_DisconnectMode {1} ", GetHashCode(), RemoveMode);
            }            
        }

		public void OnAddInsUpdate(ref Array custom)
		{
		}
		
		#endregion

		#region IOfficeModelProvider Members

		/// <summary>
		/// Gets the official model for the add-in
		/// </summary>
        IOfficeModel IOfficeModelProvider.Model
		{
			get 
			{
				// Callers holding IOfficeModelProvider get the lazily fetched model, which can
				// trigger the provider fetch even before OnConnection.
				return GetModel();
			}
		}
		#endregion
	}
}
