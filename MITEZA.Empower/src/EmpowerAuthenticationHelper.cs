/*
 * Requests a JWT for the logged-in user from a service chosen by settings or environment, then
 * hands the returned token to Empower through EmpowerBridge. SendAuthenticationToken drives the
 * flow. GetEmpowerUserData gathers name, email and groups, CheckIfUserGroupsChanged compares the
 * groups with the stored list and stores a changed one, GetAuthenticationPayload wraps the user
 * data as JSON, and GetJWTAuthenticationUri picks the endpoint. The groups-changed result becomes
 * Empower's force-reauthenticate argument. UnregisterAuthenticationCallback detaches the
 * authentication callback singleton and clears its registered flag.
 */
using FENDALIO.Interfaces;
using FENDALIO.Logging;
using FENDALIO.PowerPointWrappers;
using FENDALIO.Settings;
using Newtonsoft.Json;
using MITEZA.Settings;
using MITEZA.SharedSettings;
using MITEZA.UiOfficeComBridge;
using System;
using System.Collections.Generic;
using System.Linq;
using HTTPWebRequestClient = MITEZA.Settings.HTTPWebRequestClient;

namespace MITEZA.Empower
{
    public class EmpowerAuthenticationHelper
    {
        public static readonly string DEV_JWT_AUTHENTICATION = "https://jwt-dev.example/apigw/office-tools-jwt";
        public static readonly string STAGING_JWT_AUTHENTICATION = "https://jwt-staging.example/apigw/office-tools-jwt";
        public static readonly string PROD_JWT_AUTHENTICATION = "https://jwt-prod.example/apigw/office-tools-jwt";

