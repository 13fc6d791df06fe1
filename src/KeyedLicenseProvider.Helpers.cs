/*
 * Gives the license provider thin static wrappers for framework, process, crypto and license-host
 * calls, keeping no state of its own. Most take their arguments as object, cast them to the
 * concrete type, and make exactly one call. A wrong runtime type throws InvalidCastException, and
 * a null reference cast to a class gets through and then fails at the call. NoInlining keeps each
 * wrapper a separate method the JIT will not fold into its caller. The crypto helpers chain in a
 * fixed order: set the mode, create a transform, write through a CryptoStream, flush the final
 * block, then read the MemoryStream.
 */
using System;
using System.IO;
using System.Text;
using System.Diagnostics;
using System.Reflection;
using System.Collections;
using System.Windows.Forms;
using System.ComponentModel;
using System.Security.Cryptography;
namespace LicenseKeys {
  partial class KeyedLicenseProvider : LicenseProvider {
    /// <summary>
    /// Writes the padded last block through to the underlying stream. It must run before the
    /// underlying MemoryStream is read, or the final block is missing from the bytes. A second call
    /// on the same CryptoStream throws.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static internal void FlushCryptoStream (object stream) {
      ((CryptoStream)stream).FlushFinalBlock ();
    }

    /// <summary>
    /// ToArray returns every byte written to the MemoryStream, independent of its current Position,
    /// and still works after the stream is closed.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static internal object ReadMemoryStreamBytes (object stream) {
      return ((MemoryStream)stream).ToArray ();
    }

    /// <summary>
    /// Output length is 4 * ceil(n / 3) characters. For example, 4 bytes become 8 characters ending
    /// in "==".
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static internal object ToBase64 (object bytes) {
      return Convert.ToBase64String ((byte[])bytes);
    }

    /// <summary>
    /// Throws FormatException when the text has characters outside the Base64 alphabet or a length
    /// that is not a multiple of 4.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static internal object FromBase64 (object text) {
      return Convert.FromBase64String ((string)text);
    }

    /// <summary>
    /// The key and IV lengths must suit the algorithm or an exception is thrown. The transform uses
    /// the algorithm's Mode and Padding as they stand at this moment, so SetCipherMode has to run
    /// first.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static internal object CreateSymmetricDecryptor (object algorithm, object key, object iv) {
      return ((SymmetricAlgorithm)algorithm).CreateDecryptor ((byte[])key, (byte[])iv);
    }

    /// <summary>
    /// With the encoding from GetUnicodeEncoding each character takes two bytes, so 10 bytes at
    /// index 0 give 5 characters. An odd count leaves a byte that cannot form a whole character.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static internal object DecodeBytes (object encoding, object bytes, int index, int count) {
      return ((Encoding)encoding).GetString ((byte[])bytes, index, count);
    }

    /// <summary>
    /// String.IndexOf(string) compares using the current culture and returns -1 when value is
    /// absent. An empty value returns 0, and a null value throws ArgumentNullException.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static internal int FindSubstring (object text, object value) {
      return ((string)text).IndexOf ((string)value);
    }

    /// <summary>
    /// BinaryReader.Close also closes the stream it wraps, so that stream is unusable afterwards.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static internal void CloseReader (object reader) {
      ((BinaryReader)reader).Close ();
    }

    /// <summary>
    /// Passes the raw bytes unchanged to the LicenseData instance. The true/false result comes
    /// entirely from VerifySignature.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static internal bool VerifyLicenseSignature (object license, object data) {
      return ((KeyedLicenseProvider.LicenseData)license).VerifySignature ((byte[])data);
    }

    /// <summary>
    /// Like VerifyLicenseSignature, this only hands the byte array to LicenseData and returns
    /// whatever LoadLicense reports.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static internal bool LoadLicenseData (object license, object data) {
      return ((KeyedLicenseProvider.LicenseData)license).LoadLicense ((byte[])data);
    }

    /// <summary>
    /// Reads 4 bytes as a little-endian Int32, so 01 00 00 00 gives 1. It throws
    /// EndOfStreamException if fewer than 4 bytes remain.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static internal int ReadInt (object reader) {
      return ((BinaryReader)reader).ReadInt32 ();
    }

    /// <summary>
    /// The indexer replaces the value of an existing key, unlike AddToSortedList, which throws on a
    /// duplicate. Keys must be non-null and comparable with the keys already in the list.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static internal void SetSortedListValue (object list, object key, object value) {
      ((SortedList)list)[key] = value;
    }

    /// <summary>
    /// The returned object is what every ReadLicense*, ApplyLicense* and SetHost* wrapper below
    /// takes as host. It must implement ILicenseHost or those casts throw.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static internal object GetHostInstance () {
      return HostRegistry.HostEntryPoint.GetInstance ();
    }

    /// <summary>
    /// This and the three ApplyLicenseStatus* wrappers each forward one value to the matching
    /// ILicenseHost setter and return nothing.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static internal void ApplyLicenseLocation (object host, LicenseLocation location) {
      ((ILicenseHost)host).SetLicenseLocation (location);
    }

    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static internal void ApplyLicenseStatus (object host, LicenseStatus status) {
      ((ILicenseHost)host).SetLicenseStatus (status);
    }

    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static internal void ApplyLicenseStatusB (object host, LicenseStatus status) {
      ((ILicenseHost)host).SetLicenseStatusB (status);
    }

    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static internal void ApplyLicenseStatusC (object host, LicenseStatus status) {
      ((ILicenseHost)host).SetLicenseStatusC (status);
    }

    /// <summary>
    /// Returns the UsageMode of a given LicenseContext. GetLicenseUsageMode returns the same thing
    /// for LicenseManager's current context.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static internal LicenseUsageMode GetContextUsageMode (object context) {
      return ((LicenseContext)context).UsageMode;
    }

    /// <summary>
    /// The base LicenseContext returns null here, so a caller must handle a missing saved key.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static internal object ReadSavedLicenseKey (object context, Type type, object assembly) {
      return ((LicenseContext)context).GetSavedLicenseKey (type, (Assembly)assembly);
    }

    /// <summary>
    /// Returns the AppDomain running this code, which is the usual starting point for the other
    /// AppDomain wrappers.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static internal object GetCurrentAppDomain () {
      return AppDomain.CurrentDomain;
    }

    /// <summary>
    /// Returns a snapshot array of the assemblies loaded at the moment of the call. Assemblies
    /// loaded later are not in it.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static internal object GetLoadedAssemblies (object domain) {
      return ((AppDomain)domain).GetAssemblies ();
    }

    /// <summary>
    /// The base LicenseContext ignores this call. Only a context that overrides SetSavedLicenseKey,
    /// as at design time, stores the key.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static internal void WriteSavedLicenseKey (object context, Type type, object key) {
      ((LicenseContext)context).SetSavedLicenseKey (type, (string)key);
    }

    /// <summary>
    /// For "ABCDEF" with start 2 and length 3 the result is "CDE". It throws
    /// ArgumentOutOfRangeException when start + length exceeds the text length.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static internal object ExtractSubstring (object text, int start, int length) {
      return ((string)text).Substring (start, length);
    }

    /// <summary>
    /// String inequality is ordinal and value based. Two nulls count as equal, while null and ""
    /// count as different.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static internal bool IsStringDifferent (object first, object second) {
      return (string)first != (string)second;
    }

    /// <summary>
    /// Passes the six flags to ComputeFingerprint in the same order and returns its result
    /// unchanged.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static internal object GetMachineFingerprint (bool first, bool second, bool third, bool fourth, bool fifth, bool sixth) {
      return ComputeFingerprint (first, second, third, fourth, fifth, sixth);
    }

    /// <summary>
    /// Hashtable enumeration order is unspecified. Changing the table while the enumerator is in
    /// use makes the next AdvanceEnumerator call throw.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static internal object GetHashtableEnumerator (object table) {
      return ((Hashtable)table).GetEnumerator ();
    }

    /// <summary>
    /// Valid only after AdvanceEnumerator has returned true. Before the first advance, or after it
    /// returns false, reading Key throws InvalidOperationException.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static internal object GetEntryKey (object enumerator) {
      return ((IDictionaryEnumerator)enumerator).Key;
    }

    /// <summary>
    /// The same rule as GetEntryKey applies: the entry must be current.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static internal object GetEntryValue (object enumerator) {
      return ((IDictionaryEnumerator)enumerator).Value;
    }

    /// <summary>
    /// Returns false once all entries have been visited, which ends a loop built from GetEntryKey
    /// and GetEntryValue.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static internal bool AdvanceEnumerator (object enumerator) {
      return ((IEnumerator)enumerator).MoveNext ();
    }

    /// <summary>
    /// Fills every element of the buffer. The values depend only on how the Random instance was
    /// seeded.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static internal void FillRandomBytes (object random, object buffer) {
      ((Random)random).NextBytes ((byte[])buffer);
    }

    /// <summary>
    /// Copies source[sourceIndex..sourceIndex+length) into destination from destinationIndex. For
    /// example, (src, 2, dst, 0, 3) copies src[2], src[3] and src[4]. Overlapping ranges in one
    /// array copy correctly, and ranges past either array's end throw.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static internal void CopyArrayBlock (object source, int sourceIndex, object destination, int destinationIndex, int length) {
      Array.Copy ((Array)source, sourceIndex, (Array)destination, destinationIndex, length);
    }

    /// <summary>
    /// Hands the bytes to LicenseActivator.Activate and returns its result as object.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static internal object ActivateLicense (object activator, object data) {
      return ((KeyedLicenseProvider.LicenseActivator)activator).Activate ((byte[])data);
    }

    /// <summary>
    /// Encodes only the slice bytes[offset..offset+length). For example, offset 0 and length 3 give
    /// exactly 4 characters with no padding. An out-of-range slice throws.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static internal object ToBase64Segment (object bytes, int offset, int length) {
      return Convert.ToBase64String ((byte[])bytes, offset, length);
    }

    /// <summary>
    /// Because this wrapper is never inlined, GetCallingAssembly reports the assembly of the method
    /// that called GetCallerAssembly. For callers in this assembly, that is this assembly itself.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static internal object GetCallerAssembly () {
      return Assembly.GetCallingAssembly ();
    }

    /// <summary>
    /// Returns the index at which the item was stored, which is the list's old Count.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static internal int AddToList (object list, object item) {
      return ((ArrayList)list).Add (item);
    }

    /// <summary>
    /// Returns null when the process was not started from a managed executable, so callers must
    /// allow for null.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static internal object GetEntryPointAssembly () {
      return Assembly.GetEntryAssembly ();
    }

    /// <summary>
    /// Always the assembly that contains KeyedLicenseProvider, whoever calls it.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static internal object GetExecutingAssemblyRef () {
      return Assembly.GetExecutingAssembly ();
    }

    /// <summary>
    /// Replace matches ordinally. An empty oldValue throws ArgumentException, and a null newValue
    /// removes every match.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static internal object ReplaceText (object text, object oldValue, object newValue) {
      return ((string)text).Replace ((string)oldValue, (string)newValue);
    }

    /// <summary>
    /// Throws ArgumentOutOfRangeException for an index below 0 or at or above GetListCount.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static internal object GetListItem (object list, int index) {
      return ((ArrayList)list)[index];
    }

    /// <summary>
    /// Returns the names of the assembly's embedded resources, with an empty array when there are
    /// none.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static internal object GetManifestResourceNames (object assembly) {
      return ((Assembly)assembly).GetManifestResourceNames ();
    }

    /// <summary>
    /// ToUpper follows the current culture, so the result for letters such as "i" can differ
    /// between machines with different culture settings.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static internal object ToUpperText (object text) {
      return ((string)text).ToUpper ();
    }

    /// <summary>
    /// May read fewer bytes than count. The return value is the number actually read, and 0 means
    /// end of stream, so whole-buffer reads need a loop.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static internal int ReadStreamBlock (object stream, object buffer, int offset, int count) {
      return ((Stream)stream).Read ((byte[])buffer, offset, count);
    }

    /// <summary>
    /// Returns the number of items in the list, one past the highest index GetListItem accepts.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static internal int GetListCount (object list) {
      return ((ArrayList)list).Count;
    }

    /// <summary>
    /// Returns the directory the AppDomain probes first for assemblies.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static internal object GetAppBaseDirectory (object domain) {
      return ((AppDomain)domain).BaseDirectory;
    }

    /// <summary>
    /// Returns false rather than throwing for a null, empty or inaccessible path. That makes it a
    /// suitable guard before GetDirectoryFiles.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static internal bool DirectoryExists (object path) {
      return Directory.Exists ((string)path);
    }

    /// <summary>
    /// Returns -1 when the item is absent. Items are compared with Equals.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static internal int FindListIndex (object list, object item) {
      return ((ArrayList)list).IndexOf (item);
    }

    /// <summary>
    /// Its result is the setup object that GetPrivateBinPath expects.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static internal object GetDomainSetupInfo (object domain) {
      return ((AppDomain)domain).SetupInformation;
    }

    /// <summary>
    /// Returns null when no private bin path is set. Otherwise it holds semicolon-separated paths
    /// under the base directory.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static internal object GetPrivateBinPath (object setup) {
      return ((AppDomainSetup)setup).PrivateBinPath;
    }

    /// <summary>
    /// Returns null for a name that has no stored value.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static internal object GetDomainData (object domain, object name) {
      return ((AppDomain)domain).GetData ((string)name);
    }

    /// <summary>
    /// The pattern accepts * and ?. A missing directory throws DirectoryNotFoundException instead
    /// of returning an empty array.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static internal object GetDirectoryFiles (object path, object pattern) {
      return Directory.GetFiles ((string)path, (string)pattern);
    }

    /// <summary>
    /// Returns LicenseManager's active LicenseContext, which the context wrappers above operate on.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static internal object GetCurrentLicenseContext () {
      return LicenseManager.CurrentContext;
    }

    /// <summary>
    /// Equal to the UsageMode of GetCurrentLicenseContext, either Runtime or Designtime.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static internal LicenseUsageMode GetLicenseUsageMode () {
      return LicenseManager.UsageMode;
    }

    /// <summary>
    /// Forwards the byte array straight to the host registry and returns nothing.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static internal void SendBytesToHost (object data) {
      HostRegistry.HostEntryPoint.SetCurrentLicense ((byte[])data);
    }

    /// <summary>
    /// Returns the Process of the running application. GetProcessName and GetMainWindowHandle can
    /// both be applied to it.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static internal object GetCurrentManagedProcess () {
      return Process.GetCurrentProcess ();
    }

    /// <summary>
    /// Returns IntPtr.Zero when the process has no visible main window.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static internal IntPtr GetMainWindowHandle (object process) {
      return ((Process)process).MainWindowHandle;
    }

    /// <summary>
    /// Casts the text to string and passes it to ShowMessage.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static internal void ShowMessageText (object text) {
      ShowMessage ((string)text);
    }

    /// <summary>
    /// Returns local time with Kind set to Local. CompareDates and IsDateOnOrAfter ignore Kind, so
    /// mixing this value with UTC values shifts comparisons by the zone offset.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static internal DateTime GetCurrentDateTime () {
      return DateTime.Now;
    }

    /// <summary>
    /// This and ReadLicenseStatus read back the values that the ApplyLicense* wrappers set on the
    /// same host.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static internal LicenseLocation ReadLicenseLocation (object host) {
      return ((ILicenseHost)host).GetLicenseLocation ();
    }

    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static internal LicenseStatus ReadLicenseStatus (object host) {
      return ((ILicenseHost)host).GetLicenseStatus ();
    }

    /// <summary>
    /// This and every SetHostFlag*, SetHostCount*, SetHostNameA/B and SetHostExpiryDate wrapper
    /// below makes exactly one ILicenseHost setter call with the value unchanged.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static internal void SetHostFlagA (object host, bool value) {
      ((ILicenseHost)host).SetFlagA (value);
    }

    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static internal void SetHostFlagB (object host, bool value) {
      ((ILicenseHost)host).SetFlagB (value);
    }

    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static internal void SetHostCountA (object host, int value) {
      ((ILicenseHost)host).SetCountA (value);
    }

    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static internal void SetHostCountB (object host, int value) {
      ((ILicenseHost)host).SetCountB (value);
    }

    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static internal void SetHostFlagC (object host, bool value) {
      ((ILicenseHost)host).SetFlagC (value);
    }

    /// <summary>
    /// The DateTime is passed as is, including its Kind.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static internal void SetHostExpiryDate (object host, DateTime value) {
      ((ILicenseHost)host).SetExpiryDate (value);
    }

    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static internal void SetHostFlagD (object host, bool value) {
      ((ILicenseHost)host).SetFlagD (value);
    }

    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static internal void SetHostCountC (object host, int value) {
      ((ILicenseHost)host).SetCountC (value);
    }

    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static internal void SetHostCountD (object host, int value) {
      ((ILicenseHost)host).SetCountD (value);
    }

    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static internal void SetHostFlagE (object host, bool value) {
      ((ILicenseHost)host).SetFlagE (value);
    }

    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static internal void SetHostCountE (object host, int value) {
      ((ILicenseHost)host).SetCountE (value);
    }

    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static internal void SetHostCountF (object host, int value) {
      ((ILicenseHost)host).SetCountF (value);
    }

    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static internal void SetHostFlagF (object host, bool value) {
      ((ILicenseHost)host).SetFlagF (value);
    }

    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static internal void SetHostCountG (object host, int value) {
      ((ILicenseHost)host).SetCountG (value);
    }

    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static internal void SetHostFlagG (object host, bool value) {
      ((ILicenseHost)host).SetFlagG (value);
    }

    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static internal void SetHostCountH (object host, int value) {
      ((ILicenseHost)host).SetCountH (value);
    }

    /// <summary>
    /// Returns the host's custom settings object uncast, so callers must know its type.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static internal object GetHostData (object host) {
      return ((ILicenseHost)host).GetCustomSettings ();
    }

    /// <summary>
    /// Empties the list but keeps its capacity.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static internal void ClearSortedList (object list) {
      ((SortedList)list).Clear ();
    }

    /// <summary>
    /// Throws ArgumentException if the key is already present, unlike SetSortedListValue. Clearing
    /// first with ClearSortedList avoids that when rebuilding.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static internal void AddToSortedList (object list, object key, object value) {
      ((SortedList)list).Add (key, value);
    }

    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static internal void SetHostFlagH (object host, bool value) {
      ((ILicenseHost)host).SetFlagH (value);
    }

    /// <summary>
    /// The value is cast to string, so a non-string argument throws before the host is called.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static internal void SetHostNameA (object host, object value) {
      ((ILicenseHost)host).SetNameA ((string)value);
    }

    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static internal void SetHostNameB (object host, object value) {
      ((ILicenseHost)host).SetNameB ((string)value);
    }

    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static internal void SetHostFlagI (object host, bool value) {
      ((ILicenseHost)host).SetFlagI (value);
    }

    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static internal void SetHostFlagJ (object host, bool value) {
      ((ILicenseHost)host).SetFlagJ (value);
    }

    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static internal void SetHostFlagK (object host, bool value) {
      ((ILicenseHost)host).SetFlagK (value);
    }

    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static internal void SetHostFlagL (object host, bool value) {
      ((ILicenseHost)host).SetFlagL (value);
    }

    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static internal void SetHostFlagM (object host, bool value) {
      ((ILicenseHost)host).SetFlagM (value);
    }

    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static internal void SetHostFlagN (object host, bool value) {
      ((ILicenseHost)host).SetFlagN (value);
    }

    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static internal void SetHostFlagO (object host, bool value) {
      ((ILicenseHost)host).SetFlagO (value);
    }

    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static internal void SetHostCountI (object host, int value) {
      ((ILicenseHost)host).SetCountI (value);
    }

    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static internal void SetHostFlagP (object host, bool value) {
      ((ILicenseHost)host).SetFlagP (value);
    }

    /// <summary>
    /// Calls ReleaseInstance on an ExpirationHandler. RecheckHandler gets the same treatment in the
    /// next wrapper.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static internal void ReleaseExpirationHandler (object target) {
      ((KeyedLicenseProvider.ExpirationHandler)target).ReleaseInstance ();
    }

    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static internal void ReleaseRecheckHandler (object target) {
      ((KeyedLicenseProvider.RecheckHandler)target).ReleaseInstance ();
    }

    /// <summary>
    /// The name excludes the file extension, so it can be passed straight to FindProcessesByName.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static internal object GetProcessName (object process) {
      return ((Process)process).ProcessName;
    }

    /// <summary>
    /// Returns an empty array when nothing matches. The list includes the current process when its
    /// name matches.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static internal object FindProcessesByName (object name) {
      return Process.GetProcessesByName ((string)name);
    }

    /// <summary>
    /// Math.Abs(int.MinValue) throws OverflowException because +2147483648 does not fit in an int.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static internal int GetAbsoluteValue (int value) {
      return Math.Abs (value);
    }

    /// <summary>
    /// Returns a negative number, 0 or a positive number by tick count alone.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static internal int CompareDates (DateTime first, DateTime second) {
      return DateTime.Compare (first, second);
    }

    /// <summary>
    /// True when first has at least as many ticks as second. Equal dates return true.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static internal bool IsDateOnOrAfter (DateTime first, DateTime second) {
      return first >= second;
    }

    /// <summary>
    /// Has no NoInlining attribute, so the JIT may replace calls to it with the constant.
    /// </summary>
    static internal bool AlwaysTrue () {
      return true;
    }

    /// <summary>
    /// Like AlwaysTrue, this may be reduced to a constant by the JIT.
    /// </summary>
    static internal bool AlwaysFalse () {
      return false;
    }

    /// <summary>
    /// Transforms already created keep their old mode. Call this before CreateSymmetricEncryptor or
    /// CreateSymmetricDecryptor.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static internal void SetCipherMode (object algorithm, CipherMode mode) {
      ((SymmetricAlgorithm)algorithm).Mode = mode;
    }

    /// <summary>
    /// Like the decryptor wrapper, this captures the algorithm's mode at creation, and key and IV
    /// sizes must fit the algorithm.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static internal object CreateSymmetricEncryptor (object algorithm, object key, object iv) {
      return ((SymmetricAlgorithm)algorithm).CreateEncryptor ((byte[])key, (byte[])iv);
    }

    /// <summary>
    /// UTF-16 little-endian, so "AB" encodes to 41 00 42 00.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static internal object GetUnicodeEncoding () {
      return Encoding.Unicode;
    }

    /// <summary>
    /// Returns the bytes without a byte-order mark. Each UTF-16 character below U+10000 becomes two
    /// bytes.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static internal object EncodeStringToBytes (object encoding, object text) {
      return ((Encoding)encoding).GetBytes ((string)text);
    }

    /// <summary>
    /// Throws when offset + count exceeds the buffer length. Through a CryptoStream, a trailing
    /// partial block stays buffered until the final flush.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static internal void WriteStreamBlock (object stream, object buffer, int offset, int count) {
      ((Stream)stream).Write ((byte[])buffer, offset, count);
    }

    /// <summary>
    /// Does the same as FlushCryptoStream and has the same once-only limit on a given stream.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static internal void FlushCryptoStreamFinal (object stream) {
      ((CryptoStream)stream).FlushFinalBlock ();
    }

    /// <summary>
    /// Does the same as ReadMemoryStreamBytes.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static internal object ReadMemoryStreamData (object stream) {
      return ((MemoryStream)stream).ToArray ();
    }

    /// <summary>
    /// Closing a CryptoStream also closes the stream it wraps. A MemoryStream can still be read
    /// with ToArray after it is closed.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static internal void CloseStream (object stream) {
      ((Stream)stream).Close ();
    }

  }

}
