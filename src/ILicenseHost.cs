/*
 * Lists what the provider's helpers may do to a license host: set and read the status and
 * location, set further statuses, flags, counts, names and an expiry date, and get the custom
 * settings list. HostEntryPoint implements it by storing each value in a field. Only the status,
 * location and settings can be read back.
 */
using System;
using System.Collections;

namespace LicenseKeys
{
	/// <summary>
	/// The host of license state, as the helpers of KeyedLicenseProvider call it.
	/// </summary>
	internal interface ILicenseHost
	{
		void SetLicenseLocation(LicenseLocation value);
		void SetLicenseStatus(LicenseStatus value);
		void SetLicenseStatusB(LicenseStatus value);
		void SetLicenseStatusC(LicenseStatus value);
		LicenseLocation GetLicenseLocation();
		LicenseStatus GetLicenseStatus();
		void SetFlagA(bool value);
		void SetFlagB(bool value);
		void SetCountA(int value);
		void SetCountB(int value);
		void SetFlagC(bool value);
		void SetExpiryDate(DateTime value);
		void SetFlagD(bool value);
		void SetCountC(int value);
		void SetCountD(int value);
		void SetFlagE(bool value);
		void SetCountE(int value);
		void SetCountF(int value);
		void SetFlagF(bool value);
		void SetCountG(int value);
		void SetFlagG(bool value);
		void SetCountH(int value);
		SortedList GetCustomSettings();
		void SetFlagH(bool value);
		void SetNameA(string value);
		void SetNameB(string value);
		void SetFlagI(bool value);
		void SetFlagJ(bool value);
		void SetFlagK(bool value);
		void SetFlagL(bool value);
		void SetFlagM(bool value);
		void SetFlagN(bool value);
		void SetFlagO(bool value);
		void SetCountI(int value);
		void SetFlagP(bool value);
	}
}
