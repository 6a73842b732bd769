/*
 * Checks the settings that only the static ZalleRas functions reach, by setting values and reading
 * them back. Several settings are kept per port, device, line or mode. Those tests write different
 * values to two keys and read them back into swapped variables, so the check fails if the keys
 * share one stored value. The last test covers the refusals for values outside the accepted ports,
 * devices and lines.
 */
using Xunit;
using static ZalleRa.PelrinexEnableInt;

namespace ZalleRa.Tests
{
	/// <summary>
	/// The settings that only ZalleRas' static functions reach: what is set is what is read back.
	/// </summary>
	public class StaticSettingsTests
	{
		[Fact]
		public void Owner()
		{
			string[] owner = { "Léa Martin", "Transports Martin", "12 rue du Port, Brest", "02", "98 00 00 01", "02", "98 11 11 11", "Clé du quai 7" };
			PelrinexEnableByte id = PelrinexEnableByte.DS_ENABLE, notes = PelrinexEnableByte.DS_DISABLE;
			// The eight owner strings, accents included, must come back in the same order.
			Assert.Equal(ZalleRas.DS_EXECUTION_OK, ZalleRas.DswSetOwner(owner[0], owner[1], owner[2], owner[3], owner[4], owner[5], owner[6], owner[7], ref id, ref notes));
			string[] read = new string[8];
			// id and notes are flipped before the read so the check proves DswGetOwner wrote them.
			id = PelrinexEnableByte.DS_DISABLE;
			notes = PelrinexEnableByte.DS_ENABLE;
			Assert.Equal(ZalleRas.DS_EXECUTION_OK, ZalleRas.DswGetOwner(ref read[0], ref read[1], ref read[2], ref read[3], ref read[4], ref read[5], ref read[6], ref read[7], ref id, ref notes));
			Assert.Equal(owner, read);
			Assert.Equal((PelrinexEnableByte.DS_ENABLE, PelrinexEnableByte.DS_DISABLE), (id, notes));
		}

		[Fact]
		public void IrPortPerPort()
		{
			PelrinexIrdaPort front = PelrinexIrdaPort.DS_IRDA1, back = PelrinexIrdaPort.DS_IRDA2;
			int max = 57600, actual = 19200;
			Assert.Equal(ZalleRas.DS_EXECUTION_OK, ZalleRas.DswSetIrPort(ref front, ref max, ref actual));
			max = 4000000;
			actual = 115200;
			Assert.Equal(ZalleRas.DS_EXECUTION_OK, ZalleRas.DswSetIrPort(ref back, ref max, ref actual));
			// max and actual are reused as outputs. Each port must return its own pair:
			// 57600/19200 and 4000000/115200.
			Assert.Equal(ZalleRas.DS_EXECUTION_OK, ZalleRas.DswGetIrPort(ref front, ref max, ref actual));
			Assert.Equal((57600, 19200), (max, actual));
			Assert.Equal(ZalleRas.DS_EXECUTION_OK, ZalleRas.DswGetIrPort(ref back, ref max, ref actual));
			Assert.Equal((4000000, 115200), (max, actual));
		}

		[Fact]
		public void DisplayAutoConnectPerDevice()
		{
			PelrinexLemoInt lemo = PelrinexLemoInt.DS_LEMO1, bay = PelrinexLemoInt.DS_BAY5V;
			PelrinexEnableInt on = DS_ENABLE, off = DS_DISABLE;
			Assert.Equal(ZalleRas.DS_EXECUTION_OK, ZalleRas.DswSetAutoConnect(ref lemo, ref on));
			Assert.Equal(ZalleRas.DS_EXECUTION_OK, ZalleRas.DswSetAutoConnect(ref bay, ref off));
			// Each device is read into the variable that held the other value: the first read
			// lands in off and the second in on. The expected (DS_ENABLE, DS_DISABLE) therefore
			// shows each device kept its own setting.
			Assert.Equal(ZalleRas.DS_EXECUTION_OK, ZalleRas.DswGetAutoConnect(ref lemo, ref off));
			Assert.Equal(ZalleRas.DS_EXECUTION_OK, ZalleRas.DswGetAutoConnect(ref bay, ref on));
			Assert.Equal((DS_ENABLE, DS_DISABLE), (off, on));
		}

