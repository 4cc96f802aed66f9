using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Management;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using CaldaRen.Properties;

namespace CaldaRen
{
    /// <summary>
    /// This is a library class about license authentication.
    /// </summary>
    public static partial class LicenceSecurity
    {
        private const string emptyID = "0000000000000000";

        /// <summary>
        /// The settings file of the program is given, and it obtains the contents.
        /// </summary>
        /// <param name="licFile">Setting file name.</param>
        /// <returns>MACAddress, to CPU ID, a combination of the Hard Disk ID for a License value to the license holder name.</returns>
        /// <exception cref="System.IO.InvalidDataException">
        /// The parameter licFile is an invalid file.
        /// </exception>
        /// <exception cref="System.ArgumentNullException">
        /// The parameter licFile is null reference.
        /// </exception>
        /// <exception cref="System.ArgumentException">
        /// The parameter licFile is an empty string ("").
        /// </exception>
        public static Dictionary<string, string> ReadLicences(string licFile)
        {
            if (licFile == null)
            {
                throw new ArgumentNullException("licFile");
            }

            if (licFile.Length < 1)
            {
                throw new ArgumentException(Resources.ErrorMessageStringLengthZero, "licFile");
            }

            // Dictionary generation.
            Dictionary<string, string> licMap = new Dictionary<string, string>();

            // Setting of the current directory.
            Directory.SetCurrentDirectory(Application.StartupPath);

            // Establish the XML settings.
            XmlReaderSettings xSettings = new XmlReaderSettings();
            xSettings.IgnoreComments = true;
            xSettings.IgnoreWhitespace = true;
            xSettings.ProhibitDtd = true;

            XmlReader xr = null;
            try
            {
                // Initialization of the XmlReader object.
                xr = XmlReader.Create(licFile, xSettings);

                xr.Read();
                xr.ReadStartElement();

                String encStr = null;
                while (xr.LocalName.Equals("licence"))
                {
                    xr.Read();
                    encStr = xr.Value;
                    if ((encStr != null) && (encStr.Length > 0))
                    {
                        string licTranLine;

                        licTranLine = DesDecryptString(encStr, "CHANGEME");
                        if (licTranLine != null)
                        {
                            // Store the token characters.
                            string seperator = ",";
                            char[] csSeperator = seperator.ToCharArray();

                            // Access the string of the whole element.
                            string strAll = licTranLine;
                            if (strAll.Contains(","))
                            {
                                // Separate it by the "," Mark.
                                string[] token = strAll.Split(csSeperator, 4);
                                if (token.Length == 4)
                                {
                                    licMap.Add(token[3], token[0] + "," + token[1] + "," + token[2]);
                                }
                            }
                        }
                    }

                    xr.Read();
                    xr.Read();
                }

                return licMap;
            }
            catch (ArgumentNullException ex)
            {
                throw new InvalidDataException("Licence file is of invalid format: " + licFile, ex);
            }
            catch (ArgumentException ex)
            {
                throw new InvalidDataException("Licence file is of invalid format: " + licFile, ex);
            }
            catch (XmlException ex)
            {
                throw new InvalidDataException("Licence file is of invalid format: " + licFile, ex);
            }
            finally
            {
                if (xr != null)
                {
                    // XmlReader instance is closed.
                    xr.Close();
                }
            }
        }

        /// <summary>
        /// It reduces a string to hexadecimal notation.
        /// </summary>
        /// <param name="srcString">Source string.</param>
        /// <returns>Result string.</returns>
        /// <exception cref="System.ArgumentNullException">
        /// The parameter srcString is null reference.
        /// </exception>
        public static string ConvertToHexString(string srcString)
        {
            if (srcString == null)
            {
                throw new ArgumentNullException("srcString");
            }

            var chars = srcString.ToCharArray();
            var result = new StringBuilder();
            foreach (char c in chars)
            {
                result.Append((Convert.ToByte(c)).ToString("X2"));
            }

            return result.ToString();
        }

