/*
 * Command-line entry point that activates the key given as the first argument and reports the
 * outcome through its exit code: 0 when no exception occurs, and -1 for a missing key or any
 * failure.
 */
namespace Dormeria.PowerBITiles.LicenseActivator
{
    using System;
    using System.Diagnostics;
    using DorviLin.Licensing.Helpers;
    using License;

    internal class Program
    {
        private static int Main(string[] args)
        {
            try
            {
                if (args == null || args.Length == 0 || string.IsNullOrWhiteSpace(args[0]))
                {
                    Console.Error.WriteLine("Missing activation code");
                    return -1;
                }

                if (ActivateLicenseByActivationKey(args[0]))
                {
                    Console.WriteLine("PowerBI Tiles was activated with success");
                }

                // A null activation result also reaches here, so it returns 0 without printing
                // anything.
                return 0;
            }
            catch (Exception ex)
            {
                // Only the message goes to the console, while the full exception text with stack
                // trace is written to the Application event log with event id 101.
                Console.WriteLine(ex.Message);
                using (EventLog eventLog = new EventLog("Application"))
                {
                    eventLog.Source = "PowerBI Tiles";
                    eventLog.WriteEntry(ex.ToString(), EventLogEntryType.Error, 101, 1);
                }

                return -1;
            }
        }

        public static bool ActivateLicenseByActivationKey(string activationKey)
        {
            var activation = LicenseManager.ActivateLicense(LicenseTools.GetHardwareIdV3(), activationKey);
            if (activation == null)
            {
                return false;
            }

            if (activation.Status == DorviLin.Licensing.Models.ActivateLicenseResultStatusEnum.Success)
            {
                return true;
            }

            // Any status other than Success becomes an exception carrying the service's error
            // message, which Main's catch then prints and logs.
            throw new Exception(activation.ErrMsg);
        }
    }
}
