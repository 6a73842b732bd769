using System;

namespace ZalleRa
{
	/// <summary>
	/// Command codes sent to the device's system service. Values are fixed by the service protocol
	/// and have gaps, so never renumber or fill gaps; add new codes with their protocol value.
	/// </summary>
	public enum ZalleRasCode 
	{
		// ------------------------------------------------------
		// System Information
		// ------------------------------------------------------

		/// <summary>
		///	System information data structure.
		/// </summary>
		DS_GET_SYSTEM_INFO				= 1,
		/// <summary>
		///	System hardware configuration data structure.
		/// </summary>
		DS_GET_HARDWARE_CONFIG			= 4,
		/// <summary>
		///	Hot key configuration data structure.
		/// </summary>
		DS_GET_HOT_KEY					= 5,
		/// <summary>
		/// Setter pairs with the getter above it: each SET code is its GET code plus one and uses
		/// the same data structure.
		/// </summary>
		DS_SET_HOT_KEY					= 6,
		/// <summary>
		///	Integer represent backlight intensity level.
		/// </summary>
		DS_GET_BACKLIGHT				= 11,
		/// <summary>
		/// Takes the same integer backlight level that DS_GET_BACKLIGHT returns.
		/// </summary>
		DS_SET_BACKLIGHT				= 12,
		/// <summary>
		///	Unique 64 bit system serial number.
		/// </summary>
		DS_GET_SERIAL_NUMBER			= 13,
		/// <summary>
		///	IR port configuration data structure.
		/// </summary>
		DS_GET_IR_PORT					= 14,
		/// <summary>
		/// Uses the same IR port data structure as DS_GET_IR_PORT.
		/// </summary>
		DS_SET_IR_PORT					= 15,
		/// <summary>
		///	Enable/disable the system power save mode.
		/// </summary>
		DS_GET_POWER_SAVE				= 16,
		/// <summary>
		/// Takes the same enable/disable value that DS_GET_POWER_SAVE returns.
		/// </summary>
		DS_SET_POWER_SAVE				= 17,
		/// <summary>
		///	True if external power is connected.
		/// </summary>
		DS_GET_CHARGE_STATUS			= 18,
		/// <summary>
		/// Paired with DS_GET_CHARGE_STATUS, one code above it.
		/// </summary>
		DS_SET_CHARGE_STATUS			= 19,
		/// <summary>
		///	Shutdown information.
		/// </summary>
		DS_GET_SHUTDOWN_INFO			= 20,
		/// <summary>
		///	Current CPU clock rate.
		/// </summary>
		DS_GET_CPU_CLOCK 				= 21,
		/// <summary>
		///	Device ID read from flash disk.
		/// </summary>
		DS_GET_DEVICE_NAME				= 23,
		/// <summary>
		/// Writes the device ID that DS_GET_DEVICE_NAME reads from flash disk.
		/// </summary>
		DS_SET_DEVICE_NAME				= 24,
		/// <summary>
		///	Device owner text read from flash disk.
		/// </summary>
		DS_GET_OWNER					= 25,
		/// <summary>
		/// Writes the owner text that DS_GET_OWNER reads from flash disk.
		/// </summary>
		DS_SET_OWNER					= 26,
		/// <summary>
		///	Current operating power mode.
		/// </summary>
		DS_GET_POWER_STATUS				= 27,
		/// <summary>
		///	Current (milliamps) and voltage status from external power.
		/// </summary>
		DS_GET_V_EXT					= 28,
		/// <summary>
		/// Paired with DS_GET_V_EXT, one code above it.
		/// </summary>
		DS_SET_V_EXT					= 29,
		/// <summary>
		///	Keyboard configuration data structure for enables the touch scren viewer.
		/// </summary>
		DS_GET_KEYBOARD					= 33,
		/// <summary>
		/// Uses the same keyboard data structure as DS_GET_KEYBOARD.
		/// </summary>
		DS_SET_KEYBOARD					= 34,
		/// <summary>
		///	True if supplied password is valid.
		/// </summary>
		DS_CHK_PASSWORD					= 37,
		/// <summary>
		///	Invoke shutdown now.
		/// </summary>
		DS_SHUTDOWN_NOW					= 40,
		/// <summary>
		///	Lookup version information from supplied DLL name.
		/// </summary>
		DS_GET_FILE_VERSION				= 41,
		/// <summary>
		///	Task bar configuration data structure.
		/// </summary>
		DS_GET_TASK_BAR					= 50,
		/// <summary>
		/// Uses the same task bar data structure as DS_GET_TASK_BAR.
		/// </summary>
		DS_SET_TASK_BAR					= 51,
		/// <summary>
		///	Task manager configuration data structure.
		/// </summary>
		DS_GET_TASK_MANAGER				= 52,
		/// <summary>
		/// Uses the same task manager data structure as DS_GET_TASK_MANAGER.
		/// </summary>
		DS_SET_TASK_MANAGER				= 53,
		/// <summary>
		///	Enable/Disable automatic installation of USB drivers when a PELRINEX system is attached to a PC.
		/// </summary>
		DS_SET_DRIVERS_FLAG				= 54,
		/// <summary>
		///	Empty the object store in silent mode.
		/// </summary>
		DS_CLEAR_OBJ_STORE				= 59,
		/// <summary>
		///	LCD configuration data structure.
		/// </summary>
		DS_GET_LCD						= 61,
		/// <summary>
		/// Uses the same LCD data structure as DS_GET_LCD.
		/// </summary>
		DS_SET_LCD						= 62,
		/// <summary>
		///	Restore factory defaults.
		/// </summary>
		DS_SET_DEFAULT_VALUE			= 63,
		/// <summary>
		///	Reset the System.
		/// </summary>
		DS_RESET_NOW					= 64,
		/// <summary>
		///	Current working directory.
		/// </summary>
		DS_GET_CWD						= 65,
		/// <summary>
		///	Copy (upgrade) file to specified location at next boot.
		/// </summary>
		DS_REG_COPY_FILE				= 67,
		/// <summary>
		///	Restore current file to default startup image.
		/// </summary>
		DS_REG_RESTORE_FILE				= 68,
		/// <summary>
		///	Auto connect display (Switch between application screen and linux console).
		/// </summary>
		DS_GET_AUTO_CONNECT				= 71,
		/// <summary>
		/// Paired with DS_GET_AUTO_CONNECT, one code above it.
		/// </summary>
		DS_SET_AUTO_CONNECT				= 72,
		/// <summary>
		///	FTP Server configuration data structure.
		/// </summary>
		DS_GET_FTP_SERVER_CFG			= 73,
		/// <summary>
		/// Uses the same FTP server data structure as DS_GET_FTP_SERVER_CFG.
		/// </summary>
		DS_SET_FTP_SERVER_CFG			= 74,
		/// <summary>
		///	Keyboard state.
		/// </summary>
		DS_SET_KEYBOARD_STATE			= 75,
		/// <summary>
		///	Touch panel state
		/// </summary>
		DS_SET_TOUCH_PANEL_STATE		= 76,
		/// <summary>
		///	Ethernet configuration data structure.
		/// </summary>
		DS_GET_ETH_CFG					= 77,
		/// <summary>
		/// Uses the same Ethernet data structure as DS_GET_ETH_CFG.
		/// </summary>
		DS_SET_ETH_CFG					= 78,
		/// <summary>
		/// Auto start shares the Ethernet group but has its own GET/SET pair.
		/// </summary>
		DS_GET_ETH_AUTO_START			= 79,
		DS_SET_ETH_AUTO_START			= 80,
		/// <summary>
		///	RS232 pin configuration data structure.
		/// </summary>
		DS_GET_SERIAL_PINS				= 81,
		/// <summary>
		/// Uses the same RS232 pin data structure as DS_GET_SERIAL_PINS.
		/// </summary>
		DS_SET_SERIAL_PINS				= 82,
		/// <summary>
		///	Over current configuration data structure.
		/// </summary>
		DS_GET_OVER_CURRENT_CFG			= 83,
		/// <summary>
		/// Uses the same over current data structure as DS_GET_OVER_CURRENT_CFG.
		/// </summary>
		DS_SET_OVER_CURRENT_CFG			= 84,
		/// <summary>
		///	Return bayIO number of PELRINEX2 Version OS
		/// </summary>
		DS_GET_BAYIO					= 85,
		/// <summary>
		/// Paired with DS_GET_BAYIO, one code above it.
		/// </summary>
		DS_SET_BAYIO					= 86,
		/// <summary>
		///	headset volume
		/// </summary>
		DS_GET_HEADSET_VOL				= 87,
		/// <summary>
		/// Paired with DS_GET_HEADSET_VOL, one code above it.
		/// </summary>
		DS_SET_HEADSET_VOL				= 88,
		/// <summary>
		///	Audio configuration data structure
		/// </summary>
		DS_GET_AUDIO_MODE				= 91,
		/// <summary>
		/// Uses the same audio data structure as DS_GET_AUDIO_MODE.
		/// </summary>
		DS_SET_AUDIO_MODE				= 92,
		/// <summary>
		///	Set registry entry to default values.
		/// </summary>
		DS_SET_DEFAULT_REGISTRY			= 93,

