/*
 * Finds the command router object that PowerPoint's COM add-in publishes. It looks the add-in up
 * by prog ID in the host's COM add-in list and releases the COM references it opened along the
 * way.
 */
using Microsoft.Office.Interop.PowerPoint;

namespace WELRINIX.Clients.Office.PowerPoint.Modeling
{
    public class PowerPointModelingApiProvider : WELRINIX.Clients.Office.Common.Modeling.OfficeModelingApiProvider
    {
        /// <summary>
        /// Holds the same text as PowerPointConstants.MitezaOfficeToolsComAddinProgId, but the two
        /// are separate constants, so editing one does not change the other.
        /// </summary>
        protected const string ApiProgId = "MITEZA.PowerPointShell";
        public PowerPointModelingApiProvider(Microsoft.Practices.Unity.IUnityContainer container)
            : base(container)
        {
        }

        /// <summary>
        /// Casts the base model's Application to PowerPoint's Application. For a COM object this
        /// cast is a QueryInterface, and it throws InvalidCastException if the host does not
        /// support that interface.
        /// </summary>
        protected Microsoft.Office.Interop.PowerPoint.Application Application
        {
            get
            {
                return ((Microsoft.Office.Interop.PowerPoint.Application)(base.Model.Application));
            }
        }

        /// <summary>
        /// Returns the add-in's Object, or null when Item returns null.
        /// </summary>
        protected override object InnerGetCommandRouter()
        {
            object result = null;

            // This is fetched outside the try block. If it throws, nothing has been opened yet, so
            // there is nothing to release.
            Microsoft.Office.Core.COMAddIns addins = this.Application.COMAddIns;

            Microsoft.Office.Core.COMAddIn addin = null;

            try
            {
                // Boxed into an object because Item takes its index by reference as a VARIANT.
                object progId = PowerPointModelingApiProvider.ApiProgId;

                // If the lookup throws, the finally block still releases the collection and the
                // exception passes to the caller.
                addin = addins.Item(ref progId);

                if (addin != null)
                {
                    // The published object is not released here. Its reference passes to the
                    // caller, while the add-in wrapper itself is released below.
                    result = addin.Object;
                }
            }
            finally
            {
                if (addins != null)
                {
                    WELRINIX.Clients.Office.Common.CommonUtilities.SafeReleaseComObject(addins);
                }
                if (addin != null)
                {
                    WELRINIX.Clients.Office.Common.CommonUtilities.SafeReleaseComObject(addin);
                }
            }

            return result;
        }
    }
}
