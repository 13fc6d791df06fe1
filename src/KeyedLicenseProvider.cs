/*
 * Declares the state and native Windows imports for a license provider that derives from
 * LicenseProvider and is hidden from the designer. It holds shared lookup tables, lock objects,
 * key and IV byte arrays, and parsed license strings, each paired with a validity flag. Each
 * instance also has its own five state words. The native imports cover ending the process,
 * enabling windows, raw file I/O, the module path and network adapter data.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Resources;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;

namespace LicenseKeys
{
	[DesignTimeVisible(false)]
	internal partial class KeyedLicenseProvider : LicenseProvider
	{
		/// <summary>
		/// Equals 2 to the power −31, so multiplying a non-negative 31-bit integer by it gives a
		/// double in [0, 1).
		/// </summary>
		private const double Reciprocal2To31 = 4.656612873077393E-10;

		/// <summary>
		/// Equals 2 to the power −32, so it scales any uint into [0, 1); for example, uint.MaxValue
		/// maps just below 1.
		/// </summary>
		private const double Reciprocal2To32 = 2.3283064365386963E-10;

		private const uint SeedMultiplierA = 842502087u;

		private const uint SeedMultiplierB = 3579807591u;

		private const uint SeedIncrement = 273326509u;

		/// <summary>
		/// Equals 2 to the power 30, so ANDing a value with it isolates bit 30.
		/// </summary>
		private const uint Bit30Mask = 1073741824u;

		private const uint Bit31Mask = 2147483648u;

		private const uint StateFlagOne = 1u;

		private const uint StateFlagTwo = 2u;

		private const uint ModeOne = 1u;

		private const uint ModeTwo = 2u;

		private const uint ModeThree = 3u;

		private const uint ModeFour = 4u;

		/// <summary>
		/// Both lock objects are static, so every provider instance shares them.
		/// </summary>
		internal static object SyncRoot = new object();

		internal static object CacheLock = new object();

		/// <summary>
		/// Non-generic SortedList keeps its entries ordered by key; keys and values are object and
		/// need casts. It stays null until assigned.
		/// </summary>
		private static SortedList LicenseKeys;

		private static SortedList LicenseValues;

		private static bool IsInitialized;

		private static bool IsValidated;

		internal static byte[] PublicKeyBlob;

		/// <summary>
		/// These are instance fields, so each provider has its own copy, starting at zero.
		/// </summary>
		private uint StateWordA;

		private uint StateWordB;

		private uint StateWordC;

		private uint StateWordD;

		private uint StateWordE;

		internal static byte[] KeyBytes;

		internal static byte[] IvBytes;

		internal static string LicenseKey;

		private static string LicenseName;

		internal static string LicenseOwner;

		internal static string LicenseEmail;

		private static string LicenseProduct;

		/// <summary>
		/// Every flag defaults to false until code sets it.
		/// </summary>
		private static bool IsProductValid;

		private static string LicenseVersion;

		private static bool IsVersionValid;

		private static string LicenseExpiry;

		private static bool IsExpiryValid;

		private static string LicenseMachine;

		private static bool IsMachineValid;

		private static string LicenseUser;

		private static bool IsUserValid;

		private static string LicenseSignature;

		private static bool IsSignatureValid;

		private static string LicenseChecksum;

		private static bool IsChecksumValid;

		[DllImport("user32.dll", EntryPoint = "EnableWindow")]
		internal static extern bool EnableWindow(IntPtr p0, bool p1);


		/// <summary>
		/// Passed the pseudo-handle from GetCurrentProcess, this ends the current process at once
		/// with exit code p1, without managed cleanup.
		/// </summary>
		[DllImport("kernel32.dll", EntryPoint = "TerminateProcess", CharSet = CharSet.Auto, SetLastError = true)]
		internal static extern bool TerminateProcess(IntPtr p0, int p1);

		[DllImport("kernel32.dll", EntryPoint = "GetCurrentProcess", CharSet = CharSet.Ansi, SetLastError = true)]
		internal static extern IntPtr GetCurrentProcess();

		/// <summary>
		/// p2 is the buffer capacity in characters, so the StringBuilder must hold at least that
		/// many.
		/// </summary>
		[DllImport("kernel32.dll", EntryPoint = "GetModuleFileName", SetLastError = true)]
		public static extern uint GetModuleFileName([In] IntPtr p0, [Out] StringBuilder p1, [In][MarshalAs(UnmanagedType.U4)] int p2);

		[DllImport("kernel32", EntryPoint = "GetFileSize", SetLastError = true)]
		private static extern uint GetFileSize(uint p0, IntPtr p1);

		[DllImport("kernel32", EntryPoint = "ReadFile", SetLastError = true)]
		private static extern uint ReadFile(uint p0, byte[] p1, uint p2, ref uint p3, IntPtr p4);

		[DllImport("kernel32", EntryPoint = "CreateFile", SetLastError = true)]
		private static extern uint CreateFile(string p0, uint p1, uint p2, IntPtr p3, uint p4, uint p5, IntPtr p6);

		/// <summary>
		/// This overload differs from the uint one only in its parameter and return types, so each
		/// call site's argument types choose between them.
		/// </summary>
		[DllImport("kernel32.dll", EntryPoint = "CreateFile")]
		private static extern IntPtr CreateFile(string p0, uint p1, int p2, IntPtr p3, int p4, int p5, IntPtr p6);

		[DllImport("kernel32.dll", EntryPoint = "WriteFile", SetLastError = true)]
		private static extern bool WriteFile(uint p0, byte[] p1, uint p2, ref uint p3, IntPtr p4);

		[DllImport("kernel32.dll", EntryPoint = "CloseHandle", SetLastError = true)]
		private static extern bool CloseHandle(uint p0);

		/// <summary>
		/// The size is passed by reference, so the function can write a size back to the caller.
		/// </summary>
		[DllImport("iphlpapi.dll", EntryPoint = "GetAdaptersInfo", CharSet = CharSet.Ansi)]
		internal static extern int GetAdaptersInfo(IntPtr p0, ref long p1);
	}
}