		// ------------------------------------------------------
		// Internal service codes.
		// ------------------------------------------------------

		/// <summary>
		///	Set volume.
		/// </summary>
		DS_SET_VOLUME 					= 307,
		/// <summary>
		///	Enable serial port power.
		/// </summary>
		DS_SET_SERIAL_POWER				= 308,
		/// <summary>
		///	Return serial port power status
		/// </summary>
		DS_GET_SERIAL_POWER				= 309,
		/// <summary>
		///	Flush the NAND cache.
		/// </summary>
		DS_FLUSH_NAND_CACHE				= 310,
		/// <summary>
		///	Set PCMCIA card configuration.
		/// </summary>
		DS_SET_PCMCIA_ON_OFF			= 325,
		/// <summary>
		///	Get PCMCIA card configuration.
		/// </summary>
		DS_GET_PCMCIA_ON_OFF			= 326,
		/// <summary>
		///	Set SDIO card configuration.
		/// </summary>
		DS_SET_SDIO_ON_OFF				= 327,
		/// <summary>
		///	Get SDIO card configuration.
		/// </summary>
		DS_GET_SDIO_ON_OFF				= 328,
		/// <summary>
		///	Get Bluetooth interface configuration.
		/// </summary>
		DS_GET_BLUETOOTH_ON_OFF			= 329,
		/// <summary>
		///	Set Bluetooth interface configuration.
		/// </summary>
		DS_SET_BLUETOOTH_ON_OFF			= 330,
		/// <summary>
		/// Last code defined; new codes must not reuse any value above.
		/// </summary>
		DS_GET_PERIPHERAL_COM			= 331,
	}
}
