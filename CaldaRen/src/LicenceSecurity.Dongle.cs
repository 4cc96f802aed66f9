using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Management;
using System.Net;
using System.Reflection;
using System.Text;
using System.Xml;
using Sentinel;

namespace CaldaRen
{
    /// <summary>
    /// Dongle half of the licence checks: the dongles attached (through the Sentinel driver), the
    /// licences stored on them and the PC licence files (*.slc) tied to a dongle.
    /// </summary>
    public static partial class LicenceSecurity
    {
        /// <summary>Extension of PC licence files.</summary>
        public const string PCLicenceFilter = ".slc";

        /// <summary>Extension of network licence files.</summary>
        public const string NetworkLicenceFilter = ".licence";

        public const string LicenceFileDialogFilters = "PC licence (*.slc)|*.slc|Network licence (*.licence)|*.licence|All files (*.*)|*.*";

        /// <summary>Serial of the dongle the licences were read from.</summary>
        public static int CurrentDongleSerial { get; set; }

        /// <summary>Dongles found: serial to driver handle.</summary>
        public static IDictionary<int, int> CurrentDongleSerialList { get; set; }

        /// <summary>PC licence file that matched the current dongle.</summary>
        public static string CurrentLicenseFile { get; set; }

        /// <summary>
        /// Finds the attached dongles. Returns false when there is none; manufacturer is then -1 when
        /// no dongle vendor answered at all, and message tells the driver's error.
        /// </summary>
        public static bool GetDongles(out IDictionary<int, int> dongleSerialList, out int manufacturer, out string message)
        {
            int[] serials;
            int[] handles;
            int status = SentinelDriver.FindAll(out serials, out handles, out manufacturer);
            dongleSerialList = new Dictionary<int, int>();
            for (int i = 0; i < serials.Length && i < handles.Length; i++)
            {
                dongleSerialList[serials[i]] = handles[i];
            }
            message = status < 0 ? GetDongleErrorMessage(status) : string.Empty;
            return status >= 0 && dongleSerialList.Count > 0;
        }

        public static string GetDongleErrorMessage(int errorCode)
        {
            return SentinelDriver.GetErrorMessage(errorCode);
        }

        public static void InstallVirtualDongle(int dongleSerial)
        {
            SentinelDriver.InstallVirtual(dongleSerial);
        }

        public static bool VirtualDongleOperational
        {
            get { return SentinelDriver.VirtualOperational; }
        }

        public static object QueryVirtualDongle(string query, object[] args)
        {
            object result;
            SentinelDriver.QueryVirtual(query, args, out result);
            return result;
        }

        /// <summary>The machine id joined with the dongle serial, in hexadecimal, for licence requests.</summary>
        public static string GetMachineIdHex(int dongleSerial)
        {
            return ConvertToHexString(DesEncryptString(PhysicalAddressList[0] + "," + HardDriveIdList[0] + "," + CpuIdList[0] + "," + dongleSerial.ToString("X8", CultureInfo.InvariantCulture), "CHANGEME"));
        }

        /// <summary>Reads a PC licence file: licence name to its machine value.</summary>
        public static Dictionary<string, string> ReadPCLicence(string licFile)
        {
            return ReadLicences(licFile);
        }

        /// <summary>A PC licence value holds for this machine and names the dongle's serial.</summary>
        public static bool IsValidLicence(int dongleSerial, string macHDCpuValue)
        {
            return macHDCpuValue != null && IsValidLicence(macHDCpuValue) && IsDonglePresent(dongleSerial);
        }

        /// <summary>A dongle licence holds when the dongle is attached and the licence is one it stores.</summary>
        public static bool IsValidDongleLicence(int dongleSerial, string licence)
        {
            if (licence == null)
            {
                return false;
            }
            return ReadDongleLicences(dongleSerial).ContainsValue(licence);
        }

        /// <summary>Reads the licences stored on the dongle (a licence file written with PlainTextFile).</summary>
        public static Dictionary<string, string> ReadDongleLicences(int dongleSerial)
        {
            Dictionary<string, string> licences = new Dictionary<string, string>();
            int handle;
            if (!TryGetHandle(dongleSerial, out handle))
            {
                return licences;
            }
            string deviceName;
            if (SentinelDriver.Open(handle, out deviceName) < 0)
            {
                return licences;
            }
            try
            {
                byte[] data;
                if (SentinelDriver.ReadPlainText(handle, out data) < 0 || data == null || data.Length == 0)
                {
                    return licences;
                }
                string file = Path.GetTempFileName();
                try
                {
                    File.WriteAllBytes(file, data);
                    return ReadLicences(file);
                }
                finally
                {
                    File.Delete(file);
                }
            }
            finally
            {
                SentinelDriver.Close(handle);
            }
        }

        /// <summary>Dongle serial, end of the evaluation period and dongle date, as text.</summary>
        public static string[] ReadDongleInfo(int dongleSerial)
        {
            string[] info = new string[] { string.Empty, string.Empty, string.Empty };
            int handle;
            if (!TryGetHandle(dongleSerial, out handle))
            {
                return info;
            }
            int uid1Low = 0, uid1High = 0, uid2Low = 0, uid2High = 0;
            if (SentinelDriver.GetHardwareInfo(handle, ref uid1Low, ref uid1High, ref uid2Low, ref uid2High) != 0)
            {
                return info;
            }
            info[0] = dongleSerial.ToString("X8", CultureInfo.InvariantCulture);
            DateTime start = new DateTime(2000, 1, 1).AddDays(uid2Low);
            info[1] = start.AddDays(uid2High).ToString("dd/M/yyyy", CultureInfo.InvariantCulture);
            info[2] = start.ToString("dd/M/yyyy", CultureInfo.InvariantCulture);
            return info;
        }

