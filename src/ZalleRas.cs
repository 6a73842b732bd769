/*
 * Wraps the native ZalleRa.dll for managed callers. It is a static, non-instantiable class that
 * holds the numeric codes exchanged with the DLL, P/Invoke declarations for the exported
 * functions, and managed wrappers for the functions that return text. Generic requests go through
 * ZalleRa: a non-null request object runs its own Execute, and a null request reaches the native
 * ZalleRa entry point with a null pointer. Each string getter builds StringBuilder buffers sized
 * from the internal length constants, then calls a private import. It copies the text back to the
 * caller only when the DLL answers DS_EXECUTION_OK. The class keeps no fields besides constants.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace ZalleRa
{
	/// <summary>
	/// Acces aux services du terminal (ZalleRa.dll)
	/// </summary>
	public sealed class ZalleRas
	{
		//----<< Produits >>---------
		public const int DS_PRODUCT_DO = 0;
		/// <summary>
		/// With DS_PRODUCT_DO above, these six product values run 0 to 5 and identify the terminal
		/// model.
		/// </summary>
		public const int DS_PRODUCT_DZ = 1;
		public const int DS_PRODUCT_EA = 2;
		public const int DS_PRODUCT_EX = 3;
		public const int DS_PRODUCT_ES = 4;
		public const int DS_PRODUCT_FB = 5;

		/// <summary>
		/// The constants from here on are grouped by use, and values repeat across groups, so 0 or
		/// 1 only has a meaning next to the call or enum it is used with.
		/// </summary>
		public const int DS_NONE = 0;
		public const int DS_SHORT = 1;
		public const int DS_TCHAR = 2;

		/// <summary>
		/// DS_FAULT and DS_NOTHING extend the plain disable/enable pair, so a reported state can be
		/// one of four values, not just a boolean.
		/// </summary>
		public const int DS_DISABLE = 0;
		public const int DS_ENABLE = 1;
		public const int DS_FAULT = 2;
		public const int DS_NOTHING = 3;

		public const int DS_OFFLINE = 0;
		public const int DS_ONLINE = 1;

		public const int DS_LEMO1 = 1;
		public const int DS_LEMO2 = 2;

		public const int DS_SERIAL1 = 1;
		public const int DS_SERIAL2 = 2;

		/// <summary>
		/// The 3V value is 0 and the 5V value is 1, so these do not follow the order in which they
		/// are declared.
		/// </summary>
		public const int DS_5V = 1;
		public const int DS_3V = 0;
		public const int DS_DAPIR = 3;
		public const int DS_BAY3V = 4;
		public const int DS_BAY5V = 5;

		/// <summary>
		/// The PCMCIA slots are 1 and 2 and the IrDA ports are 4 and 5, so both kinds can share one
		/// numbering without overlap.
		/// </summary>
		public const int DS_PCMCIA1 = 1;
		public const int DS_PCMCIA2 = 2;
		public const int DS_IRDA1 = 4;
		public const int DS_IRDA2 = 5;

		public const int DS_READ = 0;
		public const int DS_WRITE = 1;

		//----<< Entrees / sorties de la baie >>---------
		public const int DS_BAYIO1 = 1;
		public const int DS_BAYIO2 = 2;
		public const int DS_BAYIO3 = 3;
		public const int DS_BAYIO4 = 4;
		public const int DS_BAYAD1 = 5;
		/// <summary>
		/// DS_BAYIO_STATE and DS_BAYIO_DIR pick what is addressed on a bay line. The OUT/IN_*
		/// values name the line's mode, and LOW/HI its level.
		/// </summary>
		public const int DS_BAYIO_STATE = 0;
		public const int DS_BAYIO_DIR = 1;
		public const int DS_BAYIO_OUT = 0;
		public const int DS_BAYIO_IN_LEVEL = 1;
		public const int DS_BAYIO_IN_LATCHR = 2;
		public const int DS_BAYIO_IN_LATCHF = 3;
		public const int DS_BAYIO_IN_RESET = 4;
		public const int DS_BAYIO_LOW = 0;
		public const int DS_BAYIO_HI = 1;

		//----<< Audio >>---------
		public const int DS_HD_VOL_SET = 0;
		public const int DS_HD_VOL_STORE = 1;
		/// <summary>
		/// The audio routing modes run 0 to 7. DS_AUDIO_HEADSET_DISCONNECTED/CONNECTED reuse 0 and
		/// 1 for a separate headset presence value.
		/// </summary>
		public const int DS_AUDIO_CASE_DEFAULT = 0;
		public const int DS_AUDIO_PUSH_TO_LISTEN = 1;
		public const int DS_AUDIO_PUSH_TO_TALK = 2;
		public const int DS_AUDIO_HEADSET_DEFAULT = 3;
		public const int DS_AUDIO_PRIVATE = 4;
		public const int DS_AUDIO_HEADSET_AND_SPKR = 5;
		public const int DS_AUDIO_HEADSET_AND_MIC = 6;
		public const int DS_AUDIO_CASE_SPKR_AND_MIC = 7;
		public const int DS_AUDIO_HEADSET_DISCONNECTED = 0;
		public const int DS_AUDIO_HEADSET_CONNECTED = 1;
		public const int DS_MIXER_WAVE = 0;
		public const int DS_MIXER_MODEM = 1;
		public const int DS_MIXER_PCMCIA = 2;
		public const int DS_MIXER_BAY = 3;
		public const int DS_MIXER_HS_ATT = 4;
		/// <summary>
		/// Inputs and outputs are numbered separately. DS_EXP_PORT is 3 on the input side while
		/// DS_EXP_OUTPUT is 4 on the output side.
		/// </summary>
		public const int DS_CASE_MIC = 1;
		public const int DS_HEADSET_MIC = 2;
		public const int DS_EXP_PORT = 3;
		public const int DS_CASE_SPEAKER = 1;
		public const int DS_HEADSET_SPEAKER = 2;
		public const int DS_EXP_OUTPUT = 4;
		public const int DS_20DB_BOOST_PHONE = 1;
		public const int DS_20DB_BOOST_RECORD = 2;
		public const int DS_MIC1_VOLUME = 3;
		public const int DS_MIC2_VOLUME = 4;
		public const int DS_RECORD_SOURCE = 5;

		public const int DS_ADC_AUX = 4;
		public const int DS_ADC_LCD = 3;
		public const int DS_ADC_BAT = 2;
		public const int DS_ADC_LUM = 1;

		//----<< Verification du registre >>---------
		public const int REG_CHECK_KEYBOARD = 1;
		/// <summary>
		/// With REG_CHECK_KEYBOARD above, each REG_CHECK value is a distinct power of two from 1 to
		/// 1024. Several can be OR'ed into one mask; for example, keyboard | audio | touch gives 1
		/// + 2 + 4 = 7.
		/// </summary>
		public const int REG_CHECK_AUDIO = 2;
		public const int REG_CHECK_TOUCH = 4;
		public const int REG_CHECK_SERIAL = 8;
		public const int REG_CHECK_PCMCIA = 16;
		public const int REG_CHECK_BATTERY = 32;
		public const int REG_CHECK_DAPSHELL = 64;
		public const int REG_CHECK_ETHERNET = 128;
		public const int REG_CHECK_DAPTASK = 256;
		public const int REG_CHECK_ETH_IP = 512;
		public const int REG_CHECK_FOLDER_LIST = 1024;

		//----<< Codes de retour >>---------
		public const int DS_EXECUTION_OK = 1000;
		/// <summary>
		/// DS_EXECUTION_OK (1000) is the only success value. Every wrapper in this class compares
		/// the native result against it before copying strings out, and returns any other code to
		/// its caller unchanged.
		/// </summary>
		public const int DS_UNKNOW_SERVICE = 1001;
		public const int DS_INVALID_STRUCTURE_SIZE = 1002;
		public const int DS_ERROR = 1003;
		public const int DS_INVALID_PARAMETER = 1004;
		public const int DS_INVALID_PASSWORD = 1006;
		public const int DS_INVALID_FILENAME = 1007;
		public const int DS_STRING_TO_SHORT = 1008;
		public const int DS_MUST_CLOSE_CONNECTION = 1009;
		public const int DS_SYSTEM_MUST_REBOOT = 1010;
		public const int DS_ERROR_INIT = 1011;
		public const int DS_MUST_REMOVE_CHARGER = 1012;
		public const int DS_NOT_SUPPORTED = 1013;

		//----<< Messages >>---------
		public const string ETH_MESSAGE = "ETH_MESSAGE";
		/// <summary>
		/// The ETH, DAPTASK and HEADSET groups each pair a string name with the int values declared
		/// right after it.
		/// </summary>
		public const int ETHERNET_ON = 1;
		public const int ETHERNET_OFF = 0;
		public const string DAPTASK_MESSAGE = "DAPTASK_MESSAGE";
		public const int WAKE_UP = 0;
		public const int LOWBATDETECT = 1;
		public const string HEADSET_MESSAGE = "HEADSET_MESSAGE";
		public const int HEADSET_INSERT = 1;
		public const int HEADSET_REMOVE = 0;
		public const int IOCTL_BAY_CFG_CHANGE = 1;

		public const int DS_CPU_133 = 133;
		public const int DS_CPU_190 = 190;
		public const int DS_CPU_206 = 206;
		public const int DS_CPU_400 = 4;

		/// <summary>
		/// The flash sizes are plain codes 0 to 2, not sizes in bytes, and they do not follow size
		/// order.
		/// </summary>
		public const int DS_FLASH_512K = 0;
		public const int DS_FLASH_8M = 1;
		public const int DS_FLASH_128K = 2;

		/// <summary>
		/// These battery warning values are distinct bits (1, 2, 4, 8), so they can be combined in
		/// one mask.
		/// </summary>
		public const int DS_LOW_LEVEL = 1;
		public const int DS_VERY_LOW_LEVEL = 2;
		public const int DS_REMAINING_CAPACITY = 4;
		public const int DS_REMAINING_TIME = 8;

		/// <summary>
		/// The charge and supply status values are also single bits (1, 2, 32, 64), so a status can
		/// carry several at once.
		/// </summary>
		public const int DS_CHARGE_DISABLE_BY_USER = 1;
		public const int DS_CHARGE_DISABLE_OVER_TEMP = 2;
		public const int DS_VDD_FAULT = 32;
		public const int DS_BATT_FAULT = 64;

		/// <summary>
		/// The reset causes are single bits 1 to 8; a combined value such as 1 | 4 = 5 carries two
		/// of them.
		/// </summary>
		public const int DS_HARDWARE_RESET = 1;
		public const int DS_SOFTWARE_RESET = 2;
		public const int DS_WATCHDOG_RESET = 4;
		public const int DS_SLEEP_MODE_RESET = 8;

		/// <summary>
		/// These are paired bounds: repeat runs from 2 to 30 and delay from 250 to 1000. Nothing in
		/// this class checks any argument against them before calling the DLL.
		/// </summary>
		public const int DS_MAX_REPEAT = 30;
		public const int DS_MIN_REPEAT = 2;
		public const int DS_MAX_DELAY = 1000;
		public const int DS_MIN_DELAY = 250;

		public const int DS_MODE_SUPERVISOR = 1;
		public const int DS_MODE_USER = 0;

		/// <summary>
		/// The Ethernet power policy values run 0 to 3. DS_ALWAYS_OFF/ON/AUTOMATIC further down
		/// form a separate 0 to 2 set.
		/// </summary>
		public const int DS_ETH_ALWAY_OFF = 0;
		public const int DS_ETH_AC_ONLINE = 1;
		public const int DS_ETH_DETECT = 2;
		public const int DS_ETH_ALWAY_ON = 3;

		public const int DS_DTR_DSR = 0;
		public const int DS_RTS_CTS = 1;

		public const string PCMCIA_MESSAGE = "PCMCIA_MESSAGE";
		/// <summary>
		/// DS_VEXT, DS_VUSB and DS_VBAY number the supply outputs 1 to 3, and each has a matching
		/// message name below.
		/// </summary>
		public const int DS_VEXT = 1;
		public const int DS_VUSB = 2;
		public const int DS_VBAY = 3;
		public const string VEXT_MESSAGE = "VEXT_MESSAGE";
		public const string VUSB_MESSAGE = "VUSB_MESSAGE";
		public const string VBAY_MESSAGE = "VBAY_MESSAGE";

		public const int DS_ALWAYS_OFF = 0;
		public const int DS_ALWAYS_ON = 1;
		public const int DS_AUTOMATIC = 2;

		//----<< Tailles des chaines >>---------
		internal const int DS_DEVICE_NAME_LENGHT = 15;
		/// <summary>
		/// With DS_DEVICE_NAME_LENGHT above, these lengths count characters without the terminator.
		/// Most wrappers add one; for example, the device name buffer is 15 + 1 = 16 characters.
		/// DswGetCwd sizes its buffer to MAX_PATH as is, and DswGetSystemInfo uses PNPID_MAX as is.
		/// </summary>
		internal const int DS_DEVICE_DESCRIPTION_LENGHT = 50;
		internal const int DS_MAX_NAME_STRING = 32;
		internal const int DS_MAX_COMPANY_STRING = 32;
		internal const int DS_MAX_ADD_STRING = 128;
		internal const int DS_MAX_AC_STRING = 10;
		internal const int DS_MAX_PHONE_STRING = 24;
		internal const int DS_MAX_NOTES_STRING = 192;
		internal const int DS_MAX_SERIAL_NUMBER = 16;
		internal const int DS_MAX_FTP_SERVER = 31;
		internal const int DS_PASSWORD_MAX_LEN = 12;
		internal const int DS_HOT_KEY_COUNT = 12;
		internal const int DS_HOT_KEY_COUNT_EA = 36;
		internal const int DS_HOT_KEY_COUNT_FB = 27;
		internal const int PNPID_MAX = 100;
		internal const int MAX_PATH = 260;

		//----<< Fonctions de la DLL >>---------
		[DllImport("ZalleRa.dll", EntryPoint = "ZalleRaStr")]
		internal static extern int ZalleRaStruct(ZalleRasCode service, ZalleRaStruct RequestStruct, string str0, string str1, string str2, string str3);

		/// <summary>
		/// The managed name ZalleRaStruct is overloaded onto two native entry points. The
		/// declaration above binds to ZalleRaStr and passes four extra strings; this one and the
		/// IntPtr form below bind to ZalleRa.
		/// </summary>
		[DllImport("ZalleRa.dll", EntryPoint = "ZalleRa")]
		internal static extern int ZalleRaStruct(ZalleRasCode service, ZalleRaStruct RequestStruct);

		/// <summary>
		/// Passing IntPtr.Zero through this overload sends no structure at all; ZalleRa uses
		/// this for a null request.
		/// </summary>
		[DllImport("ZalleRa.dll", EntryPoint = "ZalleRa")]
		internal static extern int ZalleRaStruct(ZalleRasCode service, IntPtr RequestStruct);

		/// <summary>
		/// From here on, public imports are called directly with no managed wrapper. Their int
		/// result is the raw DS_ code, and each ref argument is passed by reference, so the native
		/// function can both read it and overwrite it.
		/// </summary>
		[DllImport("ZalleRa.dll", EntryPoint = "DswChkPassword")]
		public static extern int DswChkPassword(string pass);

		[DllImport("ZalleRa.dll", EntryPoint = "DswGetBacklight")]
		public static extern int DswGetBacklight(ref PelrinexEnableByte Screen, ref PelrinexEnableByte KeyboardTop, ref PelrinexEnableByte KeyboardBottom, ref PelrinexEnableByte State);

		/// <summary>
		/// Each Set import has the same parameter list as its Get partner. The variables filled by
		/// a Get can be edited and passed straight to the Set.
		/// </summary>
		[DllImport("ZalleRa.dll", EntryPoint = "DswSetBacklight")]
		public static extern int DswSetBacklight(ref PelrinexEnableByte Screen, ref PelrinexEnableByte KeyboardTop, ref PelrinexEnableByte KeyboardBottom, ref PelrinexEnableByte State);

		[DllImport("ZalleRa.dll", EntryPoint = "DswGetChargeStatus")]
		public static extern int DswGetChargeStatus(ref PelrinexOnlineByte Chargeur, ref PelrinexEnableByte ChargeEnable, ref PelrinexEnableByte StatusChargeDisable);

		[DllImport("ZalleRa.dll", EntryPoint = "DswSetChargeStatus")]
		public static extern int DswSetChargeStatus(ref PelrinexOnlineByte Chargeur, ref PelrinexEnableByte ChargeEnable, ref PelrinexEnableByte StatusChargeDisable);

		[DllImport("ZalleRa.dll", EntryPoint = "DswGetCpuClock")]
		public static extern int DswGetCpuClock(ref PelrinexCpuSpeed dwData);

		/// <summary>
		/// The private *DLL imports that take StringBuilder are called only by the public wrappers
		/// below. The wrappers supply buffers of a known size and turn the result into strings.
		/// </summary>
		[DllImport("ZalleRa.dll", EntryPoint = "DswGetDeviceName")]
		private static extern int DswGetDeviceNameDLL(StringBuilder szName, StringBuilder szDesc);

		[DllImport("ZalleRa.dll", EntryPoint = "DswSetDeviceName")]
		public static extern int DswSetDeviceName(string szName, string szDesc);

		[DllImport("ZalleRa.dll", EntryPoint = "DswGetFileVersion")]
		public static extern int DswGetFileVersion(string lpFileName, ref short ver1, ref short ver2, ref short ver3, ref short ver4);

		/// <summary>
		/// The returned hardware values arrive as individual ref bytes and shorts; only the CPU
		/// speed and flash size use the typed forms.
		/// </summary>
		[DllImport("ZalleRa.dll", EntryPoint = "DswGetHardwareConfig")]
		public static extern int DswGetHardwareConfig(ref short ScreenX, ref short ScreenY, ref byte Touch, ref PelrinexCpuSpeed CPUSpeed, ref byte MemSize, ref byte NAND1Size, ref byte NAND2Size, ref PelrinexFlashSize FlashSize, ref byte KeyboardBacklight, ref byte Lemo1, ref byte Lemo2, ref byte IrDA1, ref byte IrDA2, ref byte AudioIn, ref byte PCMCIA1, ref byte PCMCIA2);

		[DllImport("ZalleRa.dll", EntryPoint = "DswGetIrPort")]
		public static extern int DswGetIrPort(ref PelrinexIrdaPort dwPort, ref int dwMaxSpeed, ref int dwActualSpeed);

		[DllImport("ZalleRa.dll", EntryPoint = "DswSetIrPort")]
		public static extern int DswSetIrPort(ref PelrinexIrdaPort dwPort, ref int dwMaxSpeed, ref int dwActualSpeed);

		[DllImport("ZalleRa.dll", EntryPoint = "DswGetKeyboard")]
		public static extern int DswGetKeyboard(ref PelrinexEnableInt EnableCharacterRepeat, ref int dwRepeatDelay, ref int dwRepeatRate);

		[DllImport("ZalleRa.dll", EntryPoint = "DswSetKeyboard")]
		public static extern int DswSetKeyboard(ref PelrinexEnableInt EnableCharacterRepeat, ref int dwRepeatDelay, ref int dwRepeatRate);

		[DllImport("ZalleRa.dll", EntryPoint = "DswGetLcd")]
		public static extern int DswGetLcd(ref byte Data);

		[DllImport("ZalleRa.dll", EntryPoint = "DswSetLcd")]
		public static extern int DswSetLcd(ref byte Data);

		[DllImport("ZalleRa.dll", EntryPoint = "DswGetOwner")]
		private static extern int DswGetOwnerDLL(StringBuilder szName, StringBuilder szCompany, StringBuilder szAdd, StringBuilder szWAC, StringBuilder szWPhone, StringBuilder szHAC, StringBuilder szHPhone, StringBuilder szNotes, ref PelrinexEnableByte IDPowerUp, ref PelrinexEnableByte NotesPowerUp);

		[DllImport("ZalleRa.dll", EntryPoint = "DswSetOwner")]
		public static extern int DswSetOwner(string szName, string szCompany, string szAdd, string szWAC, string szWPhone, string szHAC, string szHPhone, string szNotes, ref PelrinexEnableByte IDPowerUp, ref PelrinexEnableByte NotesPowerUp);

		[DllImport("ZalleRa.dll", EntryPoint = "DswGetPowerSave")]
		public static extern int DswGetPowerSave(ref int dwScreenDelay, ref PelrinexEnableInt dwMode, ref int dwBatteryIdleTimeOut, ref int dwWakeUpIdleTimeOut, ref int dwBatteryLow, ref int dwBatteryCritical, ref PelrinexWarningLevel dwWarningLevel);

		[DllImport("ZalleRa.dll", EntryPoint = "DswSetPowerSave")]
		public static extern int DswSetPowerSave(ref int dwScreenDelay, ref PelrinexEnableInt dwMode, ref int dwBatteryIdleTimeOut, ref int dwWakeUpIdleTimeOut, ref int dwBatteryLow, ref int dwBatteryCritical, ref PelrinexWarningLevel dwWarningLevel);

		[DllImport("ZalleRa.dll", EntryPoint = "DswGetPowerStatus")]
		public static extern int DswGetPowerStatus(ref PelrinexEnableByte bACLineStatus, ref byte bBatteryFlag, ref byte bBatteryLifePercent, ref byte bBackupBatteryFlag, ref int dwBatteryLifeTime, ref int dwBatteryFullLifeTime);

		[DllImport("ZalleRa.dll", EntryPoint = "DswGetSerialNumber")]
		private static extern int DswGetSerialNumberDLL(StringBuilder szSerialNumber);

		[DllImport("ZalleRa.dll", EntryPoint = "DswGetShutdownInfo")]
		public static extern int DswGetShutdownInfo(ref PelrinexLastShutdownCode dwLastShutDown, ref int dwShutDownCount);

		/// <summary>
		/// The four IntPtr arguments must point to unmanaged memory that the caller owns. The
		/// DswGetSystemInfo wrapper allocates them and reads back four bytes from each.
		/// </summary>
		[DllImport("ZalleRa.dll", EntryPoint = "DswGetSystemInfo")]
		private static extern int DswGetSystemInfoDLL(ref int dwVerFPGAMajor, ref int dwVerFPGAMinor, StringBuilder szPackBootLoader, StringBuilder szPackWinCE, ref int dwVerKernelCEMajor, ref int dwVerKernelCEMinor, ref int dwBuildNumber, ref int dwTotalPhys, ref int dwAvailPhys, ref int dwStoreSize, ref int dwFreeSize, StringBuilder szExpansionSlot1, StringBuilder szExpansionSlot2, IntPtr dwPackSPL, IntPtr dwPackIPL, IntPtr dwPackNKUser, IntPtr dwPackNKMaint);

		[DllImport("ZalleRa.dll", EntryPoint = "DswGetTaskBar")]
		public static extern int DswGetTaskBar(ref PelrinexEnableInt Show_TaskBar, ref PelrinexEnableInt Show_Date, ref PelrinexEnableInt Show_Time, ref PelrinexEnableInt Show_Key_status);

		[DllImport("ZalleRa.dll", EntryPoint = "DswSetTaskBar")]
		public static extern int DswSetTaskBar(ref PelrinexEnableInt Show_TaskBar, ref PelrinexEnableInt Show_Date, ref PelrinexEnableInt Show_Time, ref PelrinexEnableInt Show_Key_status);

		[DllImport("ZalleRa.dll", EntryPoint = "DswGetTaskManager")]
		public static extern int DswGetTaskManager(ref PelrinexEnableInt Enable, ref PelrinexEnableInt Enable_endtask);

		[DllImport("ZalleRa.dll", EntryPoint = "DswSetTaskManager")]
		public static extern int DswSetTaskManager(ref PelrinexEnableInt Enable, ref PelrinexEnableInt Enable_endtask);

		[DllImport("ZalleRa.dll", EntryPoint = "DswGetVExt")]
		public static extern int DswGetVExt(ref PelrinexLemoByte bLemo, ref byte bEnable);

		[DllImport("ZalleRa.dll", EntryPoint = "DswSetVExt")]
		public static extern int DswSetVExt(ref PelrinexLemoByte bLemo, ref byte bEnable);

		[DllImport("ZalleRa.dll", EntryPoint = "DswSetDefaultValue")]
		public static extern int DswSetDefaultValue(ref int dwData);

		[DllImport("ZalleRa.dll", EntryPoint = "DswSetLedState")]
		public static extern int DswSetLedState(ref int dwData);

		[DllImport("ZalleRa.dll", EntryPoint = "DswShutdownNow")]
		public static extern int DswShutdownNow();

		[DllImport("ZalleRa.dll", EntryPoint = "DswResetNow")]
		public static extern int DswResetNow(ref int dwData);

		/// <summary>
		/// hModule is passed by reference to the native side. The public wrapper takes it by value,
		/// so the caller's variable never sees a value written back.
		/// </summary>
		[DllImport("ZalleRa.dll", EntryPoint = "DswGetCwd")]
		private static extern int DswGetCwdDLL(StringBuilder szPath, ref int hModule);

		[DllImport("ZalleRa.dll", EntryPoint = "DswRegCopyFile")]
		public static extern int DswRegCopyFile(string szPath);

		[DllImport("ZalleRa.dll", EntryPoint = "DswRegRestoreFile")]
		public static extern int DswRegRestoreFile(string szPath);

		[DllImport("ZalleRa.dll", EntryPoint = "DswGetAutoConnect")]
		public static extern int DswGetAutoConnect(ref PelrinexLemoInt Device, ref PelrinexEnableInt State);

		[DllImport("ZalleRa.dll", EntryPoint = "DswSetAutoConnect")]
		public static extern int DswSetAutoConnect(ref PelrinexLemoInt Device, ref PelrinexEnableInt State);

		[DllImport("ZalleRa.dll", EntryPoint = "DswGetFtpServerCfg")]
		private static extern int DswGetFtpServerCfgDLL(StringBuilder szUserName, StringBuilder szPassWord);

		[DllImport("ZalleRa.dll", EntryPoint = "DswSetFtpServerCfg")]
		public static extern int DswSetFtpServerCfg(string szUserName, string szPassWord);

		/// <summary>
		/// Unlike most setters here, DswSetKeyboardState and DswSetTouchPanelState below take the
		/// state by value, so nothing is written back.
		/// </summary>
		[DllImport("ZalleRa.dll", EntryPoint = "DswSetKeyboardState")]
		public static extern int DswSetKeyboardState(PelrinexEnableInt State);

		[DllImport("ZalleRa.dll", EntryPoint = "DswSetTouchPanelState")]
		public static extern int DswSetTouchPanelState(PelrinexEnableInt State);

		[DllImport("ZalleRa.dll", EntryPoint = "DswGetEthCfg")]
		public static extern int DswGetEthCfg(ref PelrinexPowerSave PowerSave, ref PelrinexEnableInt DrvStatus, ref PelrinexEnableInt StatusBar);

		[DllImport("ZalleRa.dll", EntryPoint = "DswSetEthCfg")]
		public static extern int DswSetEthCfg(ref PelrinexPowerSave PowerSave, ref PelrinexEnableInt DrvStatus, ref PelrinexEnableInt StatusBar);

		[DllImport("ZalleRa.dll", EntryPoint = "DswGetEthAutoStart")]
		private static extern int DswGetEthAutoStartDLL(ref PelrinexEnableInt AutoStart, ref int AutoStartDelay, StringBuilder szAutoStartPgm);

		/// <summary>
		/// The auto-start program is passed in as a plain string here. The Get side needs a
		/// StringBuilder wrapper because the DLL writes the path out.
		/// </summary>
		[DllImport("ZalleRa.dll", EntryPoint = "DswSetEthAutoStart")]
		public static extern int DswSetEthAutoStart(ref PelrinexEnableInt AutoStart, ref int AutoStartDelay, string szAutoStartPgm);

		[DllImport("ZalleRa.dll", EntryPoint = "DswGetSerialPins")]
		public static extern int DswGetSerialPins(ref int dwPort, ref int dwPinUse);

		[DllImport("ZalleRa.dll", EntryPoint = "DswSetSerialPins")]
		public static extern int DswSetSerialPins(ref int dwPort, ref int dwPinUse);

		[DllImport("ZalleRa.dll", EntryPoint = "DswGetOverCurrentGfg")]
		public static extern int DswGetOverCurrentGfg(ref PelrinexEnableInt dwPCMCIAMsg, ref PelrinexEnableInt dwVextMsg);

		[DllImport("ZalleRa.dll", EntryPoint = "DswSetOverCurrentCfg")]
		public static extern int DswSetOverCurrentCfg(ref PelrinexEnableInt dwPCMCIAMsg, ref PelrinexEnableInt dwVextMsg);

		[DllImport("ZalleRa.dll", EntryPoint = "DswGetTaskBar2Ex")]
		public static extern int DswGetTaskBar2Ex(ref PelrinexEnableInt TapOnIcon, ref PelrinexEnableInt TapOnBar, ref PelrinexEnableInt TapOnTime, ref PelrinexEnableInt ShowStartButton);

		[DllImport("ZalleRa.dll", EntryPoint = "DswSetTaskBar2Ex")]
		public static extern int DswSetTaskBar2Ex(ref PelrinexEnableInt TapOnIcon, ref PelrinexEnableInt TapOnBar, ref PelrinexEnableInt TapOnTime, ref PelrinexEnableInt ShowStartButton);

		[DllImport("ZalleRa.dll", EntryPoint = "DswGetBayIO")]
		public static extern int DswGetBayIO(ref PelrinexBayIo dwIO, ref int dwVal, ref PelrinexBayIoMode dwMode);

		[DllImport("ZalleRa.dll", EntryPoint = "DswSetBayIO")]
		public static extern int DswSetBayIO(ref PelrinexBayIo dwIO, ref int dwVal, ref PelrinexBayIoMode dwMode);

		/// <summary>
		/// This takes the same arguments as DswGetHardwareConfig plus an Ethernet byte at the end.
		/// </summary>
		[DllImport("ZalleRa.dll", EntryPoint = "DswGetHardwareConfigEx")]
		public static extern int DswGetHardwareConfigEx(ref short ScreenX, ref short ScreenY, ref byte Touch, ref PelrinexCpuSpeed CPUSpeed, ref byte MemSize, ref byte NAND1Size, ref byte NAND2Size, ref PelrinexFlashSize FlashSize, ref byte KeyboardBacklight, ref byte Lemo1, ref byte Lemo2, ref byte IrDA1, ref byte IrDA2, ref byte AudioIn, ref byte PCMCIA1, ref byte PCMCIA2, ref byte Ethernet);

		/// <summary>
		/// This extends the Ex argument list with cradle, bay, laser, keyboard type, CPU revision,
		/// product and compatibility bytes, keeping the shared arguments in the same order.
		/// </summary>
		[DllImport("ZalleRa.dll", EntryPoint = "DswGetHardwareConfigEA")]
		public static extern int DswGetHardwareConfigEA(ref short ScreenX, ref short ScreenY, ref byte Touch, ref PelrinexCpuSpeed CPUSpeed, ref byte MemSize, ref byte NAND1Size, ref byte NAND2Size, ref PelrinexFlashSize FlashSize, ref byte KeyboardBacklight, ref byte Lemo1, ref byte Lemo2, ref byte IrDA1, ref byte IrDA2, ref byte AudioIn, ref byte PCMCIA1, ref byte PCMCIA2, ref byte Ethernet, ref byte Cradle1, ref byte Cradle2, ref byte ExpansionBay, ref byte Laser, ref byte KeyboardType, ref byte CPURev, ref byte Product, ref byte CompatibilityCode);

		/// <summary>
		/// Compared with DswGetOverCurrentGfg, this adds USB, bay and laser message flags after the
		/// PCMCIA and Vext ones.
		/// </summary>
		[DllImport("ZalleRa.dll", EntryPoint = "DswGetOverCurrentGfgEA")]
		public static extern int DswGetOverCurrentGfgEA(ref PelrinexEnableInt dwPCMCIAMsg, ref PelrinexEnableInt dwVextMsg, ref PelrinexEnableInt dwUSBMsg, ref PelrinexEnableInt dwBayMsg, ref PelrinexEnableInt dwLaserMsg);

		[DllImport("ZalleRa.dll", EntryPoint = "DswSetOverCurrentGfgEA")]
		public static extern int DswSetOverCurrentGfgEA(ref PelrinexEnableInt dwPCMCIAMsg, ref PelrinexEnableInt dwVextMsg, ref PelrinexEnableInt dwUSBMsg, ref PelrinexEnableInt dwBayMsg, ref PelrinexEnableInt dwLaserMsg);

		[DllImport("ZalleRa.dll", EntryPoint = "DswGetHeadsetVol")]
		public static extern int DswGetHeadsetVol(ref int dwVal, ref PelrinexVolumeMode dwMode);

		[DllImport("ZalleRa.dll", EntryPoint = "DswSetHeadsetVol")]
		public static extern int DswSetHeadsetVol(ref int dwVal, ref PelrinexVolumeMode dwMode);

		/// <summary>
		/// This takes the same arguments as DswGetPowerSave plus dwEthernetSuspend at the end, and
		/// its Set partner below matches it.
		/// </summary>
		[DllImport("ZalleRa.dll", EntryPoint = "DswGetPowerSaveEx")]
		public static extern int DswGetPowerSaveEx(ref int dwScreenDelay, ref PelrinexEnableInt dwMode, ref int dwBatteryIdleTimeOut, ref int dwWakeUpIdleTimeOut, ref int dwBatteryLow, ref int dwBatteryCritical, ref PelrinexWarningLevel dwWarningLevel, ref int dwEthernetSuspend);

		[DllImport("ZalleRa.dll", EntryPoint = "DswSetPowerSaveEx")]
		public static extern int DswSetPowerSaveEx(ref int dwScreenDelay, ref PelrinexEnableInt dwMode, ref int dwBatteryIdleTimeOut, ref int dwWakeUpIdleTimeOut, ref int dwBatteryLow, ref int dwBatteryCritical, ref PelrinexWarningLevel dwWarningLevel, ref int dwEthernetSuspend);

		/// <summary>
		/// The COM name is written into the caller's StringBuilder, which must hold 50 characters.
		/// </summary>
		[DllImport("ZalleRa.dll", EntryPoint = "DswGetPeripheralCom")]
		public static extern int DswGetPeripheralCom(int dwPort, StringBuilder pszComPort);

		/// <summary>
		/// The constructor is private, so no instances can be created; every member is static or
		/// const.
		/// </summary>
		private ZalleRas()
		{
		}

		//----<< Execution d'un service >>---------
		public static int ZalleRa(ZalleRasCode service, ZalleRaStruct RequestStruct)
		{
			// A non-null request runs through its own Execute with the service code, and that
			// result is returned as is. Only a null request reaches the native call below.
			if (RequestStruct != null)
			{
				return RequestStruct.Execute(service);
			}
			return ZalleRaStruct(service, IntPtr.Zero);
		}

		/// <summary>
		/// On failure the ref strings keep whatever the caller passed in; the native result is
		/// returned either way.
		/// </summary>
		public static int DswGetDeviceName(ref string szName, ref string szDesc)
		{
			int result = 0;
			// Starting each StringBuilder from a string of spaces gives it a capacity of at least
			// that length. The marshaler uses that capacity as the native buffer size: 16
			// characters for the name and 51 for the description.
			StringBuilder name = new StringBuilder(new string(' ', DS_DEVICE_NAME_LENGHT + 1));
			StringBuilder description = new StringBuilder(new string(' ', DS_DEVICE_DESCRIPTION_LENGHT + 1));
			result = DswGetDeviceNameDLL(name, description);
			// The strings are copied out only on success, so a caller cannot receive half-filled
			// or space-filled buffers after an error code.
			if (result == DS_EXECUTION_OK)
			{
				szName = name.ToString();
				szDesc = description.ToString();
			}
			return result;
		}

		public static int DswGetOwner(ref string szName, ref string szCompany, ref string szAdd, ref string szWAC, ref string szWPhone, ref string szHAC, ref string szHPhone, ref string szNotes, ref PelrinexEnableByte IDPowerUp, ref PelrinexEnableByte NotesPowerUp)
		{
			int result = 0;
			// Each owner field gets its own limit plus one for the terminator. For example, notes
			// get 192 + 1 = 193 characters and both area codes get 10 + 1 = 11.
			StringBuilder name = new StringBuilder(new string(' ', DS_MAX_NAME_STRING + 1));
			StringBuilder company = new StringBuilder(new string(' ', DS_MAX_COMPANY_STRING + 1));
			StringBuilder address = new StringBuilder(new string(' ', DS_MAX_ADD_STRING + 1));
			StringBuilder workAreaCode = new StringBuilder(new string(' ', DS_MAX_AC_STRING + 1));
			StringBuilder workPhone = new StringBuilder(new string(' ', DS_MAX_PHONE_STRING + 1));
			StringBuilder homeAreaCode = new StringBuilder(new string(' ', DS_MAX_AC_STRING + 1));
			StringBuilder homePhone = new StringBuilder(new string(' ', DS_MAX_PHONE_STRING + 1));
			StringBuilder notes = new StringBuilder(new string(' ', DS_MAX_NOTES_STRING + 1));
			// The two power-up flags are passed straight through by reference. Unlike the strings,
			// they can change even when the result is an error.
			result = DswGetOwnerDLL(name, company, address, workAreaCode, workPhone, homeAreaCode, homePhone, notes, ref IDPowerUp, ref NotesPowerUp);
			if (result == DS_EXECUTION_OK)
			{
				szName = name.ToString();
				szCompany = company.ToString();
				szAdd = address.ToString();
				szWAC = workAreaCode.ToString();
				szWPhone = workPhone.ToString();
				szHAC = homeAreaCode.ToString();
				szHPhone = homePhone.ToString();
				szNotes = notes.ToString();
			}
			return result;
		}

		public static int DswGetSerialNumber(ref string szSerialNumber)
		{
			int result = 0;
			// The serial number buffer is 16 + 1 = 17 characters.
			StringBuilder serialNumber = new StringBuilder(new string(' ', DS_MAX_SERIAL_NUMBER + 1));
			result = DswGetSerialNumberDLL(serialNumber);
			if (result == DS_EXECUTION_OK)
			{
				szSerialNumber = serialNumber.ToString();
			}
			return result;
		}

		public static int DswGetSystemInfo(ref int dwVerFPGAMajor, ref int dwVerFPGAMinor, ref string szPackBootLoader, ref string szPackWinCE, ref int dwVerKernelCEMajor, ref int dwVerKernelCEMinor, ref int dwBuildNumber, ref int dwTotalPhys, ref int dwAvailPhys, ref int dwStoreSize, ref int dwFreeSize, ref string szExpansionSlot1, ref string szExpansionSlot2, ref byte[] dwPackSPL, ref byte[] dwPackIPL, ref byte[] dwPackNKUser, ref byte[] dwPackNKMaint)
		{
			int result = 0;
			IntPtr packSPL = IntPtr.Zero;
			IntPtr packIPL = IntPtr.Zero;
			IntPtr packNKUser = IntPtr.Zero;
			IntPtr packNKMaint = IntPtr.Zero;
			int packSize = 0;

			//----<< Allocation des tampons des versions de pack >>---------
			packSize = 4;
			// AllocHGlobal returns unmanaged memory that the garbage collector does not track. It
			// must be released with FreeHGlobal, which the finally block below does.
			packSPL = Marshal.AllocHGlobal(packSize);
			packIPL = Marshal.AllocHGlobal(packSize);
			packNKUser = Marshal.AllocHGlobal(packSize);
			packNKMaint = Marshal.AllocHGlobal(packSize);

			// These two buffers use fixed widths of 3 and 4 characters instead of a length
			// constant plus one. The expansion slot buffers use PNPID_MAX (100) as is.
			StringBuilder packBootLoader = new StringBuilder(new string(' ', 3));
			StringBuilder packWinCE = new StringBuilder(new string(' ', 4));
			StringBuilder expansionSlot1 = new StringBuilder(new string(' ', PNPID_MAX));
			StringBuilder expansionSlot2 = new StringBuilder(new string(' ', PNPID_MAX));

			try
			{
				// The scalar ref arguments are written through directly by the DLL, so they can
				// change even when the result is not DS_EXECUTION_OK.
				result = DswGetSystemInfoDLL(ref dwVerFPGAMajor, ref dwVerFPGAMinor, packBootLoader, packWinCE, ref dwVerKernelCEMajor, ref dwVerKernelCEMinor, ref dwBuildNumber, ref dwTotalPhys, ref dwAvailPhys, ref dwStoreSize, ref dwFreeSize, expansionSlot1, expansionSlot2, packSPL, packIPL, packNKUser, packNKMaint);
				if (result == DS_EXECUTION_OK)
				{
					// ToString returns the content up to the terminator written by the DLL, so a
					// shorter pack name or PnP id (an empty slot) comes back as it was written.
					szPackBootLoader = packBootLoader.ToString();
					szPackWinCE = packWinCE.ToString();
					szExpansionSlot1 = expansionSlot1.ToString();
					szExpansionSlot2 = expansionSlot2.ToString();

					//----<< Copie des versions de pack >>---------
					for (int index = 0; index < packSize; index++)
					{
						dwPackSPL[index] = Marshal.ReadByte(packSPL, index);
						dwPackIPL[index] = Marshal.ReadByte(packIPL, index);
						dwPackNKUser[index] = Marshal.ReadByte(packNKUser, index);
						dwPackNKMaint[index] = Marshal.ReadByte(packNKMaint, index);
					}
				}
			}
			finally
			{
				//----<< Liberation des tampons >>---------
				if (packSPL != IntPtr.Zero)
				{
					// Because this is in a finally block, all four blocks are freed on every path
					// that leaves the try: success, an error code, or an exception during the
					// copy.
					Marshal.FreeHGlobal(packSPL);
				}
				if (packIPL != IntPtr.Zero)
				{
					Marshal.FreeHGlobal(packIPL);
				}
				if (packNKUser != IntPtr.Zero)
				{
					Marshal.FreeHGlobal(packNKUser);
				}
				if (packNKMaint != IntPtr.Zero)
				{
					Marshal.FreeHGlobal(packNKMaint);
				}
			}
			// result is returned only after the buffers are freed. On failure the ref strings and
			// the contents of the caller's arrays keep their previous values.
			return result;
		}

		public static int DswGetCwd(ref string szPath, int hModule)
		{
			int result = 0;
			// This buffer is exactly MAX_PATH (260) characters, with no extra character for the
			// terminator.
			StringBuilder path = new StringBuilder(new string(' ', MAX_PATH));
			// The local copy of hModule is passed by reference. Any value the DLL writes into it
			// is discarded when this method returns.
			result = DswGetCwdDLL(path, ref hModule);
			if (result == DS_EXECUTION_OK)
			{
				szPath = path.ToString();
			}
			return result;
		}

		public static int DswGetFtpServerCfg(ref string szUserName, ref string szPassWord)
		{
			int result = 0;
			// The user name and password buffers are each 31 + 1 = 32 characters. The password is
			// returned as plain text in szPassWord.
			StringBuilder userName = new StringBuilder(new string(' ', DS_MAX_FTP_SERVER + 1));
			StringBuilder password = new StringBuilder(new string(' ', DS_MAX_FTP_SERVER + 1));
			result = DswGetFtpServerCfgDLL(userName, password);
			if (result == DS_EXECUTION_OK)
			{
				szUserName = userName.ToString();
				szPassWord = password.ToString();
			}
			return result;
		}

		public static int DswGetEthAutoStart(ref PelrinexEnableInt AutoStart, ref int AutoStartDelay, ref string szAutoStartPgm)
		{
			int result = 0;
			// The program path buffer is MAX_PATH + 1 = 261 characters. AutoStart and
			// AutoStartDelay are written through by reference whatever the result, but the path is
			// copied out only on success.
			StringBuilder autoStartProgram = new StringBuilder(new string(' ', MAX_PATH + 1));
			result = DswGetEthAutoStartDLL(ref AutoStart, ref AutoStartDelay, autoStartProgram);
			if (result == DS_EXECUTION_OK)
			{
				szAutoStartPgm = autoStartProgram.ToString();
			}
			return result;
		}
	}
}
