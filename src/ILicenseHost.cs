using System;
using System.Collections;

namespace LicenseKeys
{
	/// <summary>
	/// The host of license state, as the helpers of KeyedLicenseProvider call it.
	/// </summary>
	internal interface ILicenseHost
	{
		void edNfR44qR(LicenseLocation value);
		void ekFFoA0jc(LicenseStatus value);
		void eEiv5eDDg(LicenseStatus value);
		void eYTwwruYi(LicenseStatus value);
		LicenseLocation etT4jeplR();
		LicenseStatus e0BRQm43V();
		void ehVRaUDgHB(bool value);
		void eDyiIhoVF(bool value);
		void eDoj0dc1U(int value);
		void eeJOGXovF(int value);
		void esC9NbXPA(bool value);
		void eNngOeKcO(DateTime value);
		void eEPyjn1SS(bool value);
		void eV6pX1QoB(int value);
		void eYjKUlyEw(int value);
		void eZnH1Aj7c(bool value);
		void eMGbxHEvx(int value);
		void eKkMqXuZK(int value);
		void eOrRUheVYj(bool value);
		void eJHB6JFl2(int value);
		void eBBXdO5IN(bool value);
		void erU2qGEAF(int value);
		SortedList e4aR1a0w41();
		void eVw12S83l(bool value);
		void e1JGiTQmB(string value);
		void epQRATekpL(string value);
		void exRRPuT0Db(bool value);
		void eGcRVVHi46(bool value);
		void eZsRW1wrxh(bool value);
		void eO8RS3a3Rt(bool value);
		void el9R5e8Z6g(bool value);
		void elkRI8XTtc(bool value);
		void eB5RNc6Gqf(bool value);
		void eWURYWvbNr(int value);
		void enIREfBgko(bool value);
	}
}
