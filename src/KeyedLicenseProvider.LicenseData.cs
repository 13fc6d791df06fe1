/*
 * Holds what a license says, as the provider's LoadLicense fills it, and checks that the license
 * bytes are signed. GetLicense checks the signature before it loads the fields. It accepts the
 * license only if both steps succeed and IsValid is then true. CustomSettings starts as an empty
 * Hashtable.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.IO;
using System.Security.Cryptography;

namespace LicenseKeys
{
	internal partial class KeyedLicenseProvider : LicenseProvider
	{
		internal partial class LicenseData
		{
			/// <summary>
			/// The license's custom settings, as LoadLicense reads them.
			/// </summary>
			internal Hashtable CustomSettings = new Hashtable();

			internal ArrayList e4usRtl3U = new ArrayList();

			internal bool IsEnabled;

			internal bool IsActivated;

			internal string ProductName;

			internal bool AllowOffline;

			internal bool ShowReminder;

			internal bool IsTrial;

			internal bool ShowNag;

			internal bool AllowNetwork;

			internal bool RequireRegistration;

			internal bool AllowCopy;

			internal bool BringToFront;

			internal bool ShowSplash;

			internal string LicenseeName;

			internal bool CheckHardware;

			internal bool LogUsage;

			internal bool IsDebugMode;

			internal bool AllowExport;

			internal string ProductKey;

			internal string ContactEmail;

			internal int MaxUsers;

			internal int MaxDays;

			internal bool IsLocked;

			internal bool IsInvalid;

			internal int GraceDays;

			internal bool IsCorrupt;

			/// <summary>
			/// default(DateTime) means no expiry. GetLicense then skips the date check, and
			/// StartExpirationHandler starts no timer.
			/// </summary>
			internal DateTime ExpiryDate;

			internal bool IsTampered;

			internal int MaxRuns;

			internal bool IsExpired;

			internal int RunCount;

			internal bool IsBlocked;

			internal int MaxInstances;

			internal bool IsRevoked;

			internal int ReminderInterval;

			/// <summary>
			/// GetLicense reports Invalid unless this is true after loading.
			/// </summary>
			internal bool IsValid;

			internal bool esobUGJFG;

			internal bool AllowVirtualMachine;

			internal bool AllowRemote;

			internal bool ShowMessageBox;

			internal bool NotifyUser;

			internal bool AllowTrial;

			internal bool AllowExtensions;

			internal bool LogToFile;

			internal bool AllowReport;

			internal bool efev1GyGA;

			internal bool AllowBackup;

			internal bool AllowRestore;

			internal bool UseTimer;

			internal string SupportUrl;

			internal string CompanyName;

			internal string PurchaseUrl;

			internal string ActivationKey;

			internal string ProductVersion;

			internal string ProductEdition;

			internal string Signature;

			internal string ExpiredMessage;

			internal string ActivationUrl;

			internal string Comment;

			/// <summary>
			/// Checks the RSA (SHA1) signature of the bytes that LoadLicense reads: an int32 n, the n
			/// bytes of the signature, then the license text it signs. The key is PublicKeyBlob, a CSP
			/// key blob. Any failure, a missing key among them, returns false.
			/// </summary>
			internal bool VerifySignature(byte[] data)
			{
				// Data under 4 bytes, or a negative length prefix, throws on reading and lands in
				// the catch, which returns false.
				try
				{
					var binaryReader = new BinaryReader(new MemoryStream(data));
					// The length prefix is read as a little-endian int32. For n = 4 in a 20-byte
					// array, the signature is bytes 4 to 7.
					var signature = binaryReader.ReadBytes(binaryReader.ReadInt32());
					// The text length comes from the total: 20 - 4 - 4 = 12 bytes. If n exceeds
					// what is left, ReadBytes returns only what remains and the text is empty.
					var licenseText = binaryReader.ReadBytes(data.Length - 4 - signature.Length);
					binaryReader.Close();
					using (var rsa = new RSACryptoServiceProvider())
					{
						rsa.ImportCspBlob(PublicKeyBlob);
						// The signature must cover the text bytes exactly as stored, hashed with
						// SHA1.
						return rsa.VerifyData(licenseText, new SHA1CryptoServiceProvider(), signature);
					}
				}
				catch (Exception)
				{
					return false;
				}
			}
		}
	}
}
