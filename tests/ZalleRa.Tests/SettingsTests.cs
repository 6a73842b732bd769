using Xunit;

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
			Assert.Equal(1000, backlight.set());
			PelrinexEnableByte screen = PelrinexEnableByte.DS_ENABLE, top = 0, bottom = 0, state = PelrinexEnableByte.DS_ENABLE;
			Assert.Equal(1000, ZalleRas.DswGetBacklight(ref screen, ref top, ref bottom, ref state));
			Assert.Equal(new[] { PelrinexEnableByte.DS_DISABLE, PelrinexEnableByte.DS_ENABLE, PelrinexEnableByte.DS_ENABLE, PelrinexEnableByte.DS_DISABLE }, new[] { screen, top, bottom, state });

			screen = PelrinexEnableByte.DS_ENABLE;
			bottom = PelrinexEnableByte.DS_DISABLE;
			Assert.Equal(1000, ZalleRas.DswSetBacklight(ref screen, ref top, ref bottom, ref state));
			DsBacklight read = new DsBacklight();
			Assert.Equal(1000, read.get());
			Assert.Equal(new[] { screen, top, bottom, state }, new[] { read.Screen, read.KeyboardTop, read.KeyboardBottom, read.State });
		}
	}
}
