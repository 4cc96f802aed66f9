/*
 * Resolves assemblies the runtime cannot find by loading them from resources embedded in the
 * executing assembly. AssemblyResolve turns the requested name into a lookup id and finds the
 * matching entry in a comma-separated table of triples. It then reads the named resource,
 * optionally passes it through Decompress, and loads it from memory or from a temporary file.
 * Results are cached by resource name under a lock, so later requests for the same resource return
 * the cached result. Install has to run before the first failing load, because only then does the
 * handler see the request.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Text;

internal static class SecuredClassLoader
{
    /// <summary>
    /// Holds the parts of an assembly name split on commas: tokens starting with one of three
    /// prefixes fill Version, PublicKey and Reset, and any other token becomes Name, with the last
    /// such token winning.
    /// </summary>
    struct ClientInfo
    {
        public Version Version;
        public string Name;
        public string PublicKey;
        public string Reset;

        public ClientInfo(string info)
        {
            // Defaults apply when a part is absent: version 0.0, an empty name, and null for the
            // other two.
            Version = new Version();
            Name = string.Empty;
            PublicKey = null;
            Reset = null;

            foreach (string item in info.Split(','))
            {
                string val = item.Trim();
                if (val.StartsWith(v.fo(1989439117), StringComparison.Ordinal))
                {
                    Version = new Version(val.Substring(v.fo(1989439117).Length));
                }
                else if (val.StartsWith(v.fo(1989439132), StringComparison.Ordinal))
                {
                    PublicKey = val.Substring(v.fo(1989439132).Length);
                    // A specific marker value is stored as null, and GetString writes the same
                    // marker back for null, so that value round-trips unchanged.
                    if (PublicKey == v.fo(1989439123))
                        PublicKey = null;
                }
                else if (val.StartsWith(v.fo(1989439137), StringComparison.Ordinal))
                {
                    Reset = val.Substring(v.fo(1989439137).Length);
                    if (Reset == v.fo(1989439183))
                        Reset = null;
                }
                else
                {
                    Name = val;
                }
            }
        }

        /// <summary>
        /// Rebuilds a name in a fixed order: Name, the optional version, then PublicKey and Reset.
        /// AssemblyResolve passes false, so requests that differ only in version map to the same
        /// id.
        /// </summary>
        public string GetString(bool version)
        {
            StringBuilder info = new StringBuilder();
            info.Append(Name);
            if (version)
                info.Append(v.fo(1989439170)).Append(Version);
            info.Append(v.fo(1989439187)).Append(PublicKey ?? v.fo(1989439123))
                .Append(v.fo(1989439228)).Append(Reset ?? v.fo(1989439183));
            return info.ToString();
        }
    }

    /// <summary>
    /// Standard RC4 cipher: the constructor runs the key schedule over a 256-byte permutation, and
    /// each Decode call returns one keystream byte while advancing A and B.
    /// </summary>
    sealed class ARC4
    {
        int A;
        int B;
        byte[] key = new byte[256];

        public ARC4(byte[] k)
        {
            // k must be non-empty; with length zero the modulo below throws DivideByZeroException.
            int keyLen = k.Length;
            for (A = 0; A < 256; A++)
                key[A] = (byte)A;
            A = B = 0;
            while (A < 256)
            {
                // Addition binds before the mask, so this is (B + k[A % keyLen] + key[A]) & 0xFF;
                // a 5-byte key repeats its bytes every 5 positions.
                B = B + k[A % keyLen] + key[A] & 0xFF;
                Swap(A, B);
                A++;
            }
        }

        private void Swap(int i, int j)
        {
            byte t = key[i];
            key[i] = key[j];
            key[j] = t;
        }

        public byte Decode()
        {
            A = A + 1 & 0xFF;
            B = B + key[A] & 0xFF;
            Swap(A, B);
            // The byte cast wraps the index sum modulo 256, so 200 + 100 gives index 44.
            return key[(byte)(key[A] + key[B])];
        }
    }

    static class AssemblyResolver
    {
        /// <summary>
        /// Keyed by resource name with ordinal comparison, and touched only inside the lock in
        /// AssemblyResolve.
        /// </summary>
        internal static readonly Dictionary<string, Assembly> assemblies = new Dictionary<string, Assembly>(StringComparer.Ordinal);
    }

    [DllImport("kernel32.dll")]
    static extern bool MoveFileEx(string existingName, string newName, int flags);

    internal static void Install()
    {
        // The handler is added to the current domain only; calling Install twice would run it
        // twice per request.
        AppDomain.CurrentDomain.AssemblyResolve += AssemblyResolve;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    static Assembly AssemblyResolve(object sender, ResolveEventArgs e)
    {
        // The id is the Base64 of the UTF-8 name without its version, so it matches table entries
        // by name, PublicKey and Reset only.
        ClientInfo info = new ClientInfo(e.Name);
        string key = info.GetString(false);
        string id = Convert.ToBase64String(Encoding.UTF8.GetBytes(key));

        string[] items = v.fo(1989439236).Split(',');
        bool decompress = false;
        bool useFileName = false;
        string assemblyName = null;
        string fileName = null;

        // The table is read as consecutive triples of id, optionally prefixed resource name and
        // Base64 file name; the first matching id wins.
        for (int i = 0; i < items.Length; i += 3)
        {
            if (items[i].Equals(id, StringComparison.Ordinal))
            {
                assemblyName = items[i + 1];
                fileName = items[i + 2];
                // Letters before '|' are options: 'a' turns on Decompress and 'c' skips loading
                // from memory, so 'ac|Lib' gives resource Lib with both set.
                int pos = assemblyName.IndexOf('|');
                if (pos >= 0)
                {
                    string options = assemblyName.Substring(0, pos);
                    assemblyName = assemblyName.Substring(pos + 1);
                    decompress = options.IndexOf('a') != -1;
                    useFileName = options.IndexOf('c') != -1;
                }
                break;
            }
        }

        // Returning null lets the load fail as if no handler had matched.
        if (assemblyName == null)
            return null;

        lock (AssemblyResolver.assemblies)
        {
            Assembly assembly;
            // A cache hit returns at once, including a null stored by an earlier failed load.
            if (AssemblyResolver.assemblies.TryGetValue(assemblyName, out assembly))
                return assembly;

            Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(assemblyName);
            // A missing resource returns null without caching, so the next request looks again.
            if (stream == null)
                return null;

            byte[] buffer;
            int length = (int)stream.Length;
            buffer = new byte[length]; ;
            stream.Read(buffer, 0, length);
            stream.Dispose();

            // Decompress changes buffer in place before the file name is decoded below.
            if (decompress)
                buffer = Decompress(buffer);

            length = buffer.Length;
            byte[] enc = Convert.FromBase64String(fileName);
            fileName = Encoding.UTF8.GetString(enc, 0, enc.Length);

            // Loading from memory is tried first; a load or image format failure falls back to the
            // temporary file.
            if (!useFileName)
            {
                try
                {
                    assembly = Assembly.Load(buffer);
                }
                catch (FileLoadException)
                {
                    useFileName = true;
                }
                catch (BadImageFormatException)
                {
                    useFileName = true;
                }
            }

            if (useFileName)
            {
                try
                {
                    // Make temp file.
                    string folderPath = Path.Combine(Path.GetTempPath(), assemblyName);
                    // The folder is named after the resource, so files from different resources do
                    // not collide; an existing file is reused as it is.
                    Directory.CreateDirectory(folderPath);
                    string tempPath = Path.Combine(folderPath, fileName);

                    if (!File.Exists(tempPath))
                    {
                        stream = File.Create(tempPath);
                        stream.Write(buffer, 0, length);
                        stream.Dispose();
                        // Instruct WinAPI to delete temp file at next reboot
                        try
                        {
                            MoveFileEx(tempPath, null, 0x4); // MOVEFILE_DELAY_UNTIL_REBOOT
                            MoveFileEx(folderPath, null, 0x4); // MOVEFILE_DELAY_UNTIL_REBOOT
                        }
                        catch
                        {
                        }
                    }

                    assembly = Assembly.LoadFrom(tempPath);
                }
                catch
                {
                }
            }

            // The result is cached even when both loads failed and assembly is null, because
            // exceptions in the temporary file path are swallowed.
            AssemblyResolver.assemblies.Add(assemblyName, assembly);
            return assembly;
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    static byte[] Decompress(byte[] digest)
    {
        // The cipher key is Base64 text, which is decoded and given to g.dc before it seeds ARC4.
        string alias = v.fo(1989439447);

        byte[] k = Convert.FromBase64String(alias);
        g.dc(k);

        ARC4 code = new ARC4(k);

        int length = digest.Length;
        int l0 = 0;
        byte x = 121;

        byte[] key = { 0, 0, 0, 0, 0, 0, 0, 0 }; // Placeholder for the client specific key

        // One keystream byte serves 32 input bytes: l0 runs from 0 to 31, and a new byte is drawn
        // whenever it is 0, at i = 0, 32, 64 and so on.
        for (int i = 0; i != length; i++)
        {
            if (l0 == 0)
                x = code.Decode();

            if (++l0 == 32)
                l0 = 0;

            // Each byte is XORed with the current keystream byte and two entries of key; both
            // indices are masked with 3, so only key[0] to key[3] are ever used.
            digest[i] ^= (byte)(x ^ key[(i >> 2) & 3] ^ key[l0 & 3]);
        }

        return digest;
    }

}
