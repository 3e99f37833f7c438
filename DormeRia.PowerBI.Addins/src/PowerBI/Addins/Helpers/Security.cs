/*
 * Signs the user in to the Power BI API with ADAL and keeps the token cache across sessions.
 * SaveTokenCache serializes the shared ADAL cache to Base64 and stores it through IsolatedStorage,
 * and LoadTokenCache restores it and then tries a silent sign-in. Login and LoadTokenCache both go
 * through InternalAuthorize, which runs the token request on the thread pool while callers block
 * on it. The result goes into GlobalContext.AuthenticationResult, which ReadToken checks and
 * Logout clears.
 */
using System;
using System.Configuration;
using System.Threading.Tasks;
using DormeRia.PowerBI.Addins.AddInBase.Managers;
using DormeRia.PowerBI.Addins.License;
using Microsoft.IdentityModel.Clients.ActiveDirectory;
using Serilog;

namespace DormeRia.PowerBI.Addins.Helpers
{
    public static class Security
    {
        private const string ClientId = "00000000-0000-0000-0000-000000000000";
        private const string RedirectUri = "https://login.live.com/oauth20_desktop.srf";
        private const string ResourceUri = "https://analysis.windows.net/powerbi/api";
        /// <summary>
        /// An appSettings value overrides the common-tenant authority; it is read once, when the
        /// class is first used.
        /// </summary>
        private static readonly string AuthorityUri = ConfigurationManager.AppSettings["powerbi:AuthorityURI"] ?? "https://login.microsoftonline.com/common";

        public static void LoadTokenCache()
        {
            try
            {
                // The cache is cleared first, so a missing or bad saved cache leaves no tokens
                // from earlier in the session.
                TokenCache.DefaultShared.Clear();

                string authResult = IsolatedStorage.ReadAuthenticationResult();

                if (string.IsNullOrEmpty(authResult))
                {
                    return;
                }

                TokenCache.DefaultShared.DeserializeAdalV3(Convert.FromBase64String(authResult));
                // PromptBehavior.Never lets ADAL use only the restored cache without showing UI,
                // so when no usable token is found the result is null rather than a dialog.
                GlobalContext.AuthenticationResult = InternalAuthorize(PromptBehavior.Never).GetAwaiter().GetResult();
            }
            catch (Exception)
            {
                // Any failure, such as bad Base64 or an unreadable cache, overwrites the stored
                // value with an encrypted empty string, which later reads back as empty.
                IsolatedStorage.WriteAuthenticationResult(string.Empty);
            }
        }

        public static void Logout()
        {
            TokenCache.DefaultShared.Clear();
            GlobalContext.AuthenticationResult = null;

            LicenseManager.ClearLicenseManagerCache();
            // The License getter is called right after the license cache is cleared, and its value
            // is not kept.
            var l = LicenseManager.License;
        }

        public static void SaveTokenCache()
        {
            try
            {
                // An empty cache is stored as an empty value, so the next LoadTokenCache returns
                // early instead of restoring old tokens.
                if (TokenCache.DefaultShared.Count > 0)
                {
                    string authResult = Convert.ToBase64String(TokenCache.DefaultShared.SerializeAdalV3());
                    IsolatedStorage.WriteAuthenticationResult(authResult);
                }
                else
                {
                    IsolatedStorage.WriteAuthenticationResult(string.Empty);
                }
            }
            catch (Exception ex)
            {
                Log.Error(ex, "SaveTokenCache");
            }
        }
        public static bool Login(PromptBehavior promptBehaviour)
        {
            try
            {
                //Calling InternalAuthorize synchronously. This might cause the screen to hang if its done in a non-async method.
                GlobalContext.AuthenticationResult = InternalAuthorize(promptBehaviour).GetAwaiter().GetResult();
            }
            catch (Exception ex)
            {
                Log.Error(ex, "Login");
                GlobalContext.AuthenticationResult = null;
            }

            // The email becomes null when sign-in failed, so a failed login also clears any stored
            // email.
            GlobalContext.UserEmail = GlobalContext.AuthenticationResult?.UserInfo?.DisplayableId;
            return GlobalContext.AuthenticationResult != null;
        }

        static Task<AuthenticationResult> InternalAuthorize(PromptBehavior promptBehaviour)
        {
            return Task.Run(async () =>
            {
                // Always and SelectAccount clear the shared cache before the request, so no cached
                // account is reused.
                if (promptBehaviour == PromptBehavior.Always || promptBehaviour == PromptBehavior.SelectAccount) TokenCache.DefaultShared.Clear();

                var context = new AuthenticationContext(AuthorityUri);
                AuthenticationResult authResult = null;

                try
                {
                    // This is set on each call; only Error-level ADAL messages reach Serilog,
                    // through ActiveDirectoryLogCallback.
                    LoggerCallbackHandler.LogCallback =new  LogCallback(ActiveDirectoryLogCallback);
                    LoggerCallbackHandler.PiiLoggingEnabled = false;

                    // Any error here is logged and becomes a null result, so callers see failure
                    // as null rather than as an exception.
                    authResult = await context.AcquireTokenAsync(ResourceUri, ClientId, new Uri(RedirectUri), new PlatformParameters(promptBehaviour));
                }
                catch (Exception ex)
                {
                    Log.Error(ex,"InternalAuthorize");
                    return null;
                }

                return authResult;
            });
        }


        static void ActiveDirectoryLogCallback(LogLevel level, string message, bool containsPii)
        {
            if(level != LogLevel.Error)
            {
                return;
            }

            Log.Error($"ActiveDirectoryLogCallback {containsPii} - {level} - {message}");
        }

        public static bool ReadToken()
        {
            try
            {
                // This only reports whether a sign-in result is held in GlobalContext; the token's
                // expiry is not looked at.
                return GlobalContext.AuthenticationResult != null;
            }
            catch (Exception ex)
            {
                Log.Error(ex, "ReadToken");
                IsolatedStorage.WriteAuthenticationResult(string.Empty);
            }

            return false;
        }

    }
}