		[Fact]
		public void FtpServerConfiguration()
		{
			Assert.Equal(ZalleRas.DS_EXECUTION_OK, ZalleRas.DswSetFtpServerCfg("opérateur", "s3cret"));
			string user = "", password = "";
			Assert.Equal(ZalleRas.DS_EXECUTION_OK, ZalleRas.DswGetFtpServerCfg(ref user, ref password));
			// The accented user name and the password are stored and returned unchanged.
			Assert.Equal(("opérateur", "s3cret"), (user, password));
		}

		[Fact]
		public void TouchPanelState()
		{
			// Only success is checked, because no getter for this state is used here.
			Assert.Equal(ZalleRas.DS_EXECUTION_OK, ZalleRas.DswSetTouchPanelState(DS_DISABLE));
		}

		[Fact]
		public void SerialPinsPerPort()
		{
			int first = ZalleRas.DS_SERIAL1, second = ZalleRas.DS_SERIAL2, rtsCts = ZalleRas.DS_RTS_CTS, dtrDsr = ZalleRas.DS_DTR_DSR;
			Assert.Equal(ZalleRas.DS_EXECUTION_OK, ZalleRas.DswSetSerialPins(ref first, ref dtrDsr));
			Assert.Equal(ZalleRas.DS_EXECUTION_OK, ZalleRas.DswSetSerialPins(ref second, ref rtsCts));
			// The same swap: port 1 is read into rtsCts and port 2 into dtrDsr, so each ends up
			// holding the other port's constant.
			Assert.Equal(ZalleRas.DS_EXECUTION_OK, ZalleRas.DswGetSerialPins(ref first, ref rtsCts));
			Assert.Equal(ZalleRas.DS_EXECUTION_OK, ZalleRas.DswGetSerialPins(ref second, ref dtrDsr));
			Assert.Equal((ZalleRas.DS_DTR_DSR, ZalleRas.DS_RTS_CTS), (rtsCts, dtrDsr));
		}

		[Fact]
		public void OverCurrentMessages()
		{
			PelrinexEnableInt pcmcia = DS_ENABLE, vext = DS_DISABLE, usb = DS_ENABLE, bay = DS_DISABLE, laser = DS_ENABLE;
			Assert.Equal(ZalleRas.DS_EXECUTION_OK, ZalleRas.DswSetOverCurrentGfgEA(ref pcmcia, ref vext, ref usb, ref bay, ref laser));
			pcmcia = DS_DISABLE;
			vext = DS_ENABLE;
			// DswGetOverCurrentGfg returns only the first two of the five values that the EA
			// setter stored.
			Assert.Equal(ZalleRas.DS_EXECUTION_OK, ZalleRas.DswGetOverCurrentGfg(ref pcmcia, ref vext));
			Assert.Equal((DS_ENABLE, DS_DISABLE), (pcmcia, vext));
			pcmcia = DS_DISABLE;
			vext = DS_ENABLE;
			// DswSetOverCurrentCfg changes only pcmcia and vext. The EA read below shows usb, bay
			// and laser kept the values from the first set.
			Assert.Equal(ZalleRas.DS_EXECUTION_OK, ZalleRas.DswSetOverCurrentCfg(ref pcmcia, ref vext));
			// All five outputs are zeroed so every value checked must come from the read.
			pcmcia = vext = usb = bay = laser = 0;
			Assert.Equal(ZalleRas.DS_EXECUTION_OK, ZalleRas.DswGetOverCurrentGfgEA(ref pcmcia, ref vext, ref usb, ref bay, ref laser));
			Assert.Equal((DS_DISABLE, DS_ENABLE, DS_ENABLE, DS_DISABLE, DS_ENABLE), (pcmcia, vext, usb, bay, laser));
		}

