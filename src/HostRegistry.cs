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
			private static readonly HostEntryPoint instance = new HostEntryPoint();

			private LicenseStatus status;

			private LicenseLocation location;

			private byte[] currentLicense;

			/// <summary>
			/// The license file, or the assembly whose manifest resource ResourceName held the license.
			/// </summary>
			internal string LicensePath;

			internal string ResourceName;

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

			internal static void ekFFoA0jc(byte[] data)
			{
				instance.currentLicense = data;
			}

			internal byte[] GetCurrentLicense()
			{
				return currentLicense;
			}

			internal void SetLicenseStatus(LicenseStatus status)
			{
				this.status = status;
			}

			internal LicenseLocation GetLicenseLocation()
			{
				return location;
			}

			/// <summary>
			/// Writes the bytes to the license file they came from.
			/// </summary>
			internal void SaveLicenseFile(byte[] data)
			{
				File.WriteAllBytes(LicensePath, data);
			}

			/// <summary>
			/// Writes, at the path of the assembly the license came from, a library assembly whose
			/// one manifest resource holds the bytes under the name the license was found by.
			/// </summary>
			internal void SaveLicenseAssembly(byte[] data)
			{
				string fileName = Path.GetFileName(LicensePath);
				var assemblyName = new AssemblyName(Path.GetFileNameWithoutExtension(LicensePath));
				AssemblyBuilder assemblyBuilder = AppDomain.CurrentDomain.DefineDynamicAssembly(assemblyName, AssemblyBuilderAccess.Save, Path.GetDirectoryName(LicensePath));
				ModuleBuilder moduleBuilder = assemblyBuilder.DefineDynamicModule(assemblyName.Name, fileName);
				moduleBuilder.DefineManifestResource(ResourceName, new MemoryStream(data), ResourceAttributes.Public);
				assemblyBuilder.Save(fileName);
			}

			public void edNfR44qR(LicenseLocation location)
			{
				this.location = location;
			}

			public void ekFFoA0jc(LicenseStatus status)
			{
				SetLicenseStatus(status);
			}

			public void eEiv5eDDg(LicenseStatus value)
			{
				statusB = value;
			}

			public void eYTwwruYi(LicenseStatus value)
			{
				statusC = value;
			}

			public LicenseLocation etT4jeplR()
			{
				return GetLicenseLocation();
			}

			public LicenseStatus e0BRQm43V()
			{
				return status;
			}

			public void ehVRaUDgHB(bool value)
			{
				flagA = value;
			}

			public void eDyiIhoVF(bool value)
			{
				flagB = value;
			}

			public void eDoj0dc1U(int value)
			{
				countA = value;
			}

			public void eeJOGXovF(int value)
			{
				countB = value;
			}

			public void esC9NbXPA(bool value)
			{
				flagC = value;
			}

			public void eNngOeKcO(DateTime value)
			{
				expiryDate = value;
			}

			public void eEPyjn1SS(bool value)
			{
				flagD = value;
			}

			public void eV6pX1QoB(int value)
			{
				countC = value;
			}

			public void eYjKUlyEw(int value)
			{
				countD = value;
			}

			public void eZnH1Aj7c(bool value)
			{
				flagE = value;
			}

			public void eMGbxHEvx(int value)
			{
				countE = value;
			}

			public void eKkMqXuZK(int value)
			{
				countF = value;
			}

			public void eOrRUheVYj(bool value)
			{
				flagF = value;
			}

			public void eJHB6JFl2(int value)
			{
				countG = value;
			}

			public void eBBXdO5IN(bool value)
			{
				flagG = value;
			}

			public void erU2qGEAF(int value)
			{
				countH = value;
			}

			public SortedList e4aR1a0w41()
			{
				return customSettings;
			}

			public void eVw12S83l(bool value)
			{
				flagH = value;
			}

			public void e1JGiTQmB(string value)
			{
				nameA = value;
			}

			public void epQRATekpL(string value)
			{
				nameB = value;
			}

			public void exRRPuT0Db(bool value)
			{
				flagI = value;
			}

			public void eGcRVVHi46(bool value)
			{
				flagJ = value;
			}

			public void eZsRW1wrxh(bool value)
			{
				flagK = value;
			}

			public void eO8RS3a3Rt(bool value)
			{
				flagL = value;
			}

			public void el9R5e8Z6g(bool value)
			{
				flagM = value;
			}

			public void elkRI8XTtc(bool value)
			{
				flagN = value;
			}

			public void eB5RNc6Gqf(bool value)
			{
				flagO = value;
			}

			public void eWURYWvbNr(int value)
			{
				countI = value;
			}

			public void enIREfBgko(bool value)
			{
				flagP = value;
			}
		}
	}
}
