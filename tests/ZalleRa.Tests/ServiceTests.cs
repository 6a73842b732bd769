using System.Reflection;
using Xunit;

// The stand-in terminal holds one state for the process: tests that change it never run beside
// tests that read it.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ZalleRa.Tests
{
	/// <summary>
	/// The answers of the service itself, whatever the job.
	/// </summary>
	public class ServiceTests
	{
		[Fact]
		public void UnknownCodeIsRefused()
		{
			Assert.Equal(ZalleRas.DS_UNKNOW_SERVICE, ZalleRas.ZalleRa(ZalleRasCode.DS_GET_AUDIO_MODE, new DsBacklight()));
		}

		[Fact]
		public void WrongSizeWordIsRefused()
		{
			DsBacklight backlight = new DsBacklight();
			typeof(DsBacklight).GetField("dwSize", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(backlight, 4);
			Assert.Equal(ZalleRas.DS_INVALID_STRUCTURE_SIZE, backlight.get());
		}

		[Fact]
		public void MissingStructureIsRefused()
		{
			Assert.Equal(ZalleRas.DS_INVALID_PARAMETER, ZalleRas.ZalleRa(ZalleRasCode.DS_GET_BACKLIGHT, null));
		}

		[Fact]
		public void CodesTheClassesDoNotHandleGive1001WithoutACall()
		{
			DsSystemInfo info = new DsSystemInfo();
			DsSerialNumber serial = new DsSerialNumber();
			Assert.Equal(ZalleRas.DS_UNKNOW_SERVICE, ZalleRas.ZalleRa(ZalleRasCode.DS_GET_BACKLIGHT, info));
			Assert.Equal(ZalleRas.DS_UNKNOW_SERVICE, ZalleRas.ZalleRa(ZalleRasCode.DS_GET_SYSTEM_INFO, serial));
			Assert.Equal("", info.szPackWinCE);
			Assert.Equal("", serial.szSerialNumber);
		}

		private sealed class Buffer : ZalleRaStruct
		{
			public int Align(int size) => AlignStructSize(size);
		}

		[Fact]
		public void BufferSizesRoundUpToFourBytes()
		{
			Buffer buffer = new Buffer();
			Assert.Equal(new[] { 140, 140, 18728 }, new[] { buffer.Align(138), buffer.Align(139), buffer.Align(18728) });
		}
	}
}
