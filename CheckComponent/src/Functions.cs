/*
 * Answers two yes/no questions about the machine: whether a registry subkey can be opened, and
 * whether Windows Installer returns a version string for one fixed product code in the per-machine
 * context. Program combines both answers to pick its exit code.
 */
using System.Text;
using Microsoft.Win32;
using System.Runtime.InteropServices;


namespace CheckComponent
{
    class Functions
    {

        #region MSI imports/constants

        public const uint MSIINSTALLCONTEXT_MACHINE = 0x4;
        public const string INSTALLPROPERTY_VERSIONSTRING = "VersionString";

        [DllImport("msi.dll", CharSet = CharSet.Unicode)]
        private static extern int MsiGetProductInfoExW(string productCode, string userSid, uint context, string property, [Out] StringBuilder valueBuf, ref uint len);

        #endregion

       /// <summary>
       /// The path is relative to baseKey; a missing subkey yields null from OpenSubKey and so
       /// false.
       /// </summary>
       public bool IsKeyExist(RegistryKey baseKey, string subKeyName)
        {
            return baseKey.OpenSubKey(subKeyName) != null;
        }

       public bool Is64BitMSDEInstalled()
       {

           const string productcode = "{90140000-00D1-0409-1000-0000000FF1CE}";
           uint conte = MSIINSTALLCONTEXT_MACHINE;
           uint len = 20;
           StringBuilder buf = new StringBuilder(20);

           // Only the zero success return matters; the version text written to buf is never read,
           // and the null user SID goes with the machine context.
           return MsiGetProductInfoExW(productcode, null, conte, INSTALLPROPERTY_VERSIONSTRING, buf, ref len) == 0;

       }



    }
}
