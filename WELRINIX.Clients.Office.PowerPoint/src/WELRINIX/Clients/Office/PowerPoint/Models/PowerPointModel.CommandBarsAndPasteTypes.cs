/*
 * Part of the PowerPoint model. It declares string-keyed lookups for command bar popups and
 * buttons, a string-to-string map named for button actions, the three default paste kinds and the
 * PowerPoint Application object, which only code inside the class can set.
 */
using Microsoft.Office.Interop.PowerPoint;
using Microsoft.Practices.Prism.Commands;
using WELRINIX.Clients.Office.Common.Models;
using WELRINIX.Clients.Office.Common.Models.Actions;
using WELRINIX.Clients.Office.Common.Models.Metadata;
using WELRINIX.Clients.Office.Common.Properties;
using WELRINIX.Clients.Office.Common.Storage.Folder;
using WELRINIX.Clients.Office.Excel.Modeling;
using WELRINIX.Services.Common.Client.Json;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading.Tasks;

namespace WELRINIX.Clients.Office.PowerPoint.Models
{
    public partial class PowerPointModel : OfficeModel, IPowerPointModel
    {
        private readonly Dictionary<string, Microsoft.Office.Core.CommandBarPopup> commandBars;
        private readonly Dictionary<string, Microsoft.Office.Core.CommandBarButton> commandBarButtons;
        private readonly Dictionary<string, string> commandBarButtonActionMap;

        public enum DefaultPasteType
        {
            Text,
            Picture,
            Table
        }

        public Application PowerPoint { get; private set; }

        #region IPowerPointModel
        /// <summary>
        /// Explicit interface member: callers holding an IPowerPointModel reach the class's own
        /// SecuritySynchronizationComplete through this forwarder.
        /// </summary>
        void IPowerPointModel.SecuritySynchronizationComplete()
        {
            SecuritySynchronizationComplete();
        }

        #endregion
    }
}
