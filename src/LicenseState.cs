namespace LicenseKeys
{
	/// <summary>
	/// What the last license check found. NotLicensed comes first, so a host that has checked
	/// nothing yet reports no license.
	/// </summary>
	internal enum LicenseStatus
	{
		NotLicensed,
		Licensed,
		Invalid,
		EvaluationExpired
	}

	/// <summary>
	/// Where the license was found: None when no license was found.
	/// </summary>
	internal enum LicenseLocation
	{
		None,
		HDD,
		ExternalAssembly
	}
}