        /// <summary>
        /// It computes string of the hexadecimal notation from the supported string.
        /// </summary>
        /// <param name="hexString">Hexadecimal notation string..</param>
        /// <returns>String.</returns>
        /// <exception cref="System.ArgumentNullException">
        /// The parameter hexString is null reference.
        /// </exception>
        /// <exception cref="System.ArgumentException">
        /// The string format of the parameter hexString is illegal. It is impossible to convert.
        /// </exception>
        public static string ConvertHexStringToString(string hexString)
        {
            if (hexString == null)
            {
                throw new ArgumentNullException("hexString");
            }

            char[] chars = hexString.ToCharArray();
            int i = 0;  // counter.
            string result = null;
            try
            {
                var cb = new StringBuilder();
                for (; i < (chars.Length - 1); i++, i++)
                {
                    string str = chars[i] + chars[i + 1].ToString();
                    cb.Append((char)Convert.ToInt16(str, 16));
                }

                result = cb.ToString();
            }
            catch (FormatException ex)
            {
                throw new ArgumentException("String is of invalid format.", ex);
            }

            return result;
        }

        /// <summary>
        /// It generates the MachineId.
        /// </summary>
        public static string MachineIdHex
        {
            get
            {
                return ConvertToHexString(MachineId);
            }
        }

        /// <summary>
        /// It generates the MachineId.
        /// </summary>
        public static string MachineId
        {
            get
            {
                var macIdListInstance = PhysicalAddressList;
                var diskIdListInstance = HardDriveIdList;
                var cpuIdListInstance = CpuIdList;

                return DesEncryptString(macIdListInstance[0] + "," + diskIdListInstance[0] + "," + cpuIdListInstance[0], "CHANGEME");
            }
        }

        /// <summary>
        /// It generates the CPUID list.
        /// </summary>
        public static IList<string> CpuIdList
        {
            get
            {
                var result = new List<string>();

                var searcher = NewManagementClass("Win32_Processor");
                ManagementObjectCollection coll = null;
                try
                {
                    // Collection object fetch.
                    coll = searcher.GetInstances();
                }
                catch (Exception)
                {
                    // ignore
                }

                // Each collected processor ID is added to the list.
                if (coll != null)
                {
                    foreach (ManagementObject obj in coll)
                    {
                        if (obj.Properties["ProcessorId"] != null)
                        {
                            string str = obj.Properties["ProcessorId"].Value.ToString().Trim();
                            if (str.Length < 2)
                            {
                                str = emptyID; 
                            }

                            result.Add(str);
                        }

                        obj.Dispose();
                    }
                }

                if (result.Count == 0)
                {
                    result.Add(emptyID); 
                }

                return result;
            }
        }

        /// <summary>
        /// It generates hard ID list
        /// </summary>
        public static IList<string> HardDriveIdList
        {
            get
            {
                // A list instance is generated.
                var result = new List<string>();

                // The management class of the physical media is generated.
                var searcher = NewManagementClass("Win32_PhysicalMedia");
                if (searcher != null)
                {
                    // Collection object fetch.
                    ManagementObjectCollection coll = null;
                    try
                    {
                        // Collection object fetch.
                        coll = searcher.GetInstances();
                    }
                    catch (Exception)
                    {
                        // ignore
                    }

                    // Each collected serial number is added to the list.
                    if (coll != null)
                    {
                        foreach (ManagementObject obj in coll)
                        {
                            if (obj["SerialNumber"] != null)
                            {
                                string str = obj["SerialNumber"].ToString().ToUpper().Trim();
                                if (str.Length < 2)
                                {
                                    str = emptyID;
                                }

                                result.Add(str);
                            }

                            obj.Dispose();
                        }
                    }
                }

                if (result.Count == 0)
                {
                    result.Add(emptyID);
                }

                return result;
            }
        }

