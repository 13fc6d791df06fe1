// Stand-in for the provider's hidden string table, which is not part of this source: every id
// gives the empty string, so the fingerprint's byte formats fall back to the default and its
// separators are empty.
namespace LicenseKeys.Resources
{
	internal static class StringTable
	{
		internal static string Get(int id)
		{
			return "";
		}
	}
}
