/*
 * Builds a machine fingerprint string from up to six hardware identities, each switched on by a
 * flag. Each enabled identity is MD5-hashed from its UTF-16 text, and two bytes of that hash are
 * formatted into a segment. A disabled identity is replaced by two bytes of a hash of the
 * fingerprint built so far. Segments are joined with table strings, and the whole computation runs
 * under the shared CacheLock.
 */
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using System.Management;
using System.Security.Cryptography;
using System.IO.Compression;
using Microsoft.Win32;
using LicenseKeys;
namespace LicenseKeys
{
	internal partial class KeyedLicenseProvider : LicenseProvider
	{
		/// <summary>
		/// The segments always appear in this order, whatever flags are set: board, WMI serial,
		/// network adapter, processor, disk, system ID.
		/// </summary>
		internal static string ComputeFingerprint(bool useSerial, bool useNetwork, bool useProcessor, bool useDisk, bool useBoard, bool useSystemId)
		{
			// Held for the whole build, so concurrent calls wait for each other and for any other
			// code locking CacheLock.
			lock (KeyedLicenseProvider.CacheLock)
			{
				string fingerprint = "";
				// One hasher instance is reused for every segment. ComputeHash returns a new
				// 16-byte array each time, so indices 0 to 15 are valid.
				MD5CryptoServiceProvider mD5CryptoServiceProvider = new MD5CryptoServiceProvider();
				if (useBoard)
				{
					// Every enabled segment takes bytes 3 and 11 of its hash. The table string
					// appended after them separates this segment from the next.
					byte[] array = mD5CryptoServiceProvider.ComputeHash(Encoding.Unicode.GetBytes(KeyedLicenseProvider.GetBoardIdentity()));
					fingerprint = array[3].ToString(Resources.StringTable.Get(3624));
					fingerprint = fingerprint + array[11].ToString(Resources.StringTable.Get(3632)) + Resources.StringTable.Get(3640);
				}
				else
				{
					// With the board off, the first segment is a fixed table string rather than a hash, so
					// later fallback segments hash that string.
					fingerprint = Resources.StringTable.Get(3646);
				}
				if (useSerial)
				{
					byte[] array2 = mD5CryptoServiceProvider.ComputeHash(Encoding.Unicode.GetBytes(KeyedLicenseProvider.ReadSerialFromWmi()));
					fingerprint += array2[3].ToString(Resources.StringTable.Get(3660));
					fingerprint = fingerprint + array2[11].ToString(Resources.StringTable.Get(3668)) + Resources.StringTable.Get(3676);
				}
				else
				{
					// Hashes the accumulated fingerprint, so this filler segment depends on every
					// earlier segment, including the board choice. Each fallback picks a different
					// byte pair, here 6 and 7.
					byte[] array3 = mD5CryptoServiceProvider.ComputeHash(Encoding.Unicode.GetBytes(fingerprint));
					fingerprint += array3[6].ToString(Resources.StringTable.Get(3682));
					fingerprint = fingerprint + array3[7].ToString(Resources.StringTable.Get(3690)) + Resources.StringTable.Get(3698);
				}
				if (useNetwork)
				{
					byte[] array4 = mD5CryptoServiceProvider.ComputeHash(Encoding.Unicode.GetBytes(KeyedLicenseProvider.GetMacAddress()));
					fingerprint += array4[3].ToString(Resources.StringTable.Get(3704));
					fingerprint = fingerprint + array4[11].ToString(Resources.StringTable.Get(3712)) + Resources.StringTable.Get(3720);
				}
				else
				{
					// Uses the same chaining as the serial fallback, but with bytes 15 and 7.
					// Because the input is the fingerprint so far, switching the serial flag on or
					// off also changes this value.
					byte[] array5 = mD5CryptoServiceProvider.ComputeHash(Encoding.Unicode.GetBytes(fingerprint));
					fingerprint += array5[15].ToString(Resources.StringTable.Get(3726));
					fingerprint = fingerprint + array5[7].ToString(Resources.StringTable.Get(3734)) + Resources.StringTable.Get(3742);
				}
				if (useProcessor)
				{
					byte[] array6 = mD5CryptoServiceProvider.ComputeHash(Encoding.Unicode.GetBytes(KeyedLicenseProvider.GetProcessorIdentity()));
					fingerprint += array6[3].ToString(Resources.StringTable.Get(3748));
					fingerprint = fingerprint + array6[11].ToString(Resources.StringTable.Get(3756)) + Resources.StringTable.Get(3764);
				}
				else
				{
					// Fallback takes bytes 2 and 14 of the chained hash.
					byte[] array7 = mD5CryptoServiceProvider.ComputeHash(Encoding.Unicode.GetBytes(fingerprint));
					fingerprint += array7[2].ToString(Resources.StringTable.Get(3770));
					fingerprint = fingerprint + array7[14].ToString(Resources.StringTable.Get(3778)) + Resources.StringTable.Get(3786);
				}
				if (useDisk)
				{
					byte[] array8 = mD5CryptoServiceProvider.ComputeHash(Encoding.Unicode.GetBytes(KeyedLicenseProvider.GetPhysicalDiskSerial()));
					fingerprint += array8[3].ToString(Resources.StringTable.Get(3792));
					fingerprint = fingerprint + array8[11].ToString(Resources.StringTable.Get(3800)) + Resources.StringTable.Get(3808);
				}
				else
				{
					// Fallback takes bytes 1 and 9 of the chained hash.
					byte[] array9 = mD5CryptoServiceProvider.ComputeHash(Encoding.Unicode.GetBytes(fingerprint));
					fingerprint += array9[1].ToString(Resources.StringTable.Get(3814));
					fingerprint = fingerprint + array9[9].ToString(Resources.StringTable.Get(3822)) + Resources.StringTable.Get(3830);
				}
				// In either branch, the last segment adds no trailing separator string, so the
				// result ends with the formatted second byte.
				if (useSystemId)
				{
					byte[] array10 = mD5CryptoServiceProvider.ComputeHash(Encoding.Unicode.GetBytes(KeyedLicenseProvider.GetSystemUuid()));
					fingerprint += array10[3].ToString(Resources.StringTable.Get(3836));
					fingerprint += array10[11].ToString(Resources.StringTable.Get(3844));
				}
				else
				{
					byte[] array11 = mD5CryptoServiceProvider.ComputeHash(Encoding.Unicode.GetBytes(fingerprint));
					fingerprint += array11[6].ToString(Resources.StringTable.Get(3852));
					fingerprint += array11[8].ToString(Resources.StringTable.Get(3860));
				}
				return fingerprint;
			}
		}
	}
}
