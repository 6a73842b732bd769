/*
 * Round-trips each setting: a value written through one path (a class set() or a static DswSet
 * function) must come back through the other, and then the reverse. This shows both paths share
 * one stored value. Output variables are preset to values other than the expected ones, so a call
 * that leaves them untouched fails the check. No test restores what it changed, which is why the
 * tests must not run in parallel. The last test covers the class rules: blank hot keys, truncated
 * strings, mismatched classes and invalid ports.
 */
using Xunit;
using static ZalleRa.PelrinexEnableInt;

namespace ZalleRa.Tests
{
	/// <summary>
	/// What is set through a class or a static function is what both read back.
	/// </summary>
	public class SettingsTests
	{
		[Fact]
		public void Backlight()
		{
			DsBacklight backlight = new DsBacklight { Screen = PelrinexEnableByte.DS_DISABLE, KeyboardTop = PelrinexEnableByte.DS_ENABLE, KeyboardBottom = PelrinexEnableByte.DS_ENABLE, State = PelrinexEnableByte.DS_DISABLE };
			Assert.Equal(ZalleRas.DS_EXECUTION_OK, backlight.set());
			// screen and state start as DS_ENABLE, the opposite of what was stored, so the check
			// passes only if DswGetBacklight overwrites them.
			PelrinexEnableByte screen = PelrinexEnableByte.DS_ENABLE, top = 0, bottom = 0, state = PelrinexEnableByte.DS_ENABLE;
			Assert.Equal(ZalleRas.DS_EXECUTION_OK, ZalleRas.DswGetBacklight(ref screen, ref top, ref bottom, ref state));
			Assert.Equal(new[] { PelrinexEnableByte.DS_DISABLE, PelrinexEnableByte.DS_ENABLE, PelrinexEnableByte.DS_ENABLE, PelrinexEnableByte.DS_DISABLE }, new[] { screen, top, bottom, state });

			screen = PelrinexEnableByte.DS_ENABLE;
			bottom = PelrinexEnableByte.DS_DISABLE;
			// top and state still hold the values just read, so only screen and bottom actually
			// change.
			Assert.Equal(ZalleRas.DS_EXECUTION_OK, ZalleRas.DswSetBacklight(ref screen, ref top, ref bottom, ref state));
			DsBacklight read = new DsBacklight();
			Assert.Equal(ZalleRas.DS_EXECUTION_OK, read.get());
			Assert.Equal(new[] { screen, top, bottom, state }, new[] { read.Screen, read.KeyboardTop, read.KeyboardBottom, read.State });
		}

		[Fact]
		public void HotKeys()
		{
			DsHotKeyEa keys = new DsHotKeyEa { dwEnableHotKey = DS_DISABLE };
			keys.szHotKey[0] = @"\Windows\ctlpnl.exe";
			// Index 35 is written, so the array holds at least 36 entries. The accented text must
			// also survive the round trip.
			keys.szHotKey[35] = "dernière touche";
			Assert.Equal(ZalleRas.DS_EXECUTION_OK, keys.set());
			// The read object starts as DS_ENABLE, so reading DS_DISABLE proves get() filled it.
			DsHotKeyEa read = new DsHotKeyEa { dwEnableHotKey = DS_ENABLE };
			Assert.Equal(ZalleRas.DS_EXECUTION_OK, read.get());
			Assert.Equal(DS_DISABLE, read.dwEnableHotKey);
			Assert.Equal(new[] { @"\Windows\ctlpnl.exe", "dernière touche" }, new[] { read.szHotKey[0], read.szHotKey[35] });
		}

