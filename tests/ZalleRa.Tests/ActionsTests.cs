/*
 * Checks the terminal's one-shot actions: clearing the object store, resetting, shutting down,
 * restoring factory defaults and copying or restoring an upgrade file. Most actions are run twice,
 * once through a structure class or static Dsw function and once through the ZalleRas.ZalleRa
 * dispatcher, and the tests check their effect on state read back afterwards. Counters are read
 * before acting and compared after, so the expected values depend on no other test touching the
 * terminal at the same time.
 */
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
			Assert.Equal(ZalleRas.DS_EXECUTION_OK, new DsClearObjectStore().set());
			DsSystemInfo info = new DsSystemInfo();
			Assert.Equal(ZalleRas.DS_EXECUTION_OK, info.get());
			// Once the store is cleared, all of it is free, so the free size must equal the total
			// store size.
			Assert.Equal(info.dwStoreSize, info.dwFreeSize);
		}

		[Fact]
		public void ResetNow()
		{
			DsShutdown shutdown = new DsShutdown();
			Assert.Equal(ZalleRas.DS_EXECUTION_OK, shutdown.get());
			// The count is read before any reset, so the final check measures only the resets done
			// here.
			int count = shutdown.dwShutDownCount, data = 0;
			Assert.Equal(ZalleRas.DS_EXECUTION_OK, new DsResetNow().set());
			Assert.Equal(ZalleRas.DS_EXECUTION_OK, ZalleRas.DswResetNow(ref data));
			Assert.Equal(ZalleRas.DS_EXECUTION_OK, shutdown.get());
			// Two resets were made, one through DsResetNow and one through DswResetNow. Each adds
			// one to the counter and records a software reset as the last shutdown code.
			Assert.Equal((PelrinexLastShutdownCode.DS_SOFTWARE_RESET, count + 2), (shutdown.dwLastShutDown, shutdown.dwShutDownCount));
		}

		[Fact]
		public void ShutdownNow()
		{
			PelrinexLastShutdownCode last = 0;
			int count = 0, after = 0;
			Assert.Equal(ZalleRas.DS_EXECUTION_OK, ZalleRas.DswGetShutdownInfo(ref last, ref count));
			// Both shutdown paths count. The dispatcher call needs no structure, so the count
			// after both must be two higher.
			Assert.Equal(ZalleRas.DS_EXECUTION_OK, ZalleRas.DswShutdownNow());
			Assert.Equal(ZalleRas.DS_EXECUTION_OK, ZalleRas.ZalleRa(ZalleRasCode.DS_SHUTDOWN_NOW, null));
			Assert.Equal(ZalleRas.DS_EXECUTION_OK, ZalleRas.DswGetShutdownInfo(ref last, ref after));
			Assert.Equal(count + 2, after);
		}

		[Fact]
		public void FactoryDefaultsPutBackTheSettingsAlone()
		{
			int data = 0, count = 0;
			PelrinexLastShutdownCode last = 0;
			Assert.Equal(ZalleRas.DS_EXECUTION_OK, new DsLcd { Data = 1 }.set());
			Assert.Equal(ZalleRas.DS_EXECUTION_OK, ZalleRas.DswSetDeviceName("changed", "changed"));
			Assert.Equal(ZalleRas.DS_EXECUTION_OK, ZalleRas.DswShutdownNow());
			// The count is read after the shutdown, so the later check proves that restoring
			// defaults leaves the counter alone.
			Assert.Equal(ZalleRas.DS_EXECUTION_OK, ZalleRas.DswGetShutdownInfo(ref last, ref count));
			Assert.Equal(ZalleRas.DS_EXECUTION_OK, ZalleRas.DswSetDefaultValue(ref data));
			DsLcd lcd = new DsLcd();
			DsDeviceName name = new DsDeviceName();
			Assert.Equal(ZalleRas.DS_EXECUTION_OK, lcd.get());
			Assert.Equal(ZalleRas.DS_EXECUTION_OK, name.get());
			// The factory defaults bring back LCD value 5 and the stock device name and
			// description, whatever was set before.
			Assert.Equal((5, "PX-0012", "Stock terminal"), (lcd.Data, name.szName, name.szDesc));
			DsShutdown shutdown = new DsShutdown();
			Assert.Equal(ZalleRas.DS_EXECUTION_OK, shutdown.get());
			Assert.Equal(count, shutdown.dwShutDownCount);

			Assert.Equal(ZalleRas.DS_EXECUTION_OK, new DsLcd { Data = 1 }.set());
			// The dispatcher path with a null structure restores the same default LCD value.
			Assert.Equal(ZalleRas.DS_EXECUTION_OK, ZalleRas.ZalleRa(ZalleRasCode.DS_SET_DEFAULT_VALUE, null));
			Assert.Equal(ZalleRas.DS_EXECUTION_OK, lcd.get());
			Assert.Equal(5, lcd.Data);
		}

		[Fact]
		public void UpgradeFileCopyAndRestore()
		{
			// The test assembly's own path is used because the copy and restore services need a
			// file that exists.
			string path = typeof(ActionsTests).Assembly.Location;
			Assert.Equal(ZalleRas.DS_EXECUTION_OK, ZalleRas.ZalleRa(ZalleRasCode.DS_REG_COPY_FILE, new DsPath { szPath = path }));
			Assert.Equal(ZalleRas.DS_EXECUTION_OK, ZalleRas.ZalleRa(ZalleRasCode.DS_REG_RESTORE_FILE, new DsPath { szPath = path }));
			Assert.Equal(ZalleRas.DS_EXECUTION_OK, ZalleRas.DswRegCopyFile(path));
			Assert.Equal(ZalleRas.DS_EXECUTION_OK, ZalleRas.DswRegRestoreFile(path));
		}

		[Fact]
		public void UpgradeFileErrors()
		{
			Assert.Equal(ZalleRas.DS_INVALID_FILENAME, ZalleRas.ZalleRa(ZalleRasCode.DS_REG_COPY_FILE, new DsPath { szPath = "missing.bin" }));
			Assert.Equal(ZalleRas.DS_INVALID_FILENAME, ZalleRas.DswRegRestoreFile("missing.bin"));
			// DS_GET_CWD is refused when handed a DsPath, because the structure passed must belong
			// to that service.
			Assert.Equal(ZalleRas.DS_UNKNOW_SERVICE, ZalleRas.ZalleRa(ZalleRasCode.DS_GET_CWD, new DsPath { szPath = typeof(ActionsTests).Assembly.Location }));
		}

		[Fact]
		public void ServicesThatTakeNoStructure()
		{
			// These two services accept a null structure and still succeed.
			Assert.Equal(ZalleRas.DS_EXECUTION_OK, ZalleRas.ZalleRa(ZalleRasCode.DS_FLUSH_NAND_CACHE, null));
			Assert.Equal(ZalleRas.DS_EXECUTION_OK, ZalleRas.ZalleRa(ZalleRasCode.DS_SET_DEFAULT_REGISTRY, null));
		}
	}
}
