using Xunit;

namespace ZalleRa.Tests
{
	/// <summary>
	/// What the terminal does when asked, and the services that take no structure.
	/// </summary>
	public class ActionsTests
	{
		[Fact]
		public void ClearObjectStore()
		{
			// Clearing the store frees all of it, so afterwards the free size equals the store
			// size.
			Assert.Equal(1000, new DsClearObjectStore().set());
			DsSystemInfo info = new DsSystemInfo();
			Assert.Equal(1000, info.get());
			Assert.Equal(info.dwStoreSize, info.dwFreeSize);
		}

		[Fact]
		public void ResetNow()
		{
			DsShutdown shutdown = new DsShutdown();
			Assert.Equal(1000, shutdown.get());
			// The class reset and the static reset each count as a shutdown. The count therefore
			// rises by two, and the last code reads as a software reset.
			int count = shutdown.dwShutDownCount, data = 0;
			Assert.Equal(1000, new DsResetNow().set());
			Assert.Equal(1000, ZalleRas.DswResetNow(ref data));
			Assert.Equal(1000, shutdown.get());
			Assert.Equal((PelrinexLastShutdownCode.DS_SOFTWARE_RESET, count + 2), (shutdown.dwLastShutDown, shutdown.dwShutDownCount));
		}

		[Fact]
		public void ShutdownNow()
		{
			PelrinexLastShutdownCode last = 0;
			int count = 0, after = 0;
			Assert.Equal(1000, ZalleRas.DswGetShutdownInfo(ref last, ref count));
			Assert.Equal(1000, ZalleRas.DswShutdownNow());
			Assert.Equal(1000, ZalleRas.ZalleRa(ZalleRasCode.DS_SHUTDOWN_NOW, null));
			Assert.Equal(1000, ZalleRas.DswGetShutdownInfo(ref last, ref after));
			// The static call and the generic call with no structure each add one shutdown.
			Assert.Equal(count + 2, after);
		}

		[Fact]
		public void FactoryDefaultsPutBackTheSettingsAlone()
		{
			int data = 0, count = 0;
			PelrinexLastShutdownCode last = 0;
			Assert.Equal(1000, new DsLcd { Data = 1 }.set());
			Assert.Equal(1000, ZalleRas.DswSetDeviceName("changed", "changed"));
			// The shutdown comes before the count is read, so the defaults that follow must leave
			// that count as it stands.
			Assert.Equal(1000, ZalleRas.DswShutdownNow());
			Assert.Equal(1000, ZalleRas.DswGetShutdownInfo(ref last, ref count));
			Assert.Equal(1000, ZalleRas.DswSetDefaultValue(ref data));
			DsLcd lcd = new DsLcd();
			DsDeviceName name = new DsDeviceName();
			Assert.Equal(1000, lcd.get());
			Assert.Equal(1000, name.get());
			// These are the values the defaults put back, whatever was set before.
			Assert.Equal((5, "PX-0012", "Stock terminal"), (lcd.Data, name.szName, name.szDesc));
			DsShutdown shutdown = new DsShutdown();
			Assert.Equal(1000, shutdown.get());
			Assert.Equal(count, shutdown.dwShutDownCount);

			Assert.Equal(1000, new DsLcd { Data = 1 }.set());
			// The generic call takes no structure for this code.
			Assert.Equal(1000, ZalleRas.ZalleRa(ZalleRasCode.DS_SET_DEFAULT_VALUE, null));
			Assert.Equal(1000, lcd.get());
			Assert.Equal(5, lcd.Data);
		}

		[Fact]
		public void UpgradeFileCopyAndRestore()
		{
			// The test assembly serves as a file that surely exists.
			string path = typeof(ActionsTests).Assembly.Location;
			Assert.Equal(1000, ZalleRas.ZalleRa(ZalleRasCode.DS_REG_COPY_FILE, new DsPath { szPath = path }));
			Assert.Equal(1000, ZalleRas.ZalleRa(ZalleRasCode.DS_REG_RESTORE_FILE, new DsPath { szPath = path }));
			Assert.Equal(1000, ZalleRas.DswRegCopyFile(path));
			Assert.Equal(1000, ZalleRas.DswRegRestoreFile(path));
		}

		[Fact]
		public void UpgradeFileErrors()
		{
			Assert.Equal(ZalleRas.DS_INVALID_FILENAME, ZalleRas.ZalleRa(ZalleRasCode.DS_REG_COPY_FILE, new DsPath { szPath = "missing.bin" }));
			Assert.Equal(ZalleRas.DS_INVALID_FILENAME, ZalleRas.DswRegRestoreFile("missing.bin"));
			// A DsPath given DS_GET_CWD is refused as an unknown service.
			Assert.Equal(ZalleRas.DS_UNKNOW_SERVICE, ZalleRas.ZalleRa(ZalleRasCode.DS_GET_CWD, new DsPath { szPath = typeof(ActionsTests).Assembly.Location }));
		}

		[Fact]
		public void ServicesThatTakeNoStructure()
		{
			// These codes accept null, whereas DS_GET_BACKLIGHT refuses null with
			// DS_INVALID_PARAMETER.
			Assert.Equal(1000, ZalleRas.ZalleRa(ZalleRasCode.DS_FLUSH_NAND_CACHE, null));
			Assert.Equal(1000, ZalleRas.ZalleRa(ZalleRasCode.DS_SET_DEFAULT_REGISTRY, null));
		}
	}
}