        public static int Open(int handle, out string deviceName)
        {
            return SentinelDriver.Open(handle, out deviceName);
        }

        public static int Close(int handle)
        {
            return SentinelDriver.Close(handle);
        }

        public static int SetCurrentFile(int handle, int recordId)
        {
            return SentinelDriver.SetCurrentFile(handle, recordId);
        }

        public static int RemoveFile(int handle, int recordId)
        {
            return SentinelDriver.RemoveFile(handle, recordId);
        }

        public static int CreateFile(int handle, int recordId, int readAccess, int writeAccess, int size, string name, string password)
        {
            return SentinelDriver.CreateFile(handle, recordId, readAccess, writeAccess, size, name, password);
        }

        public static int WriteFile(int handle, int size, int offset, byte[] data)
        {
            return SentinelDriver.WriteFile(handle, size, offset, data);
        }

        public static int PlainTextFile(int handle, byte[] data)
        {
            return SentinelDriver.WritePlainText(handle, data);
        }

        public static int GetHardwareInfo(int handle, ref int uid1Low, ref int uid1High, ref int uid2Low, ref int uid2High)
        {
            return SentinelDriver.GetHardwareInfo(handle, ref uid1Low, ref uid1High, ref uid2Low, ref uid2High);
        }

        public static int CheckSuperPass(int handle, byte[] seed)
        {
            return SentinelDriver.CheckSuperPass(handle, seed);
        }

        public static int CheckRemoteInfo(int handle, int lockData, byte[] seed)
        {
            return SentinelDriver.CheckRemoteInfo(handle, lockData, seed);
        }

        /// <summary>Sends the name/value pairs to the address and returns its answer; empty when it cannot be reached.</summary>
        public static string GetURLString(string url, string[] parameters, string[] headers)
        {
            StringBuilder query = new StringBuilder();
            for (int i = 0; i + 1 < parameters.Length; i += 2)
            {
                if (query.Length > 0)
                {
                    query.Append('&');
                }
                query.Append(Uri.EscapeDataString(parameters[i])).Append('=').Append(Uri.EscapeDataString(parameters[i + 1] ?? string.Empty));
            }
            try
            {
                using (WebClient client = new WebClient())
                {
                    for (int i = 0; i + 1 < headers.Length; i += 2)
                    {
                        client.Headers[headers[i]] = headers[i + 1];
                    }
                    client.Headers[HttpRequestHeader.ContentType] = "application/x-www-form-urlencoded";
                    return client.UploadString(url, query.ToString());
                }
            }
            catch (WebException)
            {
                return string.Empty;
            }
        }

        public static void ShowWebBanner(string url)
        {
            try
            {
                Process.Start(url);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>Returns its argument: the scrambled text is not decoded.</summary>
        public static string DescrambleSecureCommand(string command)
        {
            return command;
        }

        /// <summary>A delegate for the public instance method of that name on the target.</summary>
        public static Delegate GetScrambledDelegate(string methodName, object target)
        {
            return GetScrambledDelegate(methodName, target.GetType(), target, false, null);
        }

        /// <summary>A delegate for the public instance method of that name and parameter types on the target.</summary>
        public static Delegate GetScrambledDelegate(string methodName, object target, Type[] parameterTypes)
        {
            return GetScrambledDelegate(methodName, target.GetType(), target, false, parameterTypes);
        }

        /// <summary>A delegate for the public method of that name on the type, static or on the target.</summary>
        public static Delegate GetScrambledDelegate(string methodName, Type type, object target, bool isStatic)
        {
            return GetScrambledDelegate(methodName, type, target, isStatic, null);
        }

        private static Delegate GetScrambledDelegate(string methodName, Type type, object target, bool isStatic, Type[] parameterTypes)
        {
            BindingFlags flags = BindingFlags.Public | (isStatic ? BindingFlags.Static : BindingFlags.Instance);
            MethodInfo method = parameterTypes != null
                ? type.GetMethod(methodName, flags, null, parameterTypes, null)
                : type.GetMethods(flags).FirstOrDefault(m => m.Name == methodName);
            if (method == null)
            {
                return null;
            }
            Type[] types = method.GetParameters().Select(p => p.ParameterType).Concat(new Type[] { method.ReturnType }).ToArray();
            Type delegateType = System.Linq.Expressions.Expression.GetDelegateType(types);
            return isStatic ? Delegate.CreateDelegate(delegateType, method) : Delegate.CreateDelegate(delegateType, target, method);
        }

        private static bool IsDonglePresent(int dongleSerial)
        {
            int handle;
            if (!TryGetHandle(dongleSerial, out handle))
            {
                return false;
            }
            int uid1Low = 0, uid1High = 0, uid2Low = 0, uid2High = 0;
            return SentinelDriver.GetHardwareInfo(handle, ref uid1Low, ref uid1High, ref uid2Low, ref uid2High) == 0;
        }

        /// <summary>
        /// The WMI class of that name, or null where WMI is not available (as on Mono, whose
        /// constructor throws); the id lists then fall back to the empty id.
        /// </summary>
        private static ManagementClass NewManagementClass(string path)
        {
            try
            {
                return new ManagementClass(path);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>The driver handle of an attached dongle with that serial.</summary>
        private static bool TryGetHandle(int dongleSerial, out int handle)
        {
            IDictionary<int, int> dongles;
            int manufacturer;
            string message;
            handle = -1;
            return GetDongles(out dongles, out manufacturer, out message) && dongles.TryGetValue(dongleSerial, out handle);
        }
    }
}
