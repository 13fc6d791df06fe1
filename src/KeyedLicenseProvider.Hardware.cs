using System;
using System.ComponentModel;
using System.Management;
using System.Net.NetworkInformation;

namespace LicenseKeys
{
	internal partial class KeyedLicenseProvider : LicenseProvider
	{
		/// <summary>
		/// The hardware sources of ComputeFingerprint. Each gives "" when its source fails, as WMI
		/// does outside Windows, so a fingerprint is still made.
		/// </summary>
		internal static string GetBoardIdentity()
		{
			return ReadWmiProperty("Win32_BaseBoard", "SerialNumber");
		}

		internal static string ReadSerialFromWmi()
		{
			return ReadWmiProperty("Win32_BIOS", "SerialNumber");
		}

		internal static string GetProcessorIdentity()
		{
			return ReadWmiProperty("Win32_Processor", "ProcessorId");
		}

		internal static string GetPhysicalDiskSerial()
		{
			return ReadWmiProperty("Win32_PhysicalMedia", "SerialNumber");
		}

		internal static string GetSystemUuid()
		{
			return ReadWmiProperty("Win32_ComputerSystemProduct", "UUID");
		}

		/// <summary>
		/// The physical address of the first network interface that is up and not loopback.
		/// </summary>
		internal static string GetMacAddress()
		{
			try
			{
				foreach (NetworkInterface adapter in NetworkInterface.GetAllNetworkInterfaces())
				{
					if (adapter.OperationalStatus == OperationalStatus.Up && adapter.NetworkInterfaceType != NetworkInterfaceType.Loopback)
						return adapter.GetPhysicalAddress().ToString();
				}
			}
			catch (Exception)
			{
			}
			return "";
		}

		/// <summary>
		/// The property of the first instance of the WMI class that has it set.
		/// </summary>
		private static string ReadWmiProperty(string className, string propertyName)
		{
			try
			{
				using (var managementClass = new ManagementClass(className))
				{
					foreach (ManagementBaseObject instance in managementClass.GetInstances())
					{
						object value = instance[propertyName];
						if (value != null)
							return value.ToString().Trim();
					}
				}
			}
			catch (Exception)
			{
			}
			return "";
		}
	}
}