        /// <summary>
        /// It generates MAC list.
        /// </summary>
        public static IList<string> PhysicalAddressList
        {
            get
            {
                // List object generation.
                var result = new List<string>();

                // Network interface to collect all lists.
                NetworkInterface[] nis = NetworkInterface.GetAllNetworkInterfaces();

                // Ethernet ones are chosen and the MAC address is retrieved.
                string str;
                foreach (NetworkInterface ni in nis)
                {
                    if ((ni.NetworkInterfaceType == NetworkInterfaceType.Ethernet)
                        || (ni.NetworkInterfaceType == NetworkInterfaceType.Ethernet3Megabit)
                        || (ni.NetworkInterfaceType == NetworkInterfaceType.FastEthernetFx)
                        || (ni.NetworkInterfaceType == NetworkInterfaceType.FastEthernetT)
                        || (ni.NetworkInterfaceType == NetworkInterfaceType.GigabitEthernet))
                    {
                        str = ni.GetPhysicalAddress().ToString();
                        str = str.Replace(":", string.Empty);

                        // Keep what it does not exist as the list inadvertently.
                        if (str.Length < 2)
                        {
                            str = emptyID;
                        }

                        result.Add(str);
                    }
                }

                // Wireless network interfaces are added next.
                string str2;
                foreach (NetworkInterface ni in nis)
                {
                    if (ni.NetworkInterfaceType == NetworkInterfaceType.Wireless80211)
                    {
                        str2 = ni.GetPhysicalAddress().ToString();
                        str2 = str2.Replace(":", string.Empty);

                        // Keep what it does not exist as the list inadvertently.
                        if (str2.Length < 2)
                        {
                            str2 = emptyID;
                        }

                        result.Add(str2);
                    }
                }

                if (result.Count == 0)
                {
                    // Save the emptyID.
                    result.Add(emptyID);
                }

                // The generated list is returned.
                return result;
            }
        }

        /// <summary>
        /// It encrypts data in DES.
        /// </summary>
        /// <param name="data">Cryptosystem.</param>
        /// <param name="cryptoKey">8-character cryptographic key.</param>
        /// <returns>Cipher text.</returns>
        /// <exception cref="System.ArgumentNullException">
        /// The parameter data is null reference.
        /// The parameter cryptoKey is null reference.
        /// </exception>
        /// <exception cref="System.ArgumentException">
        /// The length of the parameter data is zero. It is impossible to do encryption.
        /// </exception>
        public static string DesEncryptString(string data, string cryptoKey)
        {
            if (data == null)
            {
                throw new ArgumentNullException("data");
            }

            if (cryptoKey == null)
            {
                throw new ArgumentNullException("cryptoKey");
            }

            if (data.Length > 0)
            {
                // Cipher text data of a MemoryStream.
                var memoryS = new MemoryStream();

                // Generation of the DES encryption object.
                var des = new DESCryptoServiceProvider();

                // Set the cryptographic key
                des.Key = Encoding.ASCII.GetBytes(cryptoKey);
                des.IV = Encoding.ASCII.GetBytes(cryptoKey);

                // CryptoStream generation.
                var cst = new CryptoStream(memoryS, des.CreateEncryptor(), CryptoStreamMode.Write);

                // Convert the ASCII code compliant string in byte code.
                byte[] bstrData = Encoding.ASCII.GetBytes(data);

                try
                {
                    cst.Write(bstrData, 0, bstrData.Length);
                    cst.FlushFinalBlock();
                }
                catch (CryptographicException)
                {
                    throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, Resources.ErrorMessageCannotEncrypt, data), "data");
                }

                // Closing CryptoStream.
                cst.Close();