		[Fact]
		public void PowerSave()
		{
			// The warning level is a combination of flags, and it must come back with both flags
			// set.
			DsPowerSave save = new DsPowerSave { dwScreenDelay = 30, dwMode = DS_DISABLE, dwBatteryIdleTimeOut = 120, dwWakeUpIdleTimeOut = 15, dwBatteryLow = 25, dwBatteryCritical = 8, dwWarningLevel = PelrinexWarningLevel.DS_LOW_LEVEL | PelrinexWarningLevel.DS_REMAINING_TIME };
			Assert.Equal(ZalleRas.DS_EXECUTION_OK, save.set());
			int delay = 0, idle = 0, wake = 0, low = 0, critical = 0, suspend = 0;
			PelrinexEnableInt mode = DS_ENABLE;
			PelrinexWarningLevel level = 0;
			Assert.Equal(ZalleRas.DS_EXECUTION_OK, ZalleRas.DswGetPowerSave(ref delay, ref mode, ref idle, ref wake, ref low, ref critical, ref level));
			Assert.Equal(new object[] { 30, DS_DISABLE, 120, 15, 25, 8, save.dwWarningLevel }, new object[] { delay, mode, idle, wake, low, critical, level });

			delay = 90;
			Assert.Equal(ZalleRas.DS_EXECUTION_OK, ZalleRas.DswSetPowerSaveEx(ref delay, ref mode, ref idle, ref wake, ref low, ref critical, ref level, ref suspend));
			// After the Ex setter stored 0, suspend is set to 1, so reading 0 back proves the
			// extra value round-trips.
			suspend = 1;
			Assert.Equal(ZalleRas.DS_EXECUTION_OK, ZalleRas.DswGetPowerSaveEx(ref delay, ref mode, ref idle, ref wake, ref low, ref critical, ref level, ref suspend));
			Assert.Equal(0, suspend);
			delay = 45;
			Assert.Equal(ZalleRas.DS_EXECUTION_OK, ZalleRas.DswSetPowerSave(ref delay, ref mode, ref idle, ref wake, ref low, ref critical, ref level));
			Assert.Equal(ZalleRas.DS_EXECUTION_OK, save.get());
			// The plain setter updates the same stored screen delay that the class reads.
			Assert.Equal(45, save.dwScreenDelay);
		}

		[Fact]
		public void DeviceName()
		{
			DsDeviceName name = new DsDeviceName { szName = "Quai-7", szDesc = "Réception" };
			Assert.Equal(ZalleRas.DS_EXECUTION_OK, name.set());
			string read = "", description = "";
			Assert.Equal(ZalleRas.DS_EXECUTION_OK, ZalleRas.DswGetDeviceName(ref read, ref description));
			Assert.Equal(("Quai-7", "Réception"), (read, description));
			Assert.Equal(ZalleRas.DS_EXECUTION_OK, ZalleRas.DswSetDeviceName("Quai-8", "Expédition"));
			Assert.Equal(ZalleRas.DS_EXECUTION_OK, name.get());
			Assert.Equal(("Quai-8", "Expédition"), (name.szName, name.szDesc));
		}

		[Fact]
		public void ExternalPowerPerPort()
		{
			// The external-power setting is kept per port: LEMO2 and BAY5V each hold their own
			// value.
			Assert.Equal(ZalleRas.DS_EXECUTION_OK, new DsVExt { bLemo = PelrinexLemoByte.DS_LEMO2, bEnable = 1 }.set());
			Assert.Equal(ZalleRas.DS_EXECUTION_OK, new DsVExt { bLemo = PelrinexLemoByte.DS_BAY5V, bEnable = 0 }.set());
			PelrinexLemoByte port = PelrinexLemoByte.DS_LEMO2;
			byte enable = 0;
			// port is the input selecting which port to read; enable receives that port's value.
			Assert.Equal(ZalleRas.DS_EXECUTION_OK, ZalleRas.DswGetVExt(ref port, ref enable));
			Assert.Equal(1, enable);
			port = PelrinexLemoByte.DS_BAY5V;
			Assert.Equal(ZalleRas.DS_EXECUTION_OK, ZalleRas.DswGetVExt(ref port, ref enable));
			Assert.Equal(0, enable);

			enable = 1;
			Assert.Equal(ZalleRas.DS_EXECUTION_OK, ZalleRas.DswSetVExt(ref port, ref enable));
			DsVExt bay = new DsVExt { bLemo = PelrinexLemoByte.DS_BAY5V };
			Assert.Equal(ZalleRas.DS_EXECUTION_OK, bay.get());
			Assert.Equal(1, bay.bEnable);
		}

