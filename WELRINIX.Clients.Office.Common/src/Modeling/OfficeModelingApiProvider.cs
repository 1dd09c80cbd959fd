/*
 * Wraps a command router that subclasses supply, exposing its late-bound calls as typed methods
 * and optionally the shared OfficeModel from a Unity container. Every router-based method starts
 * with GetCommandRouter. That method turns one specific ExternalException error code into a null
 * router, and logs and rethrows any other failure. Most methods treat a null router as "not
 * available" and return a fallback such as false, null, an empty dictionary or ShowWizard. Invoke
 * throws instead. Because the router is dynamic, member names and return types are checked only at
 * runtime, so a mismatch surfaces as a binder or cast exception at the call site.
 */
using FENDALIO.IPC.ServiceModel;
using Microsoft.Practices.Unity;
using Newtonsoft.Json;
using WELRINIX.Clients.Office.Common.Models;
using WELRINIX.Clients.Office.Common.Models.Formatting;
using WELRINIX.Clients.Office.Common.Remote;
using WELRINIX.Clients.Office.Common.Utilities;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace WELRINIX.Clients.Office.Common.Modeling
{
    public abstract class OfficeModelingApiProvider : RemoteObject
    {
        /// <summary>
        /// Used only by the Model getter; nothing is resolved at construction time.
        /// </summary>
        private readonly IUnityContainer container;

        protected OfficeModelingApiProvider(IUnityContainer container) : base(true)
        {
            this.container = container;
        }

        protected OfficeModel Model
        {
            get
            {
                // The provider is resolved from the container on every read rather than cached, so
                // each access reflects the current registration.
                ReferenceCountingProvider<OfficeModel> officeModelProvider = this.container.Resolve<ReferenceCountingProvider<OfficeModel>>();
                return officeModelProvider.Peek();
            }
        }

        /// <summary>
        /// Implementations may throw; GetCommandRouter decides whether the exception means "plugin
        /// unavailable" (null) or a real failure (rethrown).
        /// </summary>
        protected abstract object InnerGetCommandRouter();

        protected dynamic GetCommandRouter()
        {
            dynamic commandRouter = null;
            try
            {
                commandRouter = this.InnerGetCommandRouter();
            }
            catch (Exception ex)
            {
                // Only the single error code checked in IsPluginUnavailableException is swallowed;
                // every other exception is passed to HandleException and rethrown with its
                // original stack by the bare throw.
                if (!IsPluginUnavailableException(ex))
                {
                    ex.HandleException();
                    throw;
                }
            }

            // Still null here when the plugin-unavailable exception was swallowed, which is the
            // signal callers test for.
            return commandRouter;
        }

        public void TriggerLoginDialogStatusChange(bool status)
        {
            // All exceptions are swallowed, including the binder error raised when
            // NotifyLoginDialogStatus is called on a null router.
            try
            {
                var commandRouter = this.GetCommandRouter();
                commandRouter.NotifyLoginDialogStatus(status);
            }
            catch (Exception)
            {
            }
        }

        private bool IsPluginUnavailableException(Exception ex)
        {
            bool isPluginUnavailable = false;

            var comException = ex as ExternalException;
            // The error code is compared as a signed int, so it must stay in this negative form to
            // match ErrorCode.
            if (comException != null && comException.ErrorCode == -2147352565)
            {
                isPluginUnavailable = true;
            }

            return isPluginUnavailable;
        }

        public bool IsCommandRouterAvailable()
        {
            bool isRouterAvailable = true;
            // Exceptions other than the plugin-unavailable case propagate out of this method,
            // unlike TryInitialize, which handles them.
            var commandRouter = this.GetCommandRouter();
            if (commandRouter == null)
            {
                isRouterAvailable = false;
            }

            return isRouterAvailable;
        }

        public bool InvokeApiCommand(int commandId)
        {
            dynamic commandRouter = this.GetCommandRouter();
            if (commandRouter == null)
            {
                return false;
            }

            // The dynamic result is converted to bool at runtime; a non-bool return from the
            // router throws.
            return commandRouter.ExecuteById(commandId);
        }

        public bool InvokeCanExecuteApiCommand(int commandId)
        {
            dynamic commandRouter = this.GetCommandRouter();
            if (commandRouter == null)
            {
                return false;
            }

            return commandRouter.CanExecuteById(commandId);
        }

        public Dictionary<string, string> GetQuickKeysCollection()
        {
            // Starts empty so a null router yields an empty dictionary, but whatever GetQuickKeys
            // returns replaces it, null included.
            var quickKeyDictionary = new Dictionary<string, string>();
            dynamic commandRouter = this.GetCommandRouter();
            if (commandRouter != null)
            {
                quickKeyDictionary = commandRouter.GetQuickKeys();
            }
            return quickKeyDictionary;
        }

        public Dictionary<string, string> GetDefaultOfficeSettings()
        {
            // Unlike GetQuickKeysCollection, a null router yields null here rather than an empty
            // dictionary.
            Dictionary<string, string> defaultDictionary = null;
            dynamic commandRouter = this.GetCommandRouter();
            if (commandRouter != null)
            {
                defaultDictionary = commandRouter.GetDefaultSettings();
            }
            return defaultDictionary;
        }

        public bool TryInitialize()
        {
            try
            {
                // Non-plugin failures rethrown by GetCommandRouter land in the catch below, so
                // this method reports them through HandleException and returns false instead of
                // throwing.
                var commandRouter = this.GetCommandRouter();
                return (commandRouter != null);
            }
            catch (Exception ex)
            {
                ex.HandleException();
            }

            return false;
        }

        public IApiResponse Invoke(string serviceName, string action, object[] parameters)
        {
            dynamic commandRouter = this.GetCommandRouter();
            if (commandRouter == null)
            {
                // Invoke is the one caller that treats a missing router as an error rather than
                // returning a fallback.
                throw new Exception("CommandRouter not available");
            }
            // The explicit cast throws InvalidCastException if the router returns something that
            // does not implement IApiResponse.
            return (IApiResponse)commandRouter.InvokeService(serviceName, action, parameters);
        }

        public AllowedFormats GetEmpowerAllowedFormats()
        {
            dynamic commandRouter = this.GetCommandRouter();
            if (commandRouter != null)
            {
                try
                {
                    // The router returns JSON text; a null string falls through to return null,
                    // and only JsonException is caught, so a failing string cast propagates.
                    string allowedColors = (string)commandRouter.GetEmpowerAllowedFormats();
                    if (allowedColors != null)
                    {
                        AllowedFormats allowedFormats = JsonConvert.DeserializeObject<AllowedFormats>(allowedColors);
                        return allowedFormats;
                    }
                }
                catch (JsonException e)
                {
                    e.HandleException();
                }
            }
            return null;
        }

        public bool IsEmpowerInEnterpriseMode()
        {
            dynamic commandRouter = this.GetCommandRouter();
            if (commandRouter != null)
            {
                return commandRouter.IsEmpowerInEnterpriseMode();
            }
            return false;
        }

        public AllowedFormats GetCustomAllowedFormats()
        {
            dynamic commandRouter = this.GetCommandRouter();
            if (commandRouter != null)
            {
                try
                {
                    string allowedColors = (string)commandRouter.GetCustomAllowedFormats();
                    // The JSON must be an array of colour lists, read in fixed order: index 0
                    // font, 1 fill, 2 line. For example, three lists map to the three properties;
                    // a fourth is ignored; two or fewer give null.
                    var customColors = allowedColors == null ? null : JsonConvert.DeserializeObject<List<List<FormattingColor>>>(allowedColors);
                    if (customColors != null && customColors.Count >= 3)
                    {
                        // Only the three colour lists are set; any other members of AllowedFormats
                        // keep their defaults.
                        var formats = new AllowedFormats();
                        formats.FontColors = customColors[0];
                        formats.FillColors = customColors[1];
                        formats.LineColors = customColors[2];
                        return formats;
                    }
                }
                catch (JsonException e)
                {
                    e.HandleException();
                }
            }
            return null;
        }

        public bool EnableEmpowerFontDropdown()
        {
            dynamic commandRouter = this.GetCommandRouter();
            if (commandRouter != null)
            {
                return commandRouter.EnableEmpowerFontDropdown();
            }
            return false;
        }

        public string GetEmpowerDropdownSelection()
        {
            dynamic commandRouter = this.GetCommandRouter();
            if (commandRouter != null)
            {
                return commandRouter.GetEmpowerDropdownSelection();
            }
            return null;
        }

        public EmpowerConstants.UpdateNotificationMode GetEmpowerUpdateSettings()
        {
            dynamic commandRouter = this.GetCommandRouter();
            if (commandRouter != null)
            {
                // The router returns a number that is cast straight to the enum, so an undefined
                // value still produces an enum value without error.
                return (EmpowerConstants.UpdateNotificationMode)commandRouter.GetEmpowerUpdateSettings();
            }
            // ShowWizard is the fallback when no router is available.
            return EmpowerConstants.UpdateNotificationMode.ShowWizard;
        }

        public void SetEmpowerUpdateSettings(EmpowerConstants.UpdateNotificationMode settings)
        {
            dynamic commandRouter = this.GetCommandRouter();
            if (commandRouter != null)
            {
                // The enum is sent as its underlying int because the router's side is late-bound.
                commandRouter.SetEmpowerUpdateSettings((int)settings);
            }
        }

        public int? GetEmpowerFontColorDropownSelection()
        {
            dynamic commandRouter = this.GetCommandRouter();
            if (commandRouter != null)
            {
                // Both a null router and a null result from the router come back as null, so
                // callers cannot tell "no router" from "no selection".
                return commandRouter.GetEmpowerFontColorDropdownSelection();
            }
            return null;
        }

        public int? GetExcelFontColorDropownSelection()
        {
            dynamic commandRouter = this.GetCommandRouter();
            if (commandRouter != null)
            {
                return commandRouter.GetExcelFontColorDropdownSelection();
            }
            return null;
        }

        public int? GetExcelFillColorDropownSelection()
        {
            dynamic commandRouter = this.GetCommandRouter();
            if (commandRouter != null)
            {
                return commandRouter.GetExcelFillColorDropdownSelection();
            }
            return null;
        }

        public int? GetExcelBorderColorDropownSelection()
        {
            dynamic commandRouter = this.GetCommandRouter();
            if (commandRouter != null)
            {
                return commandRouter.GetExcelBorderColorDropdownSelection();
            }
            return null;
        }

        public int? GetEmpowerFillColorDropdownSelection()
        {
            dynamic commandRouter = this.GetCommandRouter();
            if (commandRouter != null)
            {
                return commandRouter.GetEmpowerFillColorDropdownSelection();
            }
            return null;
        }

        public int? GetEmpowerLineColorDropdownSelection()
        {
            dynamic commandRouter = this.GetCommandRouter();
            if (commandRouter != null)
            {
                return commandRouter.GetEmpowerLineColorDropdownSelection();
            }
            return null;
        }
    }
}
