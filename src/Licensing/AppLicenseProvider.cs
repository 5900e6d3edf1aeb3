/*
 * Derives machine-bound keys from hardware identifiers read through WMI and Windows native calls,
 * and uses them to decide whether this LicenseProvider grants a licence. BuildHardwareKey tries
 * GetCompositeWmiId, GetStorageSerial and GetWmiSerialNumber in turn, falling through to the next
 * on an exception. KeyHardwareValue then hashes the chosen text with SHA-256 and formats the first
 * 16 bytes into a key. BuildLicenseKey builds a second key the same way from fixed text, and
 * GetLicense grants a KeyLicense only when the two match. Results pass between steps through
 * shared static fields, and each hardware getter caches its value behind a bool flag so its query
 * runs only once; the many small non-inlined wrappers cast object arguments and forward one
 * library call each.
 */
namespace Licensing {
    using System;
    using System.ComponentModel;
    using System.Reflection;
    using System.Text;
    using System.Collections;
    using System.IO;
    using System.Management;
    using System.Security.Cryptography;
    using System.Runtime.InteropServices;
    using Microsoft.Win32;
    using System.Runtime.CompilerServices;

    internal partial class AppLicenseProvider : LicenseProvider {
        /// <summary>
        /// Writes two shared fields in order: BuildHardwareKey leaves the hardware key in
        /// ZhVF9P1BiJ (its return value is not kept), then the licence key is built in of2FlDAMZb
        /// and returned; DmRX3WDPs compares the two.
        /// </summary>
        internal static string BuildLicenseKey() {
            BuildHardwareKey();
            of2FlDAMZb = StringDecoder.StringTable.Dfw70ymom(982);
            // The prefix is added only when yn9FaMAWOe is non-empty, so with its initial "" the
            // hashed text is just the table text.
            if (yn9FaMAWOe.Length > 0) of2FlDAMZb = yn9FaMAWOe + of2FlDAMZb;
            of2FlDAMZb = DE93mEyQO(of2FlDAMZb);
            // The hash is all ASCII hex digits, so in UTF-16 every second byte is 0: a hash
            // starting "A3" gives bytes 0x41, 0x00, 0x33, 0x00, and the loop's output depends only
            // on the first 8 hex digits.
            byte[] b = Encoding.Unicode.GetBytes(of2FlDAMZb);
            // Cleared so that the loop below appends the formatted bytes to an empty string rather
            // than to the hash.
            of2FlDAMZb = "";
            // Only the first 16 bytes of the UTF-16 encoding are used, which is 8 characters.
            // DE93mEyQO always gives a longer text.
            for (int i = 0; i < 16; i++) of2FlDAMZb += b[i].ToString(StringDecoder.StringTable.Dfw70ymom(1066));
            // The fixed texts wrap the formatted bytes before the separators go in, so the insert
            // positions below count the prefix as well.
            of2FlDAMZb = StringDecoder.StringTable.Dfw70ymom(1074) + of2FlDAMZb + StringDecoder.StringTable.Dfw70ymom(1080);
            // Each insert lengthens the string, so every later position is measured in the text
            // that already holds the earlier separators; the order of these four calls matters.
            of2FlDAMZb = of2FlDAMZb.Insert(9, StringDecoder.StringTable.Dfw70ymom(1086));
            of2FlDAMZb = of2FlDAMZb.Insert(14, StringDecoder.StringTable.Dfw70ymom(1092));
            of2FlDAMZb = of2FlDAMZb.Insert(19, StringDecoder.StringTable.Dfw70ymom(1098));
            of2FlDAMZb = of2FlDAMZb.Insert(24, StringDecoder.StringTable.Dfw70ymom(1104));
            return of2FlDAMZb;
        }

        private uint FormatVersion = 1;

        internal static bool IsValidationEnabled() {
            return true;
        }

        internal static bool IsValidationDisabled() {
            return false;
        }