                // The cipher text byte array is converted to Base64 notation.
                return Convert.ToBase64String(memoryS.ToArray());
            }
            else
            {
                throw new ArgumentException(Resources.ErrorMessageStringLengthZero, "data");
            }
        }

        /// <summary>
        /// It decodes a cipher text by DES.
        /// </summary>
        /// <param name="encrypted">Encrypted cipher text.</param>
        /// <param name="cryptoKey">8 character cryptographic key.</param>
        /// <returns>Cryptic letter.</returns>
        /// <exception cref="System.ArgumentNullException">
        /// The parameter encrypted is null reference.
        /// </exception>
        /// <exception cref="System.ArgumentException">
        /// Parameter encrypted length is 0. To be able to decode it is impossible.
        /// </exception>
        public static string DesDecryptString(string encrypted, string cryptoKey)
        {
            if (encrypted == null)
            {
                throw new ArgumentNullException("encrypted");
            }

            if (encrypted.Length > 0)
            {
                // MemoryStream generation.
                var memoryS = new MemoryStream();

                // Generation of the DES encryption object.
                var des = new DESCryptoServiceProvider();

                // Set the cryptographic key
                des.Key = Encoding.ASCII.GetBytes(cryptoKey);
                des.IV = Encoding.ASCII.GetBytes(cryptoKey);

                // CryptoStream generation.
                var cst = new CryptoStream(memoryS, des.CreateDecryptor(), CryptoStreamMode.Write);

                // Cipher text byte allocation.
                byte[] encode = null;
                try
                {
                    // The Base64 string is restored to the byte array.
                    encode = Convert.FromBase64String(encrypted);
                }
                catch (FormatException)
                {
                    throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, Resources.ErrorMessageEncryptedStringInvalidFormat, encrypted), "encrypted");
                }

                try
                {
                    cst.Write(encode, 0, encode.Length);
                    cst.FlushFinalBlock();
                }
                catch (CryptographicException ex)
                {
                    throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, Resources.ErrorMessageCannotDecrypt, encrypted), "encrypted", ex);
                }

                // Closing CryptoStream.
                cst.Close();

                return Encoding.ASCII.GetString(memoryS.ToArray());
            }
            else
            {
                throw new ArgumentException(Resources.ErrorMessageEncryptedStringLengthZero, "encrypted");
            }
        }

        /// <summary>
        /// The MAC address, Hard Disk ID and CPUID of the Log are certified, and accuracy is judged.
        /// </summary>
        /// <param name="macHDCpuValue">String value concatenated the MAC address, Hard Disk ID and CPUID of the Log.</param>
        /// <returns>True is displayed while Log accuracy. It displays the False at the time of exogenous.</returns>
        /// <exception cref="System.ArgumentNullException">
        /// The string that is passed to the parameter macHDCpuValue is null reference.
        /// </exception>
        /// <exception cref="System.ArgumentException">
        /// The string of the length 0 is passed for the parameter macHDCpuValue.
        /// </exception>
        public static bool IsValidLicence(string macHDCpuValue)
        {
            try
            {
                // No null value is accepted
                if (macHDCpuValue == null)
                {
                    throw new ArgumentNullException("LicenceValue");
                }

                if (macHDCpuValue.Length > 0)
                {
                    // Introduce the character string char[]
                    string strLicence = macHDCpuValue;

                    // Store the token characters.
                    string seperator = ",";
                    char[] csSeperator = seperator.ToCharArray();

                    // Separate it by the "," Mark.
                    string[] token = strLicence.Split(csSeperator, 3);

                    // Approval is 0.
                    uint approved = 0;

                    if (token.Length == 3)
                    {
                        // Compare the MACAddress.
                        if (PhysicalAddressList.Contains(token[0]))
                        {
                            ++approved;
                        }

                        // Compare the machine key.
                        if (HardDriveIdList.Contains(token[1]))
                        {
                            ++approved;
                        }

                        // Compare CPU ID.
                        if (CpuIdList.Contains(token[2]))
                        {
                            ++approved;
                        }

                        if (approved >= 2)
                        {
                            // It is true when AUTHORITY is 2 or more times.
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }

                    throw new ArgumentException(Resources.ErrorMessageInvalidFormat, "LicenceValue");
                }
                else
                {
                    // The empty string is displayed on the length 0.
                    throw new ArgumentException(Resources.ErrorMessageStringLengthZero, "LicenceValue");
                }
            }
            catch (ArgumentNullException ex)
            {
                MessageBox.Show(ex.Message);
                return false;
            }
            catch (ArgumentException ex)
            {
                MessageBox.Show(ex.Message);
                return false;
            }
        }
    }
}