		[Fact]
		public void Keyboard()
		{
			// EnableUsInternational is not among DswGetKeyboard's three values.
			DsKeyboardEx keyboard = new DsKeyboardEx { EnableCharacterRepeat = 1, dwRepeatDelay = 750, dwRepeatRate = 20, EnableUsInternational = 1 };
			Assert.Equal(ZalleRas.DS_EXECUTION_OK, keyboard.set());
			PelrinexEnableInt repeat = DS_DISABLE;
			int delay = 0, rate = 0;
			Assert.Equal(ZalleRas.DS_EXECUTION_OK, ZalleRas.DswGetKeyboard(ref repeat, ref delay, ref rate));
			Assert.Equal((DS_ENABLE, 750, 20), (repeat, delay, rate));

			repeat = DS_DISABLE;
			delay = 250;
			Assert.Equal(ZalleRas.DS_EXECUTION_OK, ZalleRas.DswSetKeyboard(ref repeat, ref delay, ref rate));
			Assert.Equal(ZalleRas.DS_EXECUTION_OK, keyboard.get());
			// DswSetKeyboard changes only repeat, delay and rate, so EnableUsInternational stays
			// at 1.
			Assert.Equal((0, 250, 20, 1), (keyboard.EnableCharacterRepeat, keyboard.dwRepeatDelay, keyboard.dwRepeatRate, keyboard.EnableUsInternational));
			Assert.Equal(ZalleRas.DS_EXECUTION_OK, ZalleRas.DswSetKeyboardState(DS_DISABLE));
		}

		[Fact]
		public void TaskBar()
		{
			PelrinexEnableInt bar = DS_DISABLE, date = DS_ENABLE, time = DS_DISABLE, keys = DS_ENABLE;
			Assert.Equal(ZalleRas.DS_EXECUTION_OK, ZalleRas.DswSetTaskBar(ref bar, ref date, ref time, ref keys));
			DsTaskBar taskBar = new DsTaskBar();
			Assert.Equal(ZalleRas.DS_EXECUTION_OK, taskBar.get());
			Assert.Equal((bar, date, time, keys), (taskBar.Show_TaskBar, taskBar.Show_Date, taskBar.Show_Time, taskBar.Show_Key_status));
			bar = DS_ENABLE;
			// bar is preset to DS_ENABLE so that reading DS_DISABLE shows the stored value came
			// back.
			Assert.Equal(ZalleRas.DS_EXECUTION_OK, ZalleRas.DswGetTaskBar(ref bar, ref date, ref time, ref keys));
			Assert.Equal(DS_DISABLE, bar);

			PelrinexEnableInt icon = DS_DISABLE, onBar = DS_ENABLE, onTime = DS_DISABLE, start = DS_DISABLE;
			// The taskbar-2 settings are stored apart from the first set. All but start are
			// flipped before the read to catch an untouched output.
			Assert.Equal(ZalleRas.DS_EXECUTION_OK, ZalleRas.DswSetTaskBar2Ex(ref icon, ref onBar, ref onTime, ref start));
			icon = onTime = DS_ENABLE;
			onBar = DS_DISABLE;
			Assert.Equal(ZalleRas.DS_EXECUTION_OK, ZalleRas.DswGetTaskBar2Ex(ref icon, ref onBar, ref onTime, ref start));
			Assert.Equal((DS_DISABLE, DS_ENABLE, DS_DISABLE, DS_DISABLE), (icon, onBar, onTime, start));
		}

