/*
 * Exercises LicenseData.LoadLicense on pipe-separated texts wrapped by ProviderTests.Pack. It
 * covers each kind of field, flags that mark a license invalid, and malformed input. It also
 * checks that the machine fingerprint changes when any one of its six sources is turned off.
 */
using System;
using System.Text;
using Xunit;

namespace LicenseKeys.Tests
{
	public class LicenseDataTests
	{
		private static string Text(string value)
		{
			// Text fields are given as Base64 of UTF-16 bytes, the same encoding Pack uses for the
			// whole text.
			return Convert.ToBase64String(Encoding.Unicode.GetBytes(value));
		}

		[Fact]
		public void LoadLicenseReadsEachKindOfField()
		{
			var license = new KeyedLicenseProvider.LicenseData();
			// Adding a stale entry first shows that loading replaces the settings: the count
			// afterwards is 2, not 3.
			license.CustomSettings.Add("stale", "setting");
			// In settings, [PIPE_SYMBOL] stands for a literal pipe, so a[PIPE_SYMBOL]b becomes the
			// key a|b. The encoded product name " Product " comes back trimmed.
			Assert.True(license.LoadLicense(ProviderTests.Pack(
				"icwl|true|efwah|yes|efgpi6|42|eaoznidr|20270315|ack|" + Text(" Product ") + "|upho0||aw4cmc|true|hsuw3|"
				+ Text("a[PIPE_SYMBOL]b|c[PIPE_SYMBOL]d|e|f"))));

			Assert.True(license.IsEnabled);
			Assert.False(license.IsActivated);
			Assert.Equal(42, license.MaxUsers);
			Assert.Equal(new DateTime(2027, 3, 15), license.ExpiryDate);
			Assert.Equal("Product", license.ProductName);
			Assert.Equal("", license.ContactEmail);
			Assert.True(license.IsValid);
			Assert.Equal(2, license.CustomSettings.Count);
			Assert.Equal("c|d", license.CustomSettings["a|b"]);
			Assert.Equal("f", license.CustomSettings["e"]);
		}

		[Theory]
		[InlineData("edagi")]
		[InlineData("epolri")]
		[InlineData("omg5h2s")]
		[InlineData("ltei5d")]
		[InlineData("ejatea")]
		[InlineData("eaoznf")]
		public void ABadFlagMakesTheLicenseInvalid(string flag)
		{
			var license = new KeyedLicenseProvider.LicenseData();
			Assert.True(license.LoadLicense(ProviderTests.Pack("aw4cmc|true|" + flag + "|true")));
			Assert.False(license.IsValid);
		}

		[Fact]
		public void MalformedDataIsRefused()
		{
			var license = new KeyedLicenseProvider.LicenseData();
			// Two bytes are too short to hold the int32 length prefix.
			Assert.False(license.LoadLicense(new byte[] { 1, 0 }));
			// A number field holding x makes loading fail outright, where the same field with 42
			// gives MaxUsers 42.
			Assert.False(license.LoadLicense(ProviderTests.Pack("efgpi6|x")));
		}

		[Fact]
		public void TheFingerprintDependsOnEachSourceThatIsSwitchedOn()
		{
			// The result depends on the machine, so this only compares the two entry points with
			// every source on.
			string all = (string)KeyedLicenseProvider.GetMachineFingerprint(true, true, true, true, true, true);
			Assert.Equal(all, KeyedLicenseProvider.ComputeFingerprint(true, true, true, true, true, true));
			for (int i = 0; i < 6; i++)
			{
				var flags = new[] { true, true, true, true, true, true };
				flags[i] = false;
				Assert.NotEqual(all, KeyedLicenseProvider.ComputeFingerprint(flags[0], flags[1], flags[2], flags[3], flags[4], flags[5]));
			}
		}
	}
}
