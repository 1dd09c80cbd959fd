/*
 * Sets or clears a custom display name on one link, then writes the change back through
 * UpdateLinkInfo.
 */
using FENDALIO.Linking.Interfaces;
using System;
namespace MITEZA.Linking
{
    /// <summary>
    /// A specialized Automation Action for Change Source Display Name operations
    /// </summary>
    public class LimChangeDisplayNameAutomationAction : LimAutomationAction
    {
       
        protected string displayName;

        public LimChangeDisplayNameAutomationAction(ILinkDestination LinkDestination, string NewDisplayName)
                    : base(LinkDestination, "LimChangeDisplayName")
        {
            displayName = NewDisplayName;
        }

        protected override void AutomationTask()
        {
            // A null name clears the custom flag and sets the display name to an empty string. Any
            // other value, including "", is stored as a custom name.
            if(displayName != null)
            {
                linkDestination.LinkInfo.HasCustomDisplayName = true;
                linkDestination.LinkInfo.DisplayName = displayName;
            }
            else
            {
                linkDestination.LinkInfo.HasCustomDisplayName = false;
                linkDestination.LinkInfo.DisplayName = "";
            }

            // Writes the changed LinkInfo back for both branches.
            linkDestination.UpdateLinkInfo();
        }
    }
}
