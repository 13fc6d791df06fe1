/*
 * Holds the process's license state in one static HostEntryPoint. That state is the status and
 * location the provider records through ILicenseHost, the license bytes, the path and resource
 * name GetLicense assigns, the custom settings, and a set of flags, counts and names. The two save
 * methods write bytes back to where the license was found, either as a plain file or as a library
 * assembly built with Reflection.Emit. LicensePath, and for an assembly also ResourceName, must be
 * set before either save is called. Nothing here locks; GetLicense takes its own lock before it
 * writes these fields.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;

namespace LicenseKeys
{
	internal static class HostRegistry
	{
		/// <summary>
		/// The one host of license state in the process: the status and location of the license,
		/// its bytes and where they came from, and its custom settings.
		/// </summary>
		internal class HostEntryPoint : ILicenseHost
		{
			/// <summary>
			/// This is created when the class is first used. GetInstance and SetCurrentLicense both
			/// go through it, so every caller shares one state.
			/// </summary>
			private static readonly HostEntryPoint instance = new HostEntryPoint();

			/// <summary>
			/// Until a check sets them, status and location read as NotLicensed and None, the first
			/// members of their enums.
			/// </summary>
			private LicenseStatus status;

			private LicenseLocation location;

			/// <summary>
			/// This is null until set. The array is stored and returned by reference, not copied.
			/// </summary>
			private byte[] currentLicense;

			/// <summary>
			/// The license file, or the assembly whose manifest resource ResourceName held the license.
			/// </summary>
			internal string LicensePath;

			/// <summary>
			/// GetLicense sets this to null when the license came from a file. SaveLicenseAssembly
			/// uses it as the name of the new resource.
			/// </summary>
			internal string ResourceName;

			/// <summary>
			/// GetCustomSettings returns this same list, so callers fill or clear it in place.
			/// GetLicense clears it and copies the license's settings in only when the status is
			/// Licensed.
			/// </summary>
			private readonly SortedList customSettings = new SortedList();

			private LicenseStatus statusB;

			private LicenseStatus statusC;

			private bool flagA;

			private bool flagB;

			private int countA;

			private int countB;

			private bool flagC;

			private DateTime expiryDate;

			private bool flagD;

			private int countC;

			private int countD;

			private bool flagE;

			private int countE;

			private int countF;

			private bool flagF;

			private int countG;

			private bool flagG;

			private int countH;

			private bool flagH;

			private string nameA;

			private string nameB;

			private bool flagI;

			private bool flagJ;

			private bool flagK;

			private bool flagL;

			private bool flagM;

			private bool flagN;

			private bool flagO;

			private int countI;

			private bool flagP;

			internal static HostEntryPoint GetInstance()
			{
				return instance;
			}

			/// <summary>
			/// Unlike the getter, this is static and writes to the shared instance.
			/// </summary>
			internal static void SetCurrentLicense(byte[] data)
			{
				instance.currentLicense = data;
			}

			internal byte[] GetCurrentLicense()
			{
				return currentLicense;
			}

			/// <summary>
			/// Writes the bytes to the license file they came from.
			/// </summary>
			internal void SaveLicenseFile(byte[] data)
			{
				// This overwrites the whole file; a null LicensePath makes File.WriteAllBytes
				// throw.
				File.WriteAllBytes(LicensePath, data);
			}

			/// <summary>
			/// Writes, at the path of the assembly the license came from, a library assembly whose
			/// one manifest resource holds the bytes under the name the license was found by.
			/// </summary>
			internal void SaveLicenseAssembly(byte[] data)
			{
				// For a path such as C:\app\Lic.dll, the file name is Lic.dll, the assembly name
				// Lic and the output directory C:\app.
				string fileName = Path.GetFileName(LicensePath);
				var assemblyName = new AssemblyName(Path.GetFileNameWithoutExtension(LicensePath));
				// Save access lets the builder be written to disk, into the directory given here.
				AssemblyBuilder assemblyBuilder = AppDomain.CurrentDomain.DefineDynamicAssembly(assemblyName, AssemblyBuilderAccess.Save, Path.GetDirectoryName(LicensePath));
				// The module's file name equals the assembly's file name, so the manifest and the
				// module end up in one file.
				ModuleBuilder moduleBuilder = assemblyBuilder.DefineDynamicModule(assemblyName.Name, fileName);
				// FindLicense picks this resource up later only if ResourceName ends in .license.
				moduleBuilder.DefineManifestResource(ResourceName, new MemoryStream(data), ResourceAttributes.Public);
				// Save takes a file name relative to the directory given to DefineDynamicAssembly.
				assemblyBuilder.Save(fileName);
			}

			public void SetLicenseLocation(LicenseLocation location)
			{
				this.location = location;
			}

			public void SetLicenseStatus(LicenseStatus status)
			{
				this.status = status;
			}

			public void SetLicenseStatusB(LicenseStatus value)
			{
				statusB = value;
			}

			public void SetLicenseStatusC(LicenseStatus value)
			{
				statusC = value;
			}

			public LicenseLocation GetLicenseLocation()
			{
				return location;
			}

			public LicenseStatus GetLicenseStatus()
			{
				return status;
			}

			public void SetFlagA(bool value)
			{
				flagA = value;
			}

			public void SetFlagB(bool value)
			{
				flagB = value;
			}

			public void SetCountA(int value)
			{
				countA = value;
			}

			public void SetCountB(int value)
			{
				countB = value;
			}

			public void SetFlagC(bool value)
			{
				flagC = value;
			}

			public void SetExpiryDate(DateTime value)
			{
				expiryDate = value;
			}

			public void SetFlagD(bool value)
			{
				flagD = value;
			}

			public void SetCountC(int value)
			{
				countC = value;
			}

			public void SetCountD(int value)
			{
				countD = value;
			}

			public void SetFlagE(bool value)
			{
				flagE = value;
			}

			public void SetCountE(int value)
			{
				countE = value;
			}

			public void SetCountF(int value)
			{
				countF = value;
			}

			public void SetFlagF(bool value)
			{
				flagF = value;
			}

			public void SetCountG(int value)
			{
				countG = value;
			}

			public void SetFlagG(bool value)
			{
				flagG = value;
			}

			public void SetCountH(int value)
			{
				countH = value;
			}

			public SortedList GetCustomSettings()
			{
				return customSettings;
			}

			public void SetFlagH(bool value)
			{
				flagH = value;
			}

			public void SetNameA(string value)
			{
				nameA = value;
			}

			public void SetNameB(string value)
			{
				nameB = value;
			}

			public void SetFlagI(bool value)
			{
				flagI = value;
			}

			public void SetFlagJ(bool value)
			{
				flagJ = value;
			}

			public void SetFlagK(bool value)
			{
				flagK = value;
			}

			public void SetFlagL(bool value)
			{
				flagL = value;
			}

			public void SetFlagM(bool value)
			{
				flagM = value;
			}

			public void SetFlagN(bool value)
			{
				flagN = value;
			}

			public void SetFlagO(bool value)
			{
				flagO = value;
			}

			public void SetCountI(int value)
			{
				countI = value;
			}

			public void SetFlagP(bool value)
			{
				flagP = value;
			}
		}
	}
}