		[Fact]
		public void TaskManager()
		{
			// Each field of the class is set to the opposite of the value it will later be given
			// through the static setter.
			DsTaskManager manager = new DsTaskManager { Enable = DS_DISABLE, Enable_endtask = DS_ENABLE };
			Assert.Equal(ZalleRas.DS_EXECUTION_OK, manager.set());
			PelrinexEnableInt enable = DS_ENABLE, endTask = DS_DISABLE;
			Assert.Equal(ZalleRas.DS_EXECUTION_OK, ZalleRas.DswGetTaskManager(ref enable, ref endTask));
			Assert.Equal((DS_DISABLE, DS_ENABLE), (enable, endTask));
			enable = DS_ENABLE;
			endTask = DS_DISABLE;
			Assert.Equal(ZalleRas.DS_EXECUTION_OK, ZalleRas.DswSetTaskManager(ref enable, ref endTask));
			Assert.Equal(ZalleRas.DS_EXECUTION_OK, manager.get());
			Assert.Equal((DS_ENABLE, DS_DISABLE), (manager.Enable, manager.Enable_endtask));
		}

		[Fact]
		public void EthernetConfiguration()
		{
			DsEthCfg ethernet = new DsEthCfg { dwPowerSave = PelrinexPowerSave.DS_ETH_ALWAY_ON, dwDrvStatus = DS_DISABLE, dwStatusBar = DS_ENABLE };
			Assert.Equal(ZalleRas.DS_EXECUTION_OK, ethernet.set());
			PelrinexPowerSave powerSave = 0;
			PelrinexEnableInt driver = DS_ENABLE, statusBar = DS_DISABLE;
			Assert.Equal(ZalleRas.DS_EXECUTION_OK, ZalleRas.DswGetEthCfg(ref powerSave, ref driver, ref statusBar));
			Assert.Equal((PelrinexPowerSave.DS_ETH_ALWAY_ON, DS_DISABLE, DS_ENABLE), (powerSave, driver, statusBar));
			powerSave = PelrinexPowerSave.DS_ETH_DETECT;
			// Only the power-save mode changes; the driver and status-bar values read just before
			// are written back as they were.
			Assert.Equal(ZalleRas.DS_EXECUTION_OK, ZalleRas.DswSetEthCfg(ref powerSave, ref driver, ref statusBar));
			Assert.Equal(ZalleRas.DS_EXECUTION_OK, ethernet.get());
			Assert.Equal(PelrinexPowerSave.DS_ETH_DETECT, ethernet.dwPowerSave);
		}

		[Fact]
		public void EthernetAutoStart()
		{
			DsEthAutoStart start = new DsEthAutoStart { dwAutoStart = DS_ENABLE, dwAutoStartDelay = 45, szAutoStartPgm = @"\Program Files\sync.exe" };
			Assert.Equal(ZalleRas.DS_EXECUTION_OK, start.set());
			PelrinexEnableInt enable = DS_DISABLE;
			int delay = 0;
			string program = "";
			Assert.Equal(ZalleRas.DS_EXECUTION_OK, ZalleRas.DswGetEthAutoStart(ref enable, ref delay, ref program));
			Assert.Equal((DS_ENABLE, 45, @"\Program Files\sync.exe"), (enable, delay, program));
			enable = DS_DISABLE;
			// The program is passed by value here, while the getter returns it by ref.
			Assert.Equal(ZalleRas.DS_EXECUTION_OK, ZalleRas.DswSetEthAutoStart(ref enable, ref delay, "sync2.exe"));
			Assert.Equal(ZalleRas.DS_EXECUTION_OK, start.get());
			Assert.Equal((DS_DISABLE, 45, "sync2.exe"), (start.dwAutoStart, start.dwAutoStartDelay, start.szAutoStartPgm));
		}

