/*
 * Drives the provider through LicenseManager with a protected class and checks the status and
 * location it leaves on the shared host. It does this first with no license, then with an unsigned
 * license as a *.license file in the base directory, then with one inside an assembly written by
 * SaveLicenseAssembly and loaded. A second test calls ExpirationHandler.CheckExpiration directly.
 * It then checks that the host reports EvaluationExpired and that the license file holds the
 * current bytes. Parallel runs are disabled because the tests share the static host and the files.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Text;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LicenseKeys.Tests
{
	[LicenseProvider(typeof(KeyedLicenseProvider))]
	internal class ProtectedComponent
	{
		public ProtectedComponent()
		{
			LicenseManager.Validate(typeof(ProtectedComponent), this);
		}
	}

	public class ProviderTests
	{
		/// <summary>
		/// The layout LoadLicense reads: an int32 n, n signature bytes, then the license text.
		/// </summary>
		internal static byte[] Pack(string text)
		{
			var stream = new MemoryStream();
			var writer = new BinaryWriter(stream);
			// The layout is a prefix of 4, four dummy signature bytes, then the UTF-16 text, which
			// takes 2 bytes per character.
			writer.Write(4);
			writer.Write(new byte[] { 1, 2, 3, 4 });
			writer.Write(Encoding.Unicode.GetBytes(text));
			return stream.ToArray();
		}

		private static LicenseStatus Status()
		{
			return KeyedLicenseProvider.ReadLicenseStatus(KeyedLicenseProvider.GetHostInstance());
		}

		private static LicenseLocation Location()
		{
			return KeyedLicenseProvider.ReadLicenseLocation(KeyedLicenseProvider.GetHostInstance());
		}

		[Fact]
		public void ValidatingAProtectedClassRefusesEveryLicenseThatIsNotSigned()
		{
			var exception = Assert.Throws<LicenseException>(() => new ProtectedComponent());
			Assert.Contains("NotLicensed", exception.Message);
			Assert.Equal(LicenseStatus.NotLicensed, Status());
			Assert.Equal(LicenseLocation.None, Location());
			Assert.False(LicenseManager.IsValid(typeof(ProtectedComponent)));

			// Well-formed and marked valid, but its signature can't be verified.
			byte[] license = Pack("aw4cmc|true|fk2ji|" + Convert.ToBase64String(Encoding.Unicode.GetBytes("KEY")));
			// FindLicense finds this file only when no loaded assembly carries a resource ending
			// in .license.
			string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "test.license");
			File.WriteAllBytes(file, license);
			try
			{
				Assert.Throws<LicenseException>(() => new ProtectedComponent());
				Assert.Equal(LicenseStatus.Invalid, Status());
				Assert.Equal(LicenseLocation.HDD, Location());
				Assert.Equal(file, HostRegistry.HostEntryPoint.GetInstance().LicensePath);
			}
			finally
			{
				File.Delete(file);
			}

			// An assembly written by the host, holding the license as its manifest resource.
			var host = HostRegistry.HostEntryPoint.GetInstance();
			// A unique name keeps repeated runs from clashing with an assembly file that is
			// already loaded.
			string carrier = Path.Combine(Path.GetTempPath(), "LicenseCarrier" + Guid.NewGuid().ToString("N") + ".dll");
			host.LicensePath = carrier;
			host.ResourceName = "carrier.license";
			host.SaveLicenseAssembly(license);
			// Once loaded, this assembly stays in the process. FindLicense searches loaded
			// assemblies before files, so its resource is found first.
			Assembly.LoadFrom(carrier);
			Assert.Throws<LicenseException>(() => new ProtectedComponent());
			Assert.Equal(LicenseStatus.Invalid, Status());
			Assert.Equal(LicenseLocation.ExternalAssembly, Location());
			// The host received exactly the bytes read from the resource.
			Assert.Equal(license, host.GetCurrentLicense());
			Assert.Equal("carrier.license", host.ResourceName);
		}

		[Fact]
		public void ExpirationMarksTheLicenseExpiredAndWritesTheLicenseFileAgain()
		{
			var host = HostRegistry.HostEntryPoint.GetInstance();
			string file = Path.GetTempFileName();
			try
			{
				byte[] license = Pack("aw4cmc|true");
				host.LicensePath = file;
				HostRegistry.HostEntryPoint.SetCurrentLicense(license);
				// This puts the host in the Licensed, HDD state that GetLicense would leave, with
				// LicensePath pointing at a temporary file.
				KeyedLicenseProvider.ApplyLicenseLocation(host, LicenseLocation.HDD);
				KeyedLicenseProvider.ApplyLicenseStatus(host, LicenseStatus.Licensed);

				// This calls the expiry path directly instead of waiting for a timer.
				new KeyedLicenseProvider.ExpirationHandler(new KeyedLicenseProvider.LicenseData(), typeof(ProviderTests).Assembly).CheckExpiration(null);

				Assert.Equal(LicenseStatus.EvaluationExpired, Status());
				// The temporary file started empty, so holding the license bytes now shows they
				// were written back through LicensePath.
				Assert.Equal(license, File.ReadAllBytes(file));
			}
			finally
			{
				File.Delete(file);
			}
		}
	}
}