		[Fact]
		public void BayIoPerLineAndMode()
		{
			PelrinexBayIo line = PelrinexBayIo.DS_BAYIO2;
			PelrinexBayIoMode direction = PelrinexBayIoMode.DS_BAYIO_DIR, state = PelrinexBayIoMode.DS_BAYIO_STATE;
			int latch = ZalleRas.DS_BAYIO_IN_LATCHR, high = ZalleRas.DS_BAYIO_HI;
			Assert.Equal(ZalleRas.DS_EXECUTION_OK, ZalleRas.DswSetBayIO(ref line, ref latch, ref direction));
			Assert.Equal(ZalleRas.DS_EXECUTION_OK, ZalleRas.DswSetBayIO(ref line, ref high, ref state));
			// One line keeps a separate value per mode. The direction value is read into high and
			// the state value into latch.
			Assert.Equal(ZalleRas.DS_EXECUTION_OK, ZalleRas.DswGetBayIO(ref line, ref high, ref direction));
			Assert.Equal(ZalleRas.DS_EXECUTION_OK, ZalleRas.DswGetBayIO(ref line, ref latch, ref state));
			Assert.Equal((ZalleRas.DS_BAYIO_IN_LATCHR, ZalleRas.DS_BAYIO_HI), (high, latch));
		}

		[Fact]
		public void HeadsetVolumePerMode()
		{
			PelrinexVolumeMode set = PelrinexVolumeMode.DS_HD_VOL_SET, store = PelrinexVolumeMode.DS_HD_VOL_STORE;
			int now = 12, stored = 7;
			Assert.Equal(ZalleRas.DS_EXECUTION_OK, ZalleRas.DswSetHeadsetVol(ref now, ref set));
			Assert.Equal(ZalleRas.DS_EXECUTION_OK, ZalleRas.DswSetHeadsetVol(ref stored, ref store));
			// The set and store modes keep separate volumes, 12 and 7, read back here into swapped
			// variables.
			Assert.Equal(ZalleRas.DS_EXECUTION_OK, ZalleRas.DswGetHeadsetVol(ref stored, ref set));
			Assert.Equal(ZalleRas.DS_EXECUTION_OK, ZalleRas.DswGetHeadsetVol(ref now, ref store));
			Assert.Equal((12, 7), (stored, now));
		}

		[Fact]
		public void LedState()
		{
			int on = 1;
			// Only success is checked; no read-back is made.
			Assert.Equal(ZalleRas.DS_EXECUTION_OK, ZalleRas.DswSetLedState(ref on));
		}

		[Fact]
		public void UnknownPortsDevicesAndLinesAreRefused()
		{
			PelrinexIrdaPort ir = (PelrinexIrdaPort)1;
			PelrinexLemoInt device = (PelrinexLemoInt)3;
			PelrinexBayIo line = (PelrinexBayIo)6;
			PelrinexBayIoMode mode = PelrinexBayIoMode.DS_BAYIO_STATE;
			PelrinexEnableInt state = 0;
			int port = 3, value = 0;
			// Each of these values is outside what its function accepts, and each gets
			// DS_INVALID_PARAMETER.
			Assert.Equal(ZalleRas.DS_INVALID_PARAMETER, ZalleRas.DswGetIrPort(ref ir, ref value, ref value));
			Assert.Equal(ZalleRas.DS_INVALID_PARAMETER, ZalleRas.DswSetAutoConnect(ref device, ref state));
			Assert.Equal(ZalleRas.DS_INVALID_PARAMETER, ZalleRas.DswGetSerialPins(ref port, ref value));
			Assert.Equal(ZalleRas.DS_INVALID_PARAMETER, ZalleRas.DswSetBayIO(ref line, ref value, ref mode));
		}
	}
}
