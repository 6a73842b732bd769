/*
 * Checks what the terminal reports about itself: system info, serial number, hardware
 * configuration, charge, shutdown and power status, file versions, working directory, CPU clock,
 * peripheral ports and the password check. Most tests read a value through a structure class's
 * get(), then through the matching static Dsw function with ref parameters, and require both to
 * agree. A change to either read path therefore shows up as a mismatch. The last test covers the
 * refusals for unknown files and ports.
 */
using System.IO;
using System.Linq;
using System.Text;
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
			Assert.Equal(ZalleRas.DS_EXECUTION_OK, info.get());
			// Values are compared as boxed object arrays. A boxed value only equals another of the
			// same type, so each expected literal must have the same type as its field.
			Assert.Equal(new object[] { 3, 2, "105", "2130", 5, 0, 1400, 65536, 32768 }, new object[] { info.VerFPGA.dwMajor, info.VerFPGA.dwMinor, info.szPackBootLoader, info.szPackWinCE, info.VerKernelCE.dwMajor, info.VerKernelCE.dwMinor, info.dwBuildNumber, info.dwTotalPhys, info.dwStoreSize });
			Assert.Equal(@"PCMCIA\VEN_0277&DEV_0901", info.szExpansionSlot1);
			// An empty expansion slot reads back as an empty string, not null.
			Assert.Equal("", info.szExpansionSlot2);
			Assert.Equal(new byte[] { 1, 0, 4, 2 }, info.dwPackSPL);
			Assert.Equal(new byte[] { 2, 1, 3, 1 }, info.dwPackNKMaint);

			// Every output of DswGetSystemInfo comes back through a ref parameter. The four byte
			// arrays are preallocated with four elements each.
			int major = 0, minor = 0, kernelMajor = 0, kernelMinor = 0, build = 0, total = 0, available = 0, store = 0, free = 0;
			string boot = null, winCE = null, slot1 = null, slot2 = null;
			byte[] spl = new byte[4], ipl = new byte[4], user = new byte[4], maintenance = new byte[4];
			Assert.Equal(ZalleRas.DS_EXECUTION_OK, ZalleRas.DswGetSystemInfo(ref major, ref minor, ref boot, ref winCE, ref kernelMajor, ref kernelMinor, ref build, ref total, ref available, ref store, ref free, ref slot1, ref slot2, ref spl, ref ipl, ref user, ref maintenance));
			Assert.Equal(new object[] { info.dwAvailPhys, info.dwFreeSize, info.szExpansionSlot1, info.szExpansionSlot2, "105" }, new object[] { available, free, slot1, slot2, boot });
			// The IPL pack bytes are checked only through the static function; here they differ
			// from the SPL bytes in the last position (3 against 2).
			Assert.Equal(new byte[] { 1, 0, 4, 3 }, ipl);
		}

		[Fact]
		public void SerialNumber()
		{
			DsSerialNumber serial = new DsSerialNumber();
			Assert.Equal(ZalleRas.DS_EXECUTION_OK, serial.get());
			Assert.Equal("PX0423187650012", serial.szSerialNumber);
			string number = "";
			Assert.Equal(ZalleRas.DS_EXECUTION_OK, ZalleRas.DswGetSerialNumber(ref number));
			Assert.Equal(serial.szSerialNumber, number);
		}

		[Fact]
		public void HardwareConfiguration()
		{
			DsHardwareConfigEx config = new DsHardwareConfigEx();
			Assert.Equal(ZalleRas.DS_EXECUTION_OK, config.get());
			// The casts to short and byte are needed because boxed equality is type-sensitive:
			// (short)240 would not equal an int 240.
			Assert.Equal(new object[] { (short)240, (short)320, PelrinexCpuSpeed.DS_CPU_206, PelrinexFlashSize.DS_FLASH_8M, PelrinexProduct.DS_PRODUCT_ES, (byte)7 }, new object[] { config.ScreenX, config.ScreenY, config.CPUSpeed, config.FlashSize, config.Product, config.CompatibilityCode });

			short x = 0, y = 0;
			PelrinexCpuSpeed cpu = 0;
			PelrinexFlashSize flash = 0;
			// Each byte parameter of DswGetHardwareConfigEA fills the next slot of b in call
			// order. The class fields listed in the next assertion follow that same order, for
			// example b[0] is Touch, b[19] is Product and b[20] is CompatibilityCode.
			byte[] b = new byte[21];
			Assert.Equal(ZalleRas.DS_EXECUTION_OK, ZalleRas.DswGetHardwareConfigEA(ref x, ref y, ref b[0], ref cpu, ref b[1], ref b[2], ref b[3], ref flash, ref b[4], ref b[5], ref b[6], ref b[7], ref b[8], ref b[9], ref b[10], ref b[11], ref b[12], ref b[13], ref b[14], ref b[15], ref b[16], ref b[17], ref b[18], ref b[19], ref b[20]));
			Assert.Equal(new object[] { config.ScreenX, config.ScreenY, config.CPUSpeed, config.FlashSize }, new object[] { x, y, cpu, flash });
			// Product is an enum, so it is cast to byte to sit in the same array as the plain byte
			// fields.
			Assert.Equal(new byte[] { config.Touch, config.MemSize, config.NAND1Size, config.NAND2Size, config.KeyboardBacklight, config.Lemo1, config.Lemo2, config.IrDA1, config.IrDA2, config.AudioIn, config.PCMCIA1, config.PCMCIA2, config.Ethernet, config.Cradle1, config.Cradle2, config.ExpansionBay, config.Laser, config.KeyboardType, config.CPURev, (byte)config.Product, config.CompatibilityCode }, b);

			byte[] e = new byte[13];
			Assert.Equal(ZalleRas.DS_EXECUTION_OK, ZalleRas.DswGetHardwareConfigEx(ref x, ref y, ref e[0], ref cpu, ref e[1], ref e[2], ref e[3], ref flash, ref e[4], ref e[5], ref e[6], ref e[7], ref e[8], ref e[9], ref e[10], ref e[11], ref e[12]));
			// The Ex variant returns the first 13 of the same bytes in the same order, from Touch
			// through Ethernet.
			Assert.Equal(b.Take(13), e);
			byte[] c = new byte[12];
			Assert.Equal(ZalleRas.DS_EXECUTION_OK, ZalleRas.DswGetHardwareConfig(ref x, ref y, ref c[0], ref cpu, ref c[1], ref c[2], ref c[3], ref flash, ref c[4], ref c[5], ref c[6], ref c[7], ref c[8], ref c[9], ref c[10], ref c[11]));
			// The basic variant stops one earlier, at PCMCIA2, so its 12 bytes match the first 12
			// of the EA set.
			Assert.Equal(b.Take(12), c);
		}

		[Fact]
		public void ChargeStatus()
		{
			DsCharge charge = new DsCharge();
			Assert.Equal(ZalleRas.DS_EXECUTION_OK, charge.get());
			// The outputs are preset so that the later comparison fails if the call does not write
			// them.
			PelrinexOnlineByte charger = PelrinexOnlineByte.DS_ONLINE;
			PelrinexEnableByte enable = 0, disabled = PelrinexEnableByte.DS_ENABLE;
			Assert.Equal(ZalleRas.DS_EXECUTION_OK, ZalleRas.DswGetChargeStatus(ref charger, ref enable, ref disabled));
			// The class holds StatusChargeDisable as a charge-status enum, while the static
			// function returns it as PelrinexEnableByte. Both are cast to byte to be compared.
			Assert.Equal(new object[] { charge.Chargeur, charge.ChargeEnable, (byte)charge.StatusChargeDisable }, new object[] { charger, enable, (byte)disabled });

			charger = PelrinexOnlineByte.DS_ONLINE;
			enable = PelrinexEnableByte.DS_DISABLE;
			// A charge-status value is cast into the PelrinexEnableByte parameter type that
			// DswSetChargeStatus takes.
			disabled = (PelrinexEnableByte)PelrinexChargeStatus.DS_CHARGE_DISABLE_BY_USER;
			Assert.Equal(ZalleRas.DS_EXECUTION_OK, ZalleRas.DswSetChargeStatus(ref charger, ref enable, ref disabled));
			Assert.Equal(ZalleRas.DS_EXECUTION_OK, charge.get());
			// The values set through the static function come back unchanged through the class.
			Assert.Equal(new object[] { PelrinexOnlineByte.DS_ONLINE, PelrinexEnableByte.DS_DISABLE, PelrinexChargeStatus.DS_CHARGE_DISABLE_BY_USER }, new object[] { charge.Chargeur, charge.ChargeEnable, charge.StatusChargeDisable });
		}

		[Fact]
		public void ShutdownInformation()
		{
			DsShutdown shutdown = new DsShutdown();
			Assert.Equal(ZalleRas.DS_EXECUTION_OK, shutdown.get());
			// The three reboot counters come from the starting configuration and are not changed
			// by any action test.
			Assert.Equal(new[] { 0, 3, 1 }, new[] { shutdown.dwRebootWatchDog, shutdown.dwRebootHard, shutdown.dwRebootLowBat });
			PelrinexLastShutdownCode last = 0;
			int count = 0;
			Assert.Equal(ZalleRas.DS_EXECUTION_OK, ZalleRas.DswGetShutdownInfo(ref last, ref count));
			Assert.Equal(new object[] { shutdown.dwLastShutDown, shutdown.dwShutDownCount }, new object[] { last, count });
		}

		[Fact]
		public void PowerStatus()
		{
			DsPowerStatus power = new DsPowerStatus();
			Assert.Equal(ZalleRas.DS_EXECUTION_OK, power.get());
			Assert.Equal(new object[] { PelrinexOnlineByte.DS_OFFLINE, (byte)1, (byte)87, (byte)1, 25200, 28800 }, new object[] { power.bACLineStatus, power.bBatteryFlag, power.bBatteryLifePercent, power.bBackupBatteryFlag, power.dwBatteryLifeTime, power.dwBatteryFullLifeTime });
			PelrinexEnableByte line = PelrinexEnableByte.DS_ENABLE;
			byte flag = 0, percent = 0, backup = 0;
			int life = 0, full = 0;
			Assert.Equal(ZalleRas.DS_EXECUTION_OK, ZalleRas.DswGetPowerStatus(ref line, ref flag, ref percent, ref backup, ref life, ref full));
			// DswGetPowerStatus returns the AC line as PelrinexEnableByte, so it is compared as a
			// byte. The other five values must match the class read exactly.
			Assert.Equal(new object[] { (byte)0, (byte)1, (byte)87, (byte)1, 25200, 28800 }, new object[] { (byte)line, flag, percent, backup, life, full });
		}

		[Fact]
		public void FileVersion()
		{
			string path = typeof(IdentityTests).Assembly.Location;
			DsFileVersion version = new DsFileVersion { lpFileName = path };
			Assert.Equal(ZalleRas.DS_EXECUTION_OK, version.get());
			// The file version is read from the test assembly itself, which is expected to carry
			// version 1.2.3.4.
			Assert.Equal(new short[] { 1, 2, 3, 4 }, new[] { version.ver1, version.ver2, version.ver3, version.ver4 });
			_DsFileVersion raw = new _DsFileVersion();
			// _DsFileVersion takes the path as an argument to get() rather than as a field, and
			// yields the same four parts.
			Assert.Equal(ZalleRas.DS_EXECUTION_OK, raw.get(path));
			Assert.Equal(new short[] { 1, 2, 3, 4 }, new[] { raw.ver1, raw.ver2, raw.ver3, raw.ver4 });
		}

		[Fact]
		public void CurrentDirectory()
		{
			DsCwd cwd = new DsCwd();
			Assert.Equal(ZalleRas.DS_EXECUTION_OK, cwd.get());
			// The reported working directory is the test process's own current directory.
			Assert.Equal(Directory.GetCurrentDirectory(), cwd.szPath);
			string path = "";
			Assert.Equal(ZalleRas.DS_EXECUTION_OK, ZalleRas.DswGetCwd(ref path, 0));
			Assert.Equal(cwd.szPath, path);
		}

		[Fact]
		public void CpuClock()
		{
			DsCpuClock clock = new DsCpuClock();
			Assert.Equal(ZalleRas.DS_EXECUTION_OK, clock.get());
			Assert.Equal((int)PelrinexCpuSpeed.DS_CPU_206, clock.dwData);
			PelrinexCpuSpeed speed = 0;
			Assert.Equal(ZalleRas.DS_EXECUTION_OK, ZalleRas.DswGetCpuClock(ref speed));
			Assert.Equal(PelrinexCpuSpeed.DS_CPU_206, speed);
		}

		[Fact]
		public void PeripheralComPort()
		{
			// The same object is reused: changing dwPort and calling get() again refills
			// pszComPort for the new port.
			DsPeripheralCom laser = new DsPeripheralCom { dwPort = PelrinexPeripheralCom.DS_LASER };
			Assert.Equal(ZalleRas.DS_EXECUTION_OK, laser.get());
			Assert.Equal("COM5:", laser.pszComPort);
			laser.dwPort = PelrinexPeripheralCom.DS_IRDA;
			Assert.Equal(ZalleRas.DS_EXECUTION_OK, laser.get());
			Assert.Equal("COM7:", laser.pszComPort);
			// The StringBuilder is the buffer DswGetPeripheralCom fills. It is given room for 50
			// characters.
			StringBuilder name = new StringBuilder(50);
			Assert.Equal(ZalleRas.DS_EXECUTION_OK, ZalleRas.DswGetPeripheralCom((int)PelrinexPeripheralCom.DS_IMAGER, name));
			Assert.Equal("COM6:", name.ToString());
		}

		[Fact]
		public void PasswordCheck()
		{
			Assert.Equal(ZalleRas.DS_EXECUTION_OK, ZalleRas.DswChkPassword("1234"));
			// Any other password than the configured one gives DS_INVALID_PASSWORD, not a general
			// error.
			Assert.Equal(ZalleRas.DS_INVALID_PASSWORD, ZalleRas.DswChkPassword("4321"));
		}

		[Fact]
		public void UnknownFilesAndPortsAreRefused()
		{
			short a = 0, b = 0, c = 0, d = 0;
			// A file that does not exist gives DS_INVALID_FILENAME through both the static
			// function and the class.
			Assert.Equal(ZalleRas.DS_INVALID_FILENAME, ZalleRas.DswGetFileVersion("missing.dll", ref a, ref b, ref c, ref d));
			Assert.Equal(ZalleRas.DS_INVALID_FILENAME, new DsFileVersion { lpFileName = "missing.dll" }.get());
			// An existing file without version information gives DS_ERROR instead, so callers can
			// tell "no file" from "no version".
			Assert.Equal(ZalleRas.DS_ERROR, ZalleRas.DswGetFileVersion(Path.ChangeExtension(typeof(IdentityTests).Assembly.Location, ".deps.json"), ref a, ref b, ref c, ref d));
			DsPeripheralCom gps = new DsPeripheralCom { dwPort = PelrinexPeripheralCom.DS_GPS };
			// A port with no COM assignment is refused, and pszComPort is left as an empty string.
			Assert.Equal(ZalleRas.DS_INVALID_PARAMETER, gps.get());
			Assert.Equal("", gps.pszComPort);
			Assert.Equal(ZalleRas.DS_INVALID_PARAMETER, ZalleRas.DswGetPeripheralCom((int)PelrinexPeripheralCom.DS_GPS, new StringBuilder(50)));
		}
	}
}