        /// <summary>
        /// Reset first so that when every source throws, the key is still built from an empty
        /// source text.
        /// </summary>
        internal static string BuildHardwareKey() {
            ZhVF9P1BiJ = "";
            try {

                // GetCompositeWmiId catches its own query errors and returns "", so the fallbacks
                // below run only when something outside its try block throws.
                ZhVF9P1BiJ = GetCompositeWmiId();


            } catch {

                try {

                    ZhVF9P1BiJ = GetStorageSerial();


                } catch {

                    try {

                        ZhVF9P1BiJ = GetWmiSerialNumber();


                    } catch {

                        // Reached only when all three sources throw; KeyHardwareValue then keys
                        // just its fixed suffix.
                        ZhVF9P1BiJ = "";
                    }

                }

            }

            // Must follow the assignments above, since KeyHardwareValue reads its input from
            // ZhVF9P1BiJ rather than from a parameter.
            return KeyHardwareValue();
        }

        /// <summary>
        /// Turns the source value held in ZhVF9P1BiJ into the key, for BuildHardwareKey and
        /// ComputeLicenseKey alike.
        /// </summary>
        private static string KeyHardwareValue() {
            // The fixed suffix means an empty source still hashes to a full 64-digit text, so the
            // 16-byte loop below never runs short.
            ZhVF9P1BiJ = ZhVF9P1BiJ + StringDecoder.StringTable.Dfw70ymom(1110);
            if (yn9FaMAWOe.Length > 0) ZhVF9P1BiJ = yn9FaMAWOe + ZhVF9P1BiJ;
            ZhVF9P1BiJ = DE93mEyQO(ZhVF9P1BiJ);
            byte[] keyBytes = Encoding.Unicode.GetBytes(ZhVF9P1BiJ);
            // Cleared before the loop appends to it, as in BuildLicenseKey; the byte array already
            // holds everything needed.
            ZhVF9P1BiJ = "";
            // Same 16-byte rule as BuildLicenseKey: DE93mEyQO's fixed-length text always holds more
            // than 8 UTF-16 characters.
            for (int index = 0; index < 16; index++) ZhVF9P1BiJ += keyBytes[index].ToString(StringDecoder.StringTable.Dfw70ymom(1194));
            // Same wrapping and four ordered inserts as BuildLicenseKey, but each text comes from
            // its own table index, so the two keys share a layout only when those texts match.
            ZhVF9P1BiJ = StringDecoder.StringTable.Dfw70ymom(1202) + ZhVF9P1BiJ + StringDecoder.StringTable.Dfw70ymom(1208);
            ZhVF9P1BiJ = ZhVF9P1BiJ.Insert(9, StringDecoder.StringTable.Dfw70ymom(1214));
            ZhVF9P1BiJ = ZhVF9P1BiJ.Insert(14, StringDecoder.StringTable.Dfw70ymom(1220));
            ZhVF9P1BiJ = ZhVF9P1BiJ.Insert(19, StringDecoder.StringTable.Dfw70ymom(1226));
            ZhVF9P1BiJ = ZhVF9P1BiJ.Insert(24, StringDecoder.StringTable.Dfw70ymom(1232));
            return ZhVF9P1BiJ;
        }

        /// <summary>
        /// Any failure yields 0, so callers cannot tell a failed call from a real result of 0. The
        /// arguments are reordered here because WriteNativeString takes data first.
        /// </summary>
        internal static uint TryWriteNativeString(string devicePath, string hardwareId, string data) {
            try {

                // WriteNativeString throws a Win32Exception when WriteFile fails; the catch turns
                // that, and any error from CreateFile's path, into 0.
                return WriteNativeString(data, devicePath, hardwareId);


            } catch {
                return 0;
            }
        }

        /// <summary>
        /// Any failure yields "", including the exception ReadNativeLicenseString throws when the
        /// file cannot be opened, so callers cannot tell a missing file from an empty one.
        /// </summary>
        internal static string TryReadNativeString(string devicePath, string licenseId) {
            try {

                return ReadNativeLicenseString(devicePath, licenseId);

            } catch {
                return "";
            }
        }

        internal static RsaKey LoadRsaKey(string keyXml) {
            RsaKey key = new RsaKey();
            key.FromXmlString(keyXml);
            return key;
        }

        internal static bool VerifySignature(RsaKey key, byte[] data, byte[] signature) {
            return key.VerifyData(data, HashAlgorithm.Create(StringDecoder.StringTable.Dfw70ymom(1238)), signature);
        }