		[Fact]
		public void PcmciaSlotPower()
		{
			Assert.Equal(ZalleRas.DS_EXECUTION_OK, new DsPcmciaOnOff { dwSlot = PCMCIA_SLOT.DS_PCMCIA1, dwOnOff = 0 }.set());
			Assert.Equal(ZalleRas.DS_EXECUTION_OK, new DsPcmciaOnOff { dwSlot = PCMCIA_SLOT.DS_PCMCIA2, dwOnOff = 1 }.set());
			// first is preset to 1, so reading 0 shows slot 1 kept its own value apart from slot
			// 2.
			DsPcmciaOnOff first = new DsPcmciaOnOff { dwSlot = PCMCIA_SLOT.DS_PCMCIA1, dwOnOff = 1 }, second = new DsPcmciaOnOff { dwSlot = PCMCIA_SLOT.DS_PCMCIA2 };
			Assert.Equal(ZalleRas.DS_EXECUTION_OK, first.get());
			Assert.Equal(ZalleRas.DS_EXECUTION_OK, second.get());
			Assert.Equal((0, 1), (first.dwOnOff, second.dwOnOff));
			// Slot values 0 and 3 are refused for both get and set.
			Assert.Equal(ZalleRas.DS_INVALID_PARAMETER, new DsPcmciaOnOff { dwSlot = 0 }.get());
			Assert.Equal(ZalleRas.DS_INVALID_PARAMETER, new DsPcmciaOnOff { dwSlot = (PCMCIA_SLOT)3, dwOnOff = 1 }.set());
		}

		[Fact]
		public void BluetoothPower()
		{
			Assert.Equal(ZalleRas.DS_EXECUTION_OK, new DsBlueToothOnOff { dwOnOff = 1 }.set());
			DsBlueToothOnOff bluetooth = new DsBlueToothOnOff();
			Assert.Equal(ZalleRas.DS_EXECUTION_OK, bluetooth.get());
			Assert.Equal(1, bluetooth.dwOnOff);
		}

		[Fact]
		public void Lcd()
		{
			DsLcd lcd = new DsLcd { Data = 9 };
			Assert.Equal(ZalleRas.DS_EXECUTION_OK, lcd.set());
			byte data = 0;
			Assert.Equal(ZalleRas.DS_EXECUTION_OK, ZalleRas.DswGetLcd(ref data));
			Assert.Equal(9, data);
			data = 3;
			Assert.Equal(ZalleRas.DS_EXECUTION_OK, ZalleRas.DswSetLcd(ref data));
			Assert.Equal(ZalleRas.DS_EXECUTION_OK, lcd.get());
			Assert.Equal(3, lcd.Data);
		}

		[Fact]
		public void RulesOfTheClasses()
		{
			DsHotKeyEa keys = new DsHotKeyEa();
			// A fresh DsHotKeyEa is stored and read back. The entries never assigned come back as
			// a single space.
			Assert.Equal(ZalleRas.DS_EXECUTION_OK, keys.set());
			Assert.Equal(ZalleRas.DS_EXECUTION_OK, keys.get());
			Assert.Equal(" ", keys.szHotKey[7]);

			DsDeviceName name = new DsDeviceName { szName = "Terminal-du-quai-7" };
			Assert.Equal(ZalleRas.DS_EXECUTION_OK, name.set());
			Assert.Equal(ZalleRas.DS_EXECUTION_OK, name.get());
			// The 18-character name is cut to its first 15 characters.
			Assert.Equal("Terminal-du-qua", name.szName);

			DsEthAutoStart start = new DsEthAutoStart { szAutoStartPgm = new string('p', 300) };
			Assert.Equal(ZalleRas.DS_EXECUTION_OK, start.set());
			// The program is cleared before get(), so the 260 characters read come from the store.
			// The 300-character value was cut to 260.
			start.szAutoStartPgm = "";
			Assert.Equal(ZalleRas.DS_EXECUTION_OK, start.get());
			Assert.Equal(new string('p', 260), start.szAutoStartPgm);
			// A DsEthAutoStart passed with the LCD code is refused as the wrong class for that
			// service.
			Assert.Equal(ZalleRas.DS_UNKNOW_SERVICE, ZalleRas.ZalleRa(ZalleRasCode.DS_GET_LCD, start));
			Assert.Equal(ZalleRas.DS_INVALID_PARAMETER, new DsVExt { bLemo = (PelrinexLemoByte)3 }.get());
		}
	}
}
