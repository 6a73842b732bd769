using Xunit;

namespace ZalleRa.Tests
{
	/// <summary>
	/// What the terminal reports of itself, as stubs/ZalleRa.ini starts it.
	/// </summary>
	public class IdentityTests
	{
		[Fact]
		public void SystemInformation()
		{
			DsSystemInfo info = new DsSystemInfo();
			Assert.Equal(1000, info.get());
			Assert.Equal(new object[] { 3, 2, "105", "2130", 5, 0, 1400, 65536, 32768 }, new object[] { info.VerFPGA.dwMajor, info.VerFPGA.dwMinor, info.szPackBootLoader, info.szPackWinCE, info.VerKernelCE.dwMajor, info.VerKernelCE.dwMinor, info.dwBuildNumber, info.dwTotalPhys, info.dwStoreSize });
			Assert.Equal(@"PCMCIA\VEN_0277&DEV_0901", info.szExpansionSlot1);
			Assert.Equal("", info.szExpansionSlot2);
			Assert.Equal(new byte[] { 1, 0, 4, 2 }, info.dwPackSPL);
			Assert.Equal(new byte[] { 2, 1, 3, 1 }, info.dwPackNKMaint);

			int major = 0, minor = 0, kernelMajor = 0, kernelMinor = 0, build = 0, total = 0, available = 0, store = 0, free = 0;
			string boot = null, winCE = null, slot1 = null, slot2 = null;
			byte[] spl = new byte[4], ipl = new byte[4], user = new byte[4], maintenance = new byte[4];
			Assert.Equal(1000, ZalleRas.DswGetSystemInfo(ref major, ref minor, ref boot, ref winCE, ref kernelMajor, ref kernelMinor, ref build, ref total, ref available, ref store, ref free, ref slot1, ref slot2, ref spl, ref ipl, ref user, ref maintenance));
			Assert.Equal(new object[] { info.dwAvailPhys, info.dwFreeSize, info.szExpansionSlot1, info.szExpansionSlot2, "105" }, new object[] { available, free, slot1, slot2, boot });
			Assert.Equal(new byte[] { 1, 0, 4, 3 }, ipl);
		}

		[Fact]
		public void SerialNumber()
		{
			DsSerialNumber serial = new DsSerialNumber();
			Assert.Equal(1000, serial.get());
			Assert.Equal("PX0423187650012", serial.szSerialNumber);
			string number = "";
			Assert.Equal(1000, ZalleRas.DswGetSerialNumber(ref number));
			Assert.Equal(serial.szSerialNumber, number);
		}
	}
}