        internal static byte[] ReadAllBytes(string path) {
            byte[] buffer;
            // FileShare.Read lets other readers keep the file open while it is read here.
            using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read)) {
                int offset = 0;
                int remaining = (int)fs.Length;
                buffer = new byte[remaining];
                int read;
                // FileStream.Read may return fewer bytes than asked, so the loop advances offset
                // and shrinks remaining by each count; offset plus remaining always equals the
                // file length.
                for (; remaining > 0; offset += read, remaining -= read) read = fs.Read(buffer, offset, remaining);
            }
            return buffer;
        }

        private static string ReadNativeLicenseString(string devicePath, string licenseId) {
            // The path is devicePath, a fixed separator text and licenseId joined; uint.MaxValue
            // is the 32-bit form of the invalid-handle value CreateFile returns on failure.
            uint handle = CreateFile(devicePath + StringDecoder.StringTable.Dfw70ymom(1248) + licenseId, GenericRead, FileShare.Read, IntPtr.Zero, FileMode.Open, 0, IntPtr.Zero);
            if (handle != uint.MaxValue) {
                // With no pointer for the high word, GetFileSize gives only the low 32 bits of the
                // size, which then sizes the buffer.
                uint size = GetFileSize(handle, IntPtr.Zero);
                byte[] buffer = new byte[size];
                uint bytesRead = 0;
                ReadFile(handle, buffer, size, ref bytesRead, IntPtr.Zero);
                CloseHandle(handle);
                // Decodes the whole buffer sized by GetFileSize as ASCII, and the handle is closed
                // before the decode.
                return Encoding.ASCII.GetString(buffer);
            } else {
                // The message carries only the device path; TryReadNativeString swallows this and
                // returns "".
                throw new Exception(devicePath);
            }
        }

        private static uint WriteNativeString(string data, string devicePath, string hardwareId) {
            // ASCII encoding turns any character outside 0 to 127 into '?', so the bytes written
            // match data only for plain ASCII text.
            byte[] dataBytes = Encoding.ASCII.GetBytes(data);
            uint result = 0;
            // FileMode values are passed straight as Win32 creation codes, which they match;
            // Create replaces any existing file of that name.
            uint handle = CreateFile(devicePath + StringDecoder.StringTable.Dfw70ymom(1254) + hardwareId, GenericWrite, FileShare.Write, IntPtr.Zero, FileMode.Create, 0, IntPtr.Zero);
            // The success flag is captured before CloseHandle so the handle is closed whether or
            // not the write worked.
            bool success = WriteFile(handle, dataBytes, (uint)dataBytes.Length, ref result, IntPtr.Zero);
            CloseHandle(handle);
            if (!success) throw new Win32Exception(Marshal.GetLastWin32Error());
            // The count of bytes WriteFile reports as written, which is what TryWriteNativeString
            // passes on.
            return result;
        }

        private static string GetWmiSerialNumber() {
            // ai is set after the attempt whether or not it succeeded, so a failed query is not
            // retried and later calls return the cached "".
            if (!ai) {
                try {
                    string value = string.Empty;
                    ManagementClass managementClass = new ManagementClass(StringDecoder.StringTable.Dfw70ymom(1260));
                    ManagementObjectCollection instances = managementClass.GetInstances();
                    // Only instances reached while value is still empty are read; the first
                    // non-empty property text ends the loop.
                    foreach (ManagementObject instance in instances) if (value == string.Empty) {
                            try {
                                // A missing property or null Value throws here, and the empty
                                // catch moves on to the next instance.
                                value = instance.Properties[StringDecoder.StringTable.Dfw70ymom(1294)].Value.ToString();
                                if (value.Length == 0) value = string.Empty; else {
                                    break;
                                }
                            } catch {
                            }
                        }
                    PoAFRxdw6p = value;
                } catch {
                }
                ai = true;
            }
            if (PoAFRxdw6p == string.Empty) PoAFRxdw6p = "";
            return PoAFRxdw6p;
        }

        private static string GetCompositeWmiId() {
            if (!EnLFoYg9JG) {
                // Marked done before the query, so even a thrown query is not repeated on later
                // calls.
                EnLFoYg9JG = true;
                try {
                    ManagementObjectCollection instances = QueryWmiClass(StringDecoder.StringTable.Dfw70ymom(1320));
                    // Joins three properties, each taken from the first instance that yields it; a
                    // property that no instance has contributes "" and the others still count.
                    pk2Fgtfcqv = GetFirstPropertyValue(instances, StringDecoder.StringTable.Dfw70ymom(1354)) + GetFirstPropertyValue(instances, StringDecoder.StringTable.Dfw70ymom(1372)) + GetFirstPropertyValue(instances, StringDecoder.StringTable.Dfw70ymom(1400));
                } catch {
                }
                if (pk2Fgtfcqv == string.Empty) pk2Fgtfcqv = "";
            }
            return pk2Fgtfcqv;
        }

        private static string GetMacAddress() {
            if (!xLXFKlGyAw) {
                try {
                    // The GetAdaptersInfo address is returned whenever it is non-empty. WMI adapter
                    // enumeration runs only as the fallback.
                    string address = GetAdapterAddress();
                    if (address.Length == 0) {
                        address = string.Empty;
                        ManagementClass managementClass = new ManagementClass(StringDecoder.StringTable.Dfw70ymom(1428));
                        ManagementObjectCollection instances = managementClass.GetInstances();
                        // The loop stops at the first instance that produced an address, so the
                        // result comes from at most one adapter.
                        foreach (ManagementObject instance in instances) {
                            if (address != string.Empty) {
                                break;
                            }
                            try {
                                // All four conditions must hold; the bool cast throws when that
                                // property is not a bool, and the catch then skips the instance.
                                if (instance[StringDecoder.StringTable.Dfw70ymom(1498)] != null && (bool)instance[StringDecoder.StringTable.Dfw70ymom(1520)] == true && instance[StringDecoder.StringTable.Dfw70ymom(1542)] != null && instance[StringDecoder.StringTable.Dfw70ymom(1566)].ToString().Length > 0) {
                                    address = instance[StringDecoder.StringTable.Dfw70ymom(1590)].ToString().ToUpper();
                                    // Upper-cased and stripped of the table text, so the same
                                    // address read in different case or with that text in it gives
                                    // one cached value.
                                    address = address.Replace(StringDecoder.StringTable.Dfw70ymom(1614), "");
                                }
                            } catch {
                            }
                        }
                    }
                    // Cached whether it came from GetAdaptersInfo, from WMI or is empty, and
                    // xLXFKlGyAw below keeps it for all later calls.
                    jvRF0T23GX = address;
                } catch {
                }
                xLXFKlGyAw = true;
            }
            if (jvRF0T23GX == string.Empty) jvRF0T23GX = "";
            return jvRF0T23GX;
        }

        /// <summary>
        /// Never throws: a failed class lookup yields "", and an instance whose property is null
        /// throws inside the loop, resets value and lets the next instance try.
        /// </summary>
        internal static string GetWmiValue(string className, string propertyName) {
            string value = "";
            try {
                ManagementClass managementClass = new ManagementClass(className);
                ManagementObjectCollection instances = managementClass.GetInstances();
                foreach (ManagementObject instance in instances) if (value == "") {
                        try {
                            value = instance[propertyName].ToString();
                            // Stops at the first instance whose property converts, even when its
                            // text is empty, so later instances are not consulted.
                            break;
                        } catch {
                            value = "";
                        }
                    }

            } catch {
                value = "";
            }
            return value;
        }

        /// <summary>
        /// Same rule as GetWmiValue over a collection already fetched, so one query can serve
        /// several properties; each call enumerates the collection again.
        /// </summary>
        internal static string GetFirstPropertyValue(ManagementObjectCollection instances, string propertyName) {
            string value = "";
            try {
                foreach (ManagementObject instance in instances) if (value == "") {
                        try {
                            value = instance[propertyName].ToString();
                            break;
                        } catch {
                            value = "";
                        }
                    }

            } catch {
                value = "";
            }
            return value;
        }

        /// <summary>
        /// Unlike the getters above, this lets WMI errors propagate, so callers wrap it in their
        /// own try.
        /// </summary>
        internal static ManagementObjectCollection QueryWmiClass(string className) {
            ManagementClass managementClass = new ManagementClass(className);
            return managementClass.GetInstances();
        }

        private static string GetCompositeHardwareId() {
            if (!WEPFhqGa8C) {
                try {
                    // The flag is set before the query, so a failure is cached as "" from the
                    // catch below and not retried.
                    WEPFhqGa8C = true;
                    ManagementObjectCollection instances = QueryWmiClass(StringDecoder.StringTable.Dfw70ymom(1620));
                    // Four properties joined in order, each from the first instance that has it;
                    // missing ones add nothing.
                    soBF5Nh6MK = GetFirstPropertyValue(instances, StringDecoder.StringTable.Dfw70ymom(1644)) + GetFirstPropertyValue(instances, StringDecoder.StringTable.Dfw70ymom(1672)) + GetFirstPropertyValue(instances, StringDecoder.StringTable.Dfw70ymom(1710)) + GetFirstPropertyValue(instances, StringDecoder.StringTable.Dfw70ymom(1736));
                } catch {
                    soBF5Nh6MK = "";
                }
            }
            return soBF5Nh6MK;
        }

        private static string GetCachedWmiValue() {
            if (!aj) {
                try {
                    aj = true;
                    // GetWmiValue already returns "" on failure, so the catch only guards the rest
                    // of this block.
                    ZHwFsQGMag = GetWmiValue(StringDecoder.StringTable.Dfw70ymom(1754), StringDecoder.StringTable.Dfw70ymom(1800));
                } catch {
                    ZHwFsQGMag = "";
                }
            }
            return ZHwFsQGMag;
        }

        private static string GetStorageSerial() {
            if (!QEtFZo1xrs) {
                // Set before querying so that any failure, cached as "" in the catch, is not
                // retried.
                QEtFZo1xrs = true;
                try {
                    string serial = string.Empty;
                    ManagementClass managementClass = new ManagementClass(StringDecoder.StringTable.Dfw70ymom(1828));
                    ManagementObjectCollection instances = managementClass.GetInstances();
                    foreach (ManagementObject instance in instances) {
                        try {
                            // The serial == string.Empty check keeps a found serial from being
                            // overwritten by a later instance.
                            if (serial == string.Empty && instance.Properties[StringDecoder.StringTable.Dfw70ymom(1862)] != null && instance.Properties[StringDecoder.StringTable.Dfw70ymom(1888)].Value != null) {
                                serial = instance.Properties[StringDecoder.StringTable.Dfw70ymom(1914)].Value.ToString();
                                // A serial containing the table text is blanked, so that instance
                                // is skipped and the loop goes on to the next.
                                if (serial.Length > 0 && serial.IndexOf(StringDecoder.StringTable.Dfw70ymom(1940)) >= 0) serial = "";
                                if (instance.Properties[StringDecoder.StringTable.Dfw70ymom(1958)] != null && instance.Properties[StringDecoder.StringTable.Dfw70ymom(1988)].Value != null) {
                                    // Either of these property values also blanks the serial, so
                                    // only instances passing every check can supply it.
                                    if (instance.Properties[StringDecoder.StringTable.Dfw70ymom(2018)].Value.ToString() == StringDecoder.StringTable.Dfw70ymom(2048)) serial = "";
                                    if (instance.Properties[StringDecoder.StringTable.Dfw70ymom(2058)].Value.ToString() == StringDecoder.StringTable.Dfw70ymom(2088)) serial = "";
                                }
                                // A non-empty serial ends the search; an empty one leaves serial
                                // empty so the next instance is tried.
                                if (serial.Length == 0) serial = string.Empty; else {
                                    break;
                                }
                            }
                        } catch {
                        }
                    }
                    if (serial == string.Empty) serial = "";
                    BY4FQACS9W = serial;
                    string[] parts;
                    if (BY4FQACS9W.Length > 0) {
                        // Keeps the part after the last backslash: "A\B\C" becomes "C", and text
                        // without a backslash is kept whole.
                        parts = BY4FQACS9W.Split('\\');
                        BY4FQACS9W = parts[parts.Length - 1];
                    }
                } catch {
                    BY4FQACS9W = "";
                }

            }
            return BY4FQACS9W;
        }

        internal static string GetAdapterAddress() {
            string result = string.Empty;
            try {
                // The first call is sized to one structure; GetAdaptersInfo writes the size it
                // needs back through size when that is too small.
                long size = Marshal.SizeOf(typeof(FirmwareTableBuffer));
                IntPtr buffer = Marshal.AllocHGlobal(new IntPtr(size));
                int status = GetAdaptersInfo(buffer, ref size);
                // 111 is the Win32 buffer-overflow code, so the buffer is grown to the reported
                // size and the call repeated once.
                if (status == 111) {
                    buffer = Marshal.ReAllocHGlobal(buffer, new IntPtr(size));
                    status = GetAdaptersInfo(buffer, ref size);
                }
                if (status == 0) {
                    FirmwareTableBuffer table = Marshal.PtrToStructure<FirmwareTableBuffer>(buffer);
                    // Formats the first table.Size bytes of the Reserved field with the table's
                    // format text; a status other than 0 leaves result empty.
                    for (int index = 0; index < table.Size; index++) result += table.Reserved[index].ToString(StringDecoder.StringTable.Dfw70ymom(2100));
                    Marshal.FreeHGlobal(buffer);
                } else Marshal.FreeHGlobal(buffer);
            } catch {
            }
            if (result == string.Empty) result = "";
            return result;
        }

        /// <summary>
        /// Each wrapper from here on takes object arguments, casts them and forwards one call, so a
        /// wrong runtime type throws InvalidCastException at the cast; NoInlining keeps each a
        /// separate call frame.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetAssemblyFullName(object target) {
            return ((Assembly)target).FullName;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSortedListValue(object list, object key) {
            return ((SortedList)list)[key];
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Type GetTypeFromHandle(RuntimeTypeHandle handle) {
            return Type.GetTypeFromHandle(handle);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetReferencedAssemblies(object target) {
            return ((Assembly)target).GetReferencedAssemblies();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetAssemblyName(object target) {
            return ((Assembly)target).GetName();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetAssemblyNameText(object target) {
            return ((AssemblyName)target).FullName;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool StringEquals(object target, object other) {
            // Both casts accept null, and == compares the string contents, so two nulls are equal
            // and null never equals "".
            return (string)target == (string)other;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object OpenManifestResource(object target, object resourceName) {
            return ((Assembly)target).GetManifestResourceStream((string)resourceName);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetReaderStream(object reader) {
            return ((BinaryReader)reader).BaseStream;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetStreamPosition(object stream, long position) {
            ((Stream)stream).Position = position;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static long GetStreamLength(object stream) {
            return ((Stream)stream).Length;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ReadBytes(object reader, int count) {
            return ((BinaryReader)reader).ReadBytes(count);
        }

        /// <summary>
        /// Runs the full BuildLicenseKey, so it rewrites the shared key fields on each call just as
        /// the licence check does.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetLicenseKey() {
            return BuildLicenseKey();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ConcatStrings(object target, object value) {
            return (string)target + (string)value;
        }

        /// <summary>
        /// Every call rebuilds both keys, and the WMI queries behind them run only on the first
        /// call because their results are cached.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool CheckLicenseState() {
            return DmRX3WDPs();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object OpenRegistrySubKey(object target, object subKeyName, bool writable) {
            return ((RegistryKey)target).OpenSubKey((string)subKeyName, writable);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetRegistryValue(object target, object key) {
            return ((RegistryKey)target).GetValue((string)key);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool VerifySignatureData(object target, object name, object data, object signature) {
            return ((ProbeState)target).VerifyData((string)name, (byte[])data, (byte[])signature);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object DecodeObject(object target) {
            return StringDecoder.StringTable.o(target);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetStringLength(object target) {
            return ((string)target).Length;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool FileExists(object target) {
            return File.Exists((string)target);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDirectoryName(object target) {
            return Path.GetDirectoryName((string)target);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ReadNativeStringObject(object target, object key) {
            // Keeps the caller's order; a failed read yields "" rather than an exception.
            return TryReadNativeString((string)target, (string)key);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFolderPath(Environment.SpecialFolder folder) {
            // Environment.GetFolderPath gives "" when the folder does not exist on this machine.
            return Environment.GetFolderPath(folder);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ConcatThreeStrings(object target, object second, object third) {
            return (string)target + (string)second + (string)third;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetUnicodeEncoding() {
            return Encoding.Unicode;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ReadFileBytes(object target) {
            return ReadAllBytes((string)target);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object DecodeBytes(object target, object bytes) {
            return ((Encoding)target).GetString((byte[])bytes);
        }

        /// <summary>
        /// Milliseconds since system start in an int, which turns negative after about 24.9 days of
        /// uptime.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetTickCount() {
            return Environment.TickCount;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CreateRegistrySubKey(object target, object subKeyName) {
            return ((RegistryKey)target).CreateSubKey((string)subKeyName);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ComputeSignature(object target, object data, object keyData) {
            return ((ProbeState)target).SignData((byte[])data, (byte[])keyData);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetRegistryValue(object target, object key, object value) {
            ((RegistryKey)target).SetValue((string)key, value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CloseRegistryKey(object target) {
            ((RegistryKey)target).Close();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static uint WriteNativeStringObject(object target, object hardwareId, object data) {
            // Keeps the caller's order and gets 0 on any failure; TryWriteNativeString reorders
            // the arguments for WriteNativeString.
            return TryWriteNativeString((string)target, (string)hardwareId, (string)data);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetEncodedBytes(object target, object value) {
            return ((Encoding)target).GetBytes((string)value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void WriteStream(object stream, object buffer, int offset, int count) {
            ((Stream)stream).Write((byte[])buffer, offset, count);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CloseStream(object stream) {
            ((Stream)stream).Close();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetCipherMode(object target, CipherMode mode) {
            ((SymmetricAlgorithm)target).Mode = mode;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CreateEncryptor(object target, object key, object iv) {
            return ((SymmetricAlgorithm)target).CreateEncryptor((byte[])key, (byte[])iv);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetAsciiEncoding() {
            return Encoding.ASCII;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ComputeLicenseKeyObject(bool first, bool second, bool third, bool fourth, bool fifth, bool sixth) {
            // Writes ZhVF9P1BiJ, the same field DmRX3WDPs compares against, so its result lasts
            // only until the next key build.
            return ComputeLicenseKey(first, second, third, fourth, fifth, sixth);
        }

        /// <summary>
        /// FlushFinalBlock writes the final padded block, so it must run before ToByteArray reads
        /// the MemoryStream under the CryptoStream.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void FlushCryptoStream(object target) {
            ((CryptoStream)target).FlushFinalBlock();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ToByteArray(object target) {
            return ((MemoryStream)target).ToArray();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ToBase64(object target) {
            return Convert.ToBase64String((byte[])target);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object FromBase64(object target) {
            // Throws FormatException when the text is not valid Base64.
            return Convert.FromBase64String((string)target);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CreateDecryptor(object target, object key, object iv) {
            return ((SymmetricAlgorithm)target).CreateDecryptor((byte[])key, (byte[])iv);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object DecodeBytesRange(object target, object buffer, int offset, int count) {
            return ((Encoding)target).GetString((byte[])buffer, offset, count);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int IndexOfString(object target, object value) {
            // string.IndexOf(string) compares using the current culture and returns -1 when value
            // is absent.
            return ((string)target).IndexOf((string)value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CloseReader(object reader) {
            ((BinaryReader)reader).Close();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool VerifyChecksum(object target, object signature) {
            return ((ChecksumVerifier)target).VerifyChecksum((byte[])signature);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ComputeChecksum(object target, object data) {
            return ((ChecksumVerifier)target).ComputeChecksum((byte[])data);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int ReadInt32(object reader) {
            // Reads four bytes as a little-endian int and throws EndOfStreamException when fewer
            // remain.
            return ((BinaryReader)reader).ReadInt32();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetHostIdentity() {
            return Host.HostIdentity.GetHostAssembly();
        }

        /// <summary>
        /// The host's call: a licence is granted only while CheckLicenseState holds.
        /// </summary>
        public override License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions) {
            // The licence carries of2FlDAMZb, which the check has just rebuilt as the licence key.
            if (CheckLicenseState()) return new KeyLicense(of2FlDAMZb);
            // With exceptions allowed a refusal throws; otherwise null tells the caller no licence
            // was granted.
            if (allowExceptions) throw new LicenseException(type, instance);
            return null;
        }

        /// <summary>
        /// BuildLicenseKey refreshes ZhVF9P1BiJ with this machine's hardware key, so the licence
        /// holds only when the licence key equals it.
        /// </summary>
        private static bool DmRX3WDPs() {
            string licenseKey = BuildLicenseKey();
            // Relies on no other key build running between these two lines, since BuildLicenseKey,
            // BuildHardwareKey and ComputeLicenseKey all write ZhVF9P1BiJ without locking.
            return licenseKey == ZhVF9P1BiJ;
        }

        /// <summary>
        /// The one-way step of both key builders: the SHA-256 of the text as 64 hex digits.
        /// </summary>
        private static string DE93mEyQO(string text) {
            // Convert.ToHexString gives uppercase ASCII digits, which is what lets the key loops
            // treat every second UTF-16 byte as 0.
            return Convert.ToHexString(SHA256.HashData(Encoding.Unicode.GetBytes(text)));
        }

        /// <summary>
        /// Keys the hardware values that the flags choose, joined in the order their getters stand
        /// above, by the same steps as BuildHardwareKey.
        /// </summary>
        internal static string ComputeLicenseKey(bool first, bool second, bool third, bool fourth, bool fifth, bool sixth) {
            // With only first and third set, the text is the WMI serial followed by the adapter
            // address; with all flags false it is "", and KeyHardwareValue still keys its fixed
            // suffix.
            ZhVF9P1BiJ = (first ? GetWmiSerialNumber() : "") + (second ? GetCompositeWmiId() : "") + (third ? GetMacAddress() : "")
                + (fourth ? GetCompositeHardwareId() : "") + (fifth ? GetCachedWmiValue() : "") + (sixth ? GetStorageSerial() : "");
            return KeyHardwareValue();
        }

        /// <summary>
        /// Holds only the key string it is given, so Dispose has nothing to release.
        /// </summary>
        private sealed class KeyLicense : License {
            private readonly string key;

            internal KeyLicense(string key) {
                this.key = key;
            }

            public override string LicenseKey {
                get { return key; }
            }

            public override void Dispose() {
            }
        }

        /// <summary>
        /// The adapter list's inline address string (16 characters).
        /// </summary>
        internal struct LinkNode {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)] public string Text;
        }

        /// <summary>
        /// Shared by every key method with no locking: ZhVF9P1BiJ holds the source text and then
        /// the hardware key, and of2FlDAMZb holds the licence key.
        /// </summary>
        private static string ZhVF9P1BiJ = "";
        private static string of2FlDAMZb = "";
        private static string yn9FaMAWOe = "";
        /// <summary>
        /// Each bool below records that one hardware getter has run, and the string after it holds
        /// that getter's cached result, starting as "".
        /// </summary>
        private static bool ai;
        private static string PoAFRxdw6p = "";
        private static bool EnLFoYg9JG;
        private static string pk2Fgtfcqv = "";
        private static bool xLXFKlGyAw;
        private static string jvRF0T23GX = "";
        private static bool WEPFhqGa8C;
        private static string soBF5Nh6MK = "";
        private static bool aj;
        private static string ZHwFsQGMag = "";
        private static bool QEtFZo1xrs;
        private static string BY4FQACS9W = "";
        /// <summary>
        /// The Win32 generic read and write access bits passed to CreateFile.
        /// </summary>
        private const uint GenericRead = 0x80000000;
        private const uint GenericWrite = 0x40000000;

        /// <summary>
        /// CreateFileW with SetLastError, so Marshal.GetLastWin32Error can report why a call
        /// failed.
        /// </summary>
        [DllImport("kernel32", EntryPoint = "CreateFileW", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern uint CreateFile(string fileName, uint access, FileShare share, IntPtr security, FileMode creation, uint flags, IntPtr template);

        [DllImport("kernel32", SetLastError = true)]
        private static extern uint GetFileSize(uint handle, IntPtr sizeHigh);

        [DllImport("kernel32", SetLastError = true)]
        private static extern bool ReadFile(uint handle, byte[] buffer, uint count, ref uint read, IntPtr overlapped);

        [DllImport("kernel32", SetLastError = true)]
        private static extern bool WriteFile(uint handle, byte[] buffer, uint count, ref uint written, IntPtr overlapped);

        [DllImport("kernel32", SetLastError = true)]
        private static extern bool CloseHandle(uint handle);

        /// <summary>
        /// size is passed by reference so the call can report the buffer length it needs.
        /// </summary>
        [DllImport("iphlpapi")]
        private static extern int GetAdaptersInfo(IntPtr adapterInfo, ref long size);
    }
}
