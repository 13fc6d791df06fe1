/*
 * Constructs a class marked with KeyedLicenseProvider, whose constructor asks LicenseManager to
 * validate it. It prints either success or the LicenseException message, then the status and
 * location the provider left on the host.
 */
using System;
using System.ComponentModel;
using LicenseKeys;

namespace LicenseKeys.Example
{
	/// <summary>
	/// A class that a program protects with the provider.
	/// </summary>
	[LicenseProvider(typeof(KeyedLicenseProvider))]
	internal class ProtectedComponent
	{
		public ProtectedComponent()
		{
			LicenseManager.Validate(typeof(ProtectedComponent), this);
		}
	}

	internal static class Program
	{
		private static void Main()
		{
			try
			{
				new ProtectedComponent();
				Console.WriteLine("Licensed.");
			}
			catch (LicenseException exception)
			{
				Console.WriteLine(exception.Message);
			}
			// This runs after the catch, so the status is printed whether validation passed or
			// threw.
			object host = KeyedLicenseProvider.GetHostInstance();
			Console.WriteLine("Status: " + KeyedLicenseProvider.ReadLicenseStatus(host));
			Console.WriteLine("Location: " + KeyedLicenseProvider.ReadLicenseLocation(host));
		}
	}
}
