/*
 * Two network helpers plus their Win32 interop. GetProxyForUrlUsingDefaultProxy asks WinHTTP to
 * auto-detect a proxy for a URL through DHCP and DNS; it returns the proxy string, or null after
 * writing the error code to the console. CheckUrlLink sends a request with the current user's
 * network credentials and reports whether the answer is HTTP 200, logging through Serilog and
 * handing the request to an optional BackgroundWorker. Win32Api holds the constants, P/Invoke
 * signatures and sequential structs that the proxy lookup passes to winhttp.dll.
 */
using System;
using System.ComponentModel;
using System.Net;
using System.Runtime.InteropServices;
using DormeRia.PowerBI.Addins.AddInBase.Extensions;
using Serilog;

namespace DormeRia.PowerBI.Addins.Helpers
{
    public class HttpProxy
    {
        public static string GetProxyForUrlUsingDefaultProxy(string DestinationUrl)
        {
            // The session's own access type is no-proxy; auto-detection is requested separately
            // through the options struct. The user-agent string is only a label.
            IntPtr hSession = Win32Api.WinHttpOpen("User",
                Win32Api.WINHTTP_ACCESS_TYPE_NO_PROXY,
                IntPtr.Zero, IntPtr.Zero, 0);

            Win32Api.WINHTTP_AUTOPROXY_OPTIONS AutoProxyOptions =
                new Win32Api.WINHTTP_AUTOPROXY_OPTIONS();

            Win32Api.WINHTTP_PROXY_INFO ProxyInfo =
                new Win32Api.WINHTTP_PROXY_INFO();

            // Only auto-detection is set, so lpszAutoConfigUrl stays null. Detection tries both
            // DHCP and DNS, giving a flag value of 1 | 2 = 3.
            AutoProxyOptions.dwFlags = Win32Api.WINHTTP_AUTOPROXY_AUTO_DETECT;
            AutoProxyOptions.dwAutoDetectFlags = Win32Api.WINHTTP_AUTO_DETECT_TYPE_DHCP | Win32Api.WINHTTP_AUTO_DETECT_TYPE_DNS_A;

            bool result = Win32Api.WinHttpGetProxyForUrl(hSession, DestinationUrl,
                ref AutoProxyOptions, ref ProxyInfo);

            // The session is closed before the result is checked, because the call has already
            // marshalled ProxyInfo back into managed fields.
            Win32Api.WinHttpCloseHandle(hSession);

            if (result)
            {
                // Only lpszProxy is returned; dwAccessType and the bypass list are not passed on
                // to the caller.
                return ProxyInfo.lpszProxy;
            }
            else  // Return error.
            {
                // Failure is written to the console rather than to Serilog, and the caller sees it
                // only as null.
                Console.WriteLine("Error: {0}", Win32Api.GetLastError());
                return null;
            }
        }

        /// <summary>
        /// Checks for internet connection to the URL
        /// </summary>
        /// <param name="url"></param>
        /// <returns>True if ther is Internet connection</returns>

        public static bool CheckUrlLink(string url, BackgroundWorker worker)
        {
            Log.Debug("Checking connectivity to {0}", url);

            HttpWebRequest httpWebRequest = (HttpWebRequest)HttpWebRequest.Create(url);
            try
            {
                if (worker != null)
                {
                    // The worker is optional; null skips the RegisterCancelable extension call.
                    worker.RegisterCancelable(httpWebRequest);
                }

                try
                {
                    httpWebRequest.Credentials = CredentialCache.DefaultNetworkCredentials;
                    // GetResponse throws WebException for error statuses such as 404 or 500, so
                    // those go to the catch and return false. The OK check then turns other
                    // non-error statuses, such as 204, into false as well.
                    HttpWebResponse httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse();
                    Log.Debug("Response Status {0}:", httpWebResponse.StatusCode);
                    return httpWebResponse.StatusCode == HttpStatusCode.OK;
                }
                catch (Exception exc)
                {
                    Log.Error(exc, "Error connecting to {0}", url);
                    return false;
                }
            }
            finally
            {
                // Abort runs on every path, including the returns inside the try, and ends the
                // request.
                httpWebRequest.Abort();
            }
        }

    }

    /// <summary>
    /// Raw WinHTTP and kernel32 declarations; the constant values are the winhttp.h flag values of
    /// the same names.
    /// </summary>
    class Win32Api
    {
        public const int WINHTTP_ACCESS_TYPE_DEFAULT_PROXY = 0;
        public const int WINHTTP_ACCESS_TYPE_NO_PROXY = 1;
        public const int WINHTTP_ACCESS_TYPE_NAMED_PROXY = 3;
        public const int WINHTTP_AUTOPROXY_AUTO_DETECT = 0x00000001;
        public const int WINHTTP_AUTOPROXY_CONFIG_URL = 0x00000002;
        public const int WINHTTP_AUTOPROXY_RUN_INPROCESS = 0x00010000;
        public const int WINHTTP_AUTOPROXY_RUN_OUTPROCESS_ONLY = 0x00020000;
        public const int WINHTTP_AUTO_DETECT_TYPE_DHCP = 0x00000001;
        public const int WINHTTP_AUTO_DETECT_TYPE_DNS_A = 0x00000002;

        [DllImport("winhttp.dll", SetLastError = true, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        public static extern bool WinHttpGetProxyForUrl(IntPtr hSession,
            string lpcwszUrl, ref WINHTTP_AUTOPROXY_OPTIONS pAutoProxyOptions,
            ref WINHTTP_PROXY_INFO pProxyInfo);

        [DllImport("winhttp.dll", SetLastError = true, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        public static extern IntPtr WinHttpOpen(string pwszUserAgent, int dwAccessType,
            IntPtr pwszProxyName, IntPtr pwszProxyBypass, int dwFlags);

        [DllImport("winhttp.dll", SetLastError = true, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        public static extern bool WinHttpCloseHandle(IntPtr hInternet);

        [DllImport("kernel32.dll")]
        public static extern int GetLastError();

        /// <summary>
        /// This struct is passed by reference to native code, so field order and types must match
        /// the native WINHTTP_AUTOPROXY_OPTIONS layout. Because of CharSet.Unicode, strings marshal
        /// as UTF-16 pointers.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        public struct WINHTTP_AUTOPROXY_OPTIONS
        {
            [MarshalAs(UnmanagedType.U4)]
            public int dwFlags;

            [MarshalAs(UnmanagedType.U4)]
            public int dwAutoDetectFlags;

            public string lpszAutoConfigUrl;
            public IntPtr lpvReserved;

            [MarshalAs(UnmanagedType.U4)]
            public int dwReserved;
            /// <summary>
            /// By default a C# bool marshals as a 4-byte Win32 BOOL, which matches the native
            /// field.
            /// </summary>
            public bool fAutoLoginIfChallenged;
        }
        /// <summary>
        /// WinHttpGetProxyForUrl fills this struct, and the marshaller copies its native
        /// wide-string fields into managed strings on return.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        public struct WINHTTP_PROXY_INFO
        {
            [MarshalAs(UnmanagedType.U4)]
            public int dwAccessType;
            public string lpszProxy;
            public string lpszProxyBypass;
        }
    }
}
