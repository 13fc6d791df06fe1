using System;
using System.Collections;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace LicenseKeys
{
	internal partial class KeyedLicenseProvider : LicenseProvider
	{
		/// <summary>
		/// Finds the license, hands it to the host, and checks its signature, its fields and its
		/// expiry. Every status goes to the host; only a valid license gives a License.
		/// </summary>
		public override License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions)
		{
			lock (SyncRoot)
			{
				object host = GetHostInstance();
				LicenseLocation location;
				string path;
				string resourceName;
				byte[] data = FindLicense(out location, out path, out resourceName);
				SendBytesToHost(data);
				HostRegistry.HostEntryPoint.GetInstance().LicensePath = path;
				HostRegistry.HostEntryPoint.GetInstance().ResourceName = resourceName;
				ApplyLicenseLocation(host, location);

				var license = new LicenseData();
				LicenseStatus status;
				if (data == null)
					status = LicenseStatus.NotLicensed;
				else if (!VerifyLicenseSignature(license, data) || !LoadLicenseData(license, data) || !license.IsValid)
					status = LicenseStatus.Invalid;
				else if (license.ExpiryDate != default(DateTime) && !IsDateOnOrAfter(license.ExpiryDate, GetCurrentDateTime().Date))
					status = LicenseStatus.EvaluationExpired;
				else
					status = LicenseStatus.Licensed;

				if (status == LicenseStatus.Licensed)
				{
					StartExpirationHandler(license, type.Assembly);
					object settings = GetHostData(host);
					ClearSortedList(settings);
					object entries = GetHashtableEnumerator(license.CustomSettings);
					while (AdvanceEnumerator(entries))
						AddToSortedList(settings, GetEntryKey(entries), GetEntryValue(entries));
					SetHostExpiryDate(host, license.ExpiryDate);
				}
				ApplyLicenseStatus(host, status);
				if (status == LicenseStatus.Licensed)
					return new KeyedLicense(license.ProductKey);
				if (allowExceptions)
					throw new LicenseException(type, instance, "The license of " + type.FullName + " is " + status + ".");
				return null;
			}
		}

		/// <summary>
		/// The first manifest resource named *.license in the loaded assemblies, else the first
		/// *.license file in the base directory or its private bin path folders, else null.
		/// </summary>
		private static byte[] FindLicense(out LicenseLocation location, out string path, out string resourceName)
		{
			object domain = GetCurrentAppDomain();
			foreach (Assembly assembly in (Assembly[])GetLoadedAssemblies(domain))
			{
				string[] names;
				try
				{
					names = (string[])GetManifestResourceNames(assembly);
				}
				catch (NotSupportedException)
				{
					continue;
				}
				foreach (string name in names)
				{
					if (name.EndsWith(".license", StringComparison.Ordinal))
					{
						location = LicenseLocation.ExternalAssembly;
						path = assembly.Location;
						resourceName = name;
						return ReadAllBytes(assembly.GetManifestResourceStream(name));
					}
				}
			}

			resourceName = null;
			string baseDirectory = (string)GetAppBaseDirectory(domain);
			var directories = new ArrayList();
			AddToList(directories, baseDirectory);
			string privateBinPath = (string)GetPrivateBinPath(GetDomainSetupInfo(domain));
			if (privateBinPath != null)
			{
				foreach (string folder in privateBinPath.Split(';'))
					AddToList(directories, Path.Combine(baseDirectory, folder));
			}
			foreach (string directory in directories)
			{
				if (!DirectoryExists(directory))
					continue;
				string[] files = (string[])GetDirectoryFiles(directory, "*.license");
				if (files.Length > 0)
				{
					location = LicenseLocation.HDD;
					path = files[0];
					return ReadAllBytes(File.OpenRead(path));
				}
			}
			location = LicenseLocation.None;
			path = null;
			return null;
		}

		private static byte[] ReadAllBytes(Stream stream)
		{
			using (stream)
			{
				var memoryStream = new MemoryStream();
				stream.CopyTo(memoryStream);
				return (byte[])ReadMemoryStreamBytes(memoryStream);
			}
		}

		/// <summary>
		/// Replaces the running expiration handler with one whose timer is due when the license
		/// stops being valid, at the end of its expiry day. An expiry beyond the reach of a timer
		/// starts none: the next start checks the date again.
		/// </summary>
		private static void StartExpirationHandler(LicenseData license, Assembly assembly)
		{
			if (ExpirationHandler.currentInstance != null)
				ReleaseExpirationHandler(ExpirationHandler.currentInstance);
			if (license.ExpiryDate == default(DateTime))
				return;
			TimeSpan dueTime = license.ExpiryDate - GetCurrentDateTime() + TimeSpan.FromDays(1);
			if (dueTime.TotalMilliseconds > uint.MaxValue - 1)
				return;
			var handler = new ExpirationHandler(license, assembly);
			handler.expiryTimer = new System.Threading.Timer(handler.CheckExpiration, null, (long)dueTime.TotalMilliseconds, Timeout.Infinite);
			ExpirationHandler.currentInstance = handler;
		}

		internal static void ShowMessage(string text)
		{
			MessageBox.Show(text);
		}

		private class KeyedLicense : License
		{
			private readonly string key;

			public KeyedLicense(string key)
			{
				this.key = key;
			}

			public override string LicenseKey
			{
				get { return key; }
			}

			public override void Dispose()
			{
			}
		}
	}
}
