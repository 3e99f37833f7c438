/*
 * Builds a machine fingerprint string from WMI data on Windows. Each GetCurrentHardwareId variant
 * reads processor and baseboard strings (and, in the first variant, BIOS strings) through
 * GetWmiIdentifier. It hashes each string with MurmurHash and uses a hash of the machine name for
 * any part that comes out as zero. MatchCurrentHardwareId recomputes all three variants and
 * compares a stored id against each, so an id in any of the three layouts matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using System.Text;

namespace DorviLin.Licensing.Helpers
{
    internal sealed class HardwareInfo
    {
        /// <summary>
        /// The layout is CPU hash, baseboard hash, BIOS hash, then the BIOS hash again. One try
        /// block covers all three WMI reads, so an exception on the CPU read skips the other two
        /// reads. All three parts then stay zero and fall back to the machine-name hash.
        /// </summary>
        internal static string GetCurrentHardwareIdV1()
        {
            UInt32 p1 = 0;
            UInt32 p2 = 0;
            UInt32 p3 = 0;

            try
            {
                var cpu = getCpuId();
                if (!string.IsNullOrEmpty(cpu))
                    p1 = MurmurHash.Hash(Encoding.UTF8.GetBytes(cpu));

                var mb = getMotherboardId();
                if (!string.IsNullOrEmpty(mb))
                    p2 = MurmurHash.Hash(Encoding.UTF8.GetBytes(mb));

                var bios = getBiosId();
                if (!string.IsNullOrEmpty(bios))
                    p3 = MurmurHash.Hash(Encoding.UTF8.GetBytes(bios));
            }
            catch
            {
                //ignore Exception
            }

            // This is computed outside the try so the fallback is always available. A part that is
            // still zero takes this value, whether it came from an empty WMI string, a swallowed
            // exception or a hash that happens to be 0.
            var n = MurmurHash.Hash(Encoding.UTF8.GetBytes(Environment.MachineName));

            if (p1 == 0)
                p1 = n;

            if (p2 == 0)
                p2 = n;

            if (p3 == 0)
                p3 = n;

            // X4 pads to at least four uppercase hex digits but does not truncate, so each part is
            // 4 to 8 characters: 0x5 gives "0005" and 0x1A2B3C gives "1A2B3C".
            return $"{p1:X4}-{p2:X4}-{p3:X4}-{p3:X4}";
        }

        /// <summary>
        /// The layout is CPU hash, baseboard hash, then the machine-name hash in both remaining
        /// slots; BIOS data is not read.
        /// </summary>
        internal static string GetCurrentHardwareIdV2()
        {
            UInt32 p1 = 0;
            UInt32 p2 = 0;

            try
            {
                var cpu = getCpuId();
                if (!string.IsNullOrEmpty(cpu))
                    p1 = MurmurHash.Hash(Encoding.UTF8.GetBytes(cpu));

                var mb = getMotherboardId();
                if (!string.IsNullOrEmpty(mb))
                    p2 = MurmurHash.Hash(Encoding.UTF8.GetBytes(mb));
            }
            catch
            {
                //ignore
            }

            var n = MurmurHash.Hash(Encoding.UTF8.GetBytes(Environment.MachineName));

            if (p1 == 0)
                p1 = n;

            if (p2 == 0)
                p2 = n;

            return $"{p1:X4}-{p2:X4}-{n:X4}-{n:X4}";
        }

        /// <summary>
        /// This is the same as V2 except that the last slot holds a hash of the current user name,
        /// so two accounts on one machine get different ids.
        /// </summary>
        internal static string GetCurrentHardwareIdV3()
        {
            UInt32 p1 = 0;
            UInt32 p2 = 0;

            try
            {
                var cpu = getCpuId();
                if (!string.IsNullOrEmpty(cpu))
                    p1 = MurmurHash.Hash(Encoding.UTF8.GetBytes(cpu));

                var mb = getMotherboardId();
                if (!string.IsNullOrEmpty(mb))
                    p2 = MurmurHash.Hash(Encoding.UTF8.GetBytes(mb));
            }
            catch
            {
                //ignore
            }

            var n = MurmurHash.Hash(Encoding.UTF8.GetBytes(Environment.MachineName));
            var userName = MurmurHash.Hash(Encoding.UTF8.GetBytes(Environment.UserName));

            if (p1 == 0)
                p1 = n;

            if (p2 == 0)
                p2 = n;

            return $"{p1:X4}-{p2:X4}-{n:X4}-{userName:X4}";
        }


        /// <summary>
        /// Tries V3, then V2, then V1, and stops at the first case-insensitive match. Each attempt
        /// reruns the WMI queries. A null hid returns false because every generated id is a
        /// non-null string.
        /// </summary>
        internal static bool MatchCurrentHardwareId(string hid)
        {
            var found = false;
            if (!found)
            {
                var id = GetCurrentHardwareIdV3();
                found = string.Equals(hid, id, StringComparison.InvariantCultureIgnoreCase);
            }

            if (!found)
            {
                var id = GetCurrentHardwareIdV2();
                found = string.Equals(hid, id, StringComparison.InvariantCultureIgnoreCase);
            }


            if (!found)
            {
                var id = GetCurrentHardwareIdV1();
                found = string.Equals(hid, id, StringComparison.InvariantCultureIgnoreCase);
            }

            return found;

        }

        private static string getDiskDriveId()
        {
            return GetWmiIdentifier("Win32_DiskDrive", new string[]
            {
                "Model",
                "Manufacturer",
                "Signature",
                "TotalHeads"
            });
        }

        /// <summary>
        /// The values are concatenated in this array order, so reordering or adding names changes
        /// the hash and therefore every stored hardware id.
        /// </summary>
        private static string getMotherboardId()
        {
            return GetWmiIdentifier("Win32_BaseBoard", new string[]
            {
                "Model",
                "Manufacturer",
                "Name",
                "SerialNumber"
            });
        }

        private static string getCpuId()
        {
            return GetWmiIdentifier("Win32_Processor", new string[]
            {
                "UniqueId",
                "ProcessorId",
                "Name",
                "Manufacturer",
                "MaxClockSpeed"
            });
        }

        private static string getBiosId()
        {
            return GetWmiIdentifier("Win32_BIOS", new string[]
            {
                "Manufacturer",
                "SMBIOSBIOSVersion",
                "IdentificationCode",
                "SerialNumber",
                "ReleaseDate",
                "Version"
            });
        }


        /// <summary>
        /// Takes the first instance WMI returns for the class and maps its non-empty property
        /// values by case-insensitive name. It then appends the requested properties in array order
        /// with no separator, skipping absent ones. Example: Manufacturer "A" and Model "B",
        /// requested as {Model, Manufacturer}, give "BA". A class with no instances yields an empty
        /// string, which callers treat like a missing part.
        /// </summary>
        private static string GetWmiIdentifier(string wmiClass, string[] wmiProperties)
        {
            string result = String.Empty;

            using (var mc = new ManagementClass(wmiClass))
            {
                if (mc == null)
                {
                    throw new Exception("GetWmiIdentifier: Failed to create ManagementClass instance for '" + wmiClass + "'");
                }


                var moc = mc.GetInstances();
                if (moc == null)
                {
                    throw new Exception("GetWmiIdentifier: Failed to get instances for ManagementClass '" + wmiClass + "'");
                }

                var result1 = new StringBuilder();

                foreach (var mo in moc)
                {

                    var values = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);

                    foreach (var pd in mo.Properties)
                    {
                        string value = pd.Value?.ToString() ?? "";
                        string name = pd.Name;

                        if (!string.IsNullOrEmpty(value))
                        {
                            values.Add(name, value);
                        }

                    }

                    foreach (string wmiProperty in wmiProperties)
                    {
                        if (values.ContainsKey(wmiProperty))
                            result1.Append(values[wmiProperty]);
                    }

                    result = result1.ToString();

                    // Only the first enumerated instance contributes, so on a machine with several
                    // processors or boards the other ones are ignored.
                    break;
                }
            }

            return result;
        }
    }
}
