// Stand-in for the Sentinel dongle driver (SenDrv): the calls the licence code makes; no dongle is attached, so every device call reports "unit not found".
using System;

namespace Sentinel
{
    /// <summary>
    /// Entry points of the dongle driver. Each returns a status code: 0 or more is success, a
    /// negative value an error that GetErrorMessage describes. This stand-in has no device behind it.
    /// </summary>
    public static class SentinelDriver
    {
        public const int Success = 0;
        public const int UnitNotFound = -3;
        public const int InvalidHandle = -4;
        public const int NoVendor = -1;

        /// <summary>Lists the attached dongles (serial and handle) and the vendor found; none here.</summary>
        public static int FindAll(out int[] serials, out int[] handles, out int vendor)
        {
            serials = new int[0];
            handles = new int[0];
            vendor = NoVendor;
            return UnitNotFound;
        }

        public static int Open(int handle, out string deviceName)
        {
            deviceName = null;
            return UnitNotFound;
        }

        public static int Close(int handle)
        {
            return handle < 0 ? InvalidHandle : UnitNotFound;
        }

        public static int SetCurrentFile(int handle, int fileId)
        {
            return UnitNotFound;
        }

        public static int RemoveFile(int handle, int fileId)
        {
            return UnitNotFound;
        }

        public static int CreateFile(int handle, int fileId, int readAccess, int writeAccess, int size, string name, string password)
        {
            return UnitNotFound;
        }

        public static int WriteFile(int handle, int size, int offset, byte[] data)
        {
            return UnitNotFound;
        }

        public static int WritePlainText(int handle, byte[] data)
        {
            return UnitNotFound;
        }

        public static int ReadPlainText(int handle, out byte[] data)
        {
            data = null;
            return UnitNotFound;
        }

        public static int GetHardwareInfo(int handle, ref int uid1Low, ref int uid1High, ref int uid2Low, ref int uid2High)
        {
            return UnitNotFound;
        }

        public static int CheckSuperPass(int handle, byte[] seed)
        {
            return UnitNotFound;
        }

        public static int CheckRemoteInfo(int handle, int lockData, byte[] seed)
        {
            return UnitNotFound;
        }

        /// <summary>Installs the software (virtual) dongle with the given serial; it needs the driver's service, which is not here.</summary>
        public static int InstallVirtual(int serial)
        {
            return UnitNotFound;
        }

        public static bool VirtualOperational
        {
            get { return false; }
        }

        public static int QueryVirtual(string query, object[] args, out object result)
        {
            result = null;
            return UnitNotFound;
        }

        public static string GetErrorMessage(int status)
        {
            switch (status)
            {
                case Success:
                    return "The operation completed.";
                case UnitNotFound:
                    return "No Sentinel dongle was found.";
                case InvalidHandle:
                    return "The dongle handle is not valid.";
                case NoVendor:
                    return "No dongle vendor was found.";
                default:
                    return null;
            }
        }
    }
}