        public static void SendAuthenticationToken(ApplicationWrapper app)
        {
            try
            {
                // When no user is logged in, nothing is sent and nothing is logged.
                if (CoreSettings.Instance.IsLoggedIn)
                {
                    bool canPublishToGroup = SharedSettingsManager.Instance.CanPublishToGroup();
                    EmpowerUserData userData = GetEmpowerUserData(CoreSettings.Instance.CurrentUserProfile, canPublishToGroup);

                    if (userData != null && userData.Groups != null)
                    {
                        // Runs before the token is fetched, so the stored group list is updated
                        // even if the post later fails.
                        var groupsHaveChanged = CheckIfUserGroupsChanged(userData);

                        string authenticationPayload = GetAuthenticationPayload(userData);
                        if (authenticationPayload != null)
                        {
                            var jwtUri = GetJWTAuthenticationUri(app);
                            // At most two posts are made with the same arguments. If both return
                            // null, the error below is logged.
                            var token = HTTPWebRequestClient.Post(jwtUri, authenticationPayload, 3000, false);
                            if (token == null)
                            {
                                //retry
                                token = HTTPWebRequestClient.Post(jwtUri, authenticationPayload, 3000, false);
                            }
                            if (token != null)
                            {
                                using (EmpowerBridge bridge = new EmpowerBridge(app))
                                {
                                    bridge.SetAuthenticationToken(token, groupsHaveChanged);
                                    // Returning inside the using block still disposes the bridge,
                                    // which releases its interop reference.
                                    return;
                                }
                            }
                            Logger.Default.Error("Unable to get JWT Token.");
                        }
                    }
                    else
                    {
                        Logger.Default.Error("Unable to get user data or groups for Empower Authentication Token.");
                        // Reached when the user data is null or has no groups. For example, a null
                        // profile email makes GetEmpowerUserData catch an exception before groups
                        // are set. Empower then gets an empty token with no forced
                        // reauthentication.
                        using (EmpowerBridge bridge = new EmpowerBridge(app))
                        {
                            bridge.SetAuthenticationToken("", false);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception here is logged and swallowed, including a malformed configured
                // endpoint from GetJWTAuthenticationUri, so callers such as
                // AuthenticationTokenRequired see no failure.
                Logger.Default.Error(ex, "Unable to send Empower Authentication Token.");
            }
        }

        private static Uri GetJWTAuthenticationUri(ApplicationWrapper app)
        {
            // The UI add-in's settings may name the JWT service, as they name the other services.
            using (PowerPointUiComBridge uiComBridge = new PowerPointUiComBridge(app))
            {
                // A non-empty value wins over the environment mapping below. An invalid value
                // makes new Uri throw.
                string configuredUri = uiComBridge.GetSetting("EmpowerJwtAuthenticationUri") as string;
                if (!string.IsNullOrEmpty(configuredUri))
                {
                    return new Uri(configuredUri);
                }
            }

            Uri uri;
            // Only Staging and InsiderStaging map to the staging endpoint. Every other environment
            // maps to production, including unlisted ones through default.
            switch (CoreSettings.Instance.OfficeToolsEnvironment)
            {
                case OfficeToolsEnvironment.Production:
                case OfficeToolsEnvironment.InsiderProduction:
                case OfficeToolsEnvironment.BetaProduction:
                case OfficeToolsEnvironment.IntentProduction:
                case OfficeToolsEnvironment.RCProduction:
                    uri = new Uri(PROD_JWT_AUTHENTICATION);
                    break;
                case OfficeToolsEnvironment.Staging:
                case OfficeToolsEnvironment.InsiderStaging:
                    uri = new Uri(STAGING_JWT_AUTHENTICATION);
                    break;
                case OfficeToolsEnvironment.InsiderChannel:
                case OfficeToolsEnvironment.Beta:
                case OfficeToolsEnvironment.Intent:
                    uri = new Uri(PROD_JWT_AUTHENTICATION);
                    break;
                default:
                    uri = new Uri(PROD_JWT_AUTHENTICATION);
                    break;
            }
            return uri;
        }

        private static string GetAuthenticationPayload(EmpowerUserData userData)
        {
            string payload = null;
            try
            {
                var userDataString = JsonConvert.SerializeObject(userData);
                // The serialized user data is nested as a JSON string under one claim-type key, so
                // the payload is JSON that contains escaped JSON.
                var outerJsonObject = new Dictionary<string, string>
                {
                    { "http://schemas.microsoft.com/ws/2008/06/identity/claims/userdata", userDataString }
                };
                payload = JsonConvert.SerializeObject(outerJsonObject);
            }
            catch (Exception ex)
            {
                // On failure, the null payload makes SendAuthenticationToken skip the post.
                Logger.Default.Error(ex, "Unable to create JWT Authentication payload.");
            }
            return payload;
        }

        public static EmpowerUserData GetEmpowerUserData(UserProfile userProfile, bool canPublishToGroup)
        {
            EmpowerUserData userData = new EmpowerUserData();
            try
            {
                if (userProfile != null)
                {
                    // ToLower uses the current culture. A null Email throws here, before any field
                    // is set, and the catch below then returns the empty object.
                    var userEmailLowerCase = userProfile.Email.ToLower();
                    userData.FirstName = userProfile.FirstName;
                    userData.LastName = userProfile.LastName;
                    userData.Email = userEmailLowerCase;

                    List<string> groupNames;
                    if (canPublishToGroup)
                    {
                        groupNames = SharedSettingsManager.Instance.GetMyGroupNames();

                        // A null list is retried once after clearing the cached groups. If it is
                        // still null, Groups stays null.
                        if (groupNames == null)
                        {
                            SharedSettingsManager.Instance.ResetCachedGroups();
                            groupNames = SharedSettingsManager.Instance.GetMyGroupNames();
                        }
                    }
                    else
                    {
                        // Without group publishing rights, the user gets an empty, non-null group
                        // list, so SendAuthenticationToken still proceeds.
                        groupNames = new List<string>();
                    }

                    userData.Groups = groupNames;
                }
                else
                {
                    Logger.Default.Error("Unable to get Empower User Data - User Profile is null.");
                    // Only a null profile returns null. Exceptions return the partly filled
                    // object.
                    return null;
                }
            }
            catch (Exception ex)
            {
                Logger.Default.Error(ex, "Unable to get Empower User Data");
            }
            return userData;
        }

        private static bool CheckIfUserGroupsChanged(EmpowerUserData userData)
        {
            List<string> prevGroups = CoreSettings.Instance.ContentLibraryUserGroups;

            if (userData != null && userData.Groups != null)
            {
                if (userData.Groups.Count != prevGroups.Count)
                {
                    CoreSettings.Instance.ContentLibraryUserGroups = userData.Groups;
                    return true; // group lengths changed
                }

                // The set is built from the new groups, and each stored group is looked up in it,
                // so order is ignored. Stored [A, B] and new [B, A] give false and store nothing.
                // Stored [A, B] and new [B, C] have equal counts, but A is missing, so the new
                // list is stored and true is returned.
                HashSet<string> prevGroupsHashSet = new HashSet<string>(userData.Groups);

                foreach (var prevGroup in prevGroups)
                {
                    // group lengths are the same, but user groups changed
                    if (!prevGroupsHashSet.Contains(prevGroup))
                    {
                        CoreSettings.Instance.ContentLibraryUserGroups = userData.Groups;
                        return true;
                    }
                }
            }
            return false;
        }

        public static void UnregisterAuthenticationCallback(ApplicationWrapper app)
        {
            using (EmpowerBridge bridge = new EmpowerBridge(app))
            {
                // When the add-in is not found, nothing is unregistered and the registered flag
                // keeps its value.
                if (bridge != null && bridge.IsEnabled)
                {
                    bridge.UnregisterAuthenticationCallback(EmpowerAuthenticationCallback.Instance);
                    EmpowerAuthenticationCallback.Instance.IsAuthenticationCallbackRegistered = false;
                }
            }
        }
    }
}
