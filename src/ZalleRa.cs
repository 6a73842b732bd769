using System;
using System.Runtime.InteropServices;

namespace ZalleRa
{
	/// <summary>
	/// Classe de base des structures du ZalleRa
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public abstract class ZalleRaStruct
	{
		/// <summary>
		/// Byte boundary used by AlignStructSize when sizing the hand-built buffers in Blitt.
		/// </summary>
		protected internal const int structByteAlignment = 4;

		internal const uint LMEM_FIXED = 0x0000;
		internal const uint LMEM_MOVEABLE = 0x0002;
		/// <summary>
		/// Blitt allocates with LMEM_ZEROINIT, so every byte not copied stays zero. That also ends
		/// a copied string when it is shorter than its slot.
		/// </summary>
		internal const uint LMEM_ZEROINIT = 0x0040;

		[DllImport("coredll.dll", SetLastError = true)]
		internal extern static IntPtr LocalAlloc(
			uint uFlags,
			uint uBytes
			);

		[DllImport("coredll.dll", SetLastError = true)]
		internal extern static IntPtr LocalFree(
			IntPtr hMem
			);

		[DllImport("coredll.dll", SetLastError = true)]
		internal extern static IntPtr LocalReAlloc(
			IntPtr hMem,
			uint uBytes,
			uint fuFlags
			);

		/// <summary>
		/// Rounds size up to the next multiple of 4. 18728 stays 18728; 138 and 139 become 140.
		/// </summary>
		protected internal int AlignStructSize(int size)
		{
			return ( size + structByteAlignment - 1 ) / structByteAlignment * structByteAlignment;
		}

		/// <summary>
		/// The default hands this object itself to the service, so the declared fields are
		/// marshalled as the native structure. Subclasses holding strings or arrays override this
		/// with their own calls or buffers.
		/// </summary>
		protected internal virtual int Execute( ZalleRasCode service )
		{
			return ZalleRas.ZalleRaStruct( service, this );
		}
	}

	/// <summary>
	/// Informations de version
	/// </summary>
	public sealed class DsVersion
	{
		public int dwMajor = 0;	// Major Version
		public int dwMinor = 0; // Minor Version
	}

	/// <summary>
	/// Informations système.
	/// </summary>
	public sealed class DsSystemInfo : ZalleRaStruct
	{
		public DsVersion VerFPGA		 = new DsVersion(); // Version FPGA
		public string szPackBootLoader	 = ""; // Boot-Loader package version
		public byte[] dwPackSPL			 = new byte[ 4 ];
		public byte[] dwPackIPL			 = new byte[ 4 ];
		public byte[] dwPackNKUser		 = new byte[ 4 ];
		public byte[] dwPackNKMaint		 = new byte[ 4 ];
		public string szPackWinCE		 = ""; // WinCE package version
		public DsVersion VerKernelCE   = new DsVersion(); // WinCE kernel version
		public int dwBuildNumber		 = 0;	// WinCE OS build number
		public int dwTotalPhys		     = 0; // Total physical memory [Kb]
		public int dwAvailPhys		     = 0; // Available physical memory [Kb]
		public int dwStoreSize		     = 0; // Total store size [Kb]
		public int dwFreeSize		     = 0; // Free store size [Kb]
		public string szExpansionSlot1	 = ""; // Expansion Module in slot 1
		public string szExpansionSlot2	 = ""; // Expansion Module in slot 2

		/// <summary>
		/// Only DS_GET_SYSTEM_INFO is handled. Any other code returns 1001 without calling the
		/// service.
		/// </summary>
		protected internal override int Execute(ZalleRasCode service)
		{
			// Every field, including the nested DsVersion members, is passed by ref, so on return
			// they hold whatever the service wrote.
			if( service.Equals( ZalleRasCode.DS_GET_SYSTEM_INFO ) )
				return ZalleRas.DswGetSystemInfo( ref VerFPGA.dwMajor,
												ref VerFPGA.dwMinor,
												ref szPackBootLoader,
												ref szPackWinCE,
												ref VerKernelCE.dwMajor,
												ref VerKernelCE.dwMinor,
												ref dwBuildNumber,
												ref dwTotalPhys,
												ref dwAvailPhys,
												ref dwStoreSize,
												ref dwFreeSize,
												ref szExpansionSlot1,
												ref szExpansionSlot2,
												ref dwPackSPL,
												ref dwPackIPL,
												ref dwPackNKUser,
												ref dwPackNKMaint );
			
			// 1001 is this library's result for a service code the class does not handle.
			return ZalleRas.DS_UNKNOW_SERVICE;
		}

		public int get()
		{
			return Execute( ZalleRasCode.DS_GET_SYSTEM_INFO );
		}
	}

	/// <summary>
	/// Hardware configuration du Pelrinex
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public sealed class DsHardwareConfigEx :  ZalleRaStruct
	{
		// Structure setting
		private int dwSize;

		// Screen parameters
		public short ScreenX;
		public short ScreenY;
		public byte Touch;

		// Processor parameters
		public PelrinexCpuSpeed	CPUSpeed;

		// Memory Info
		public byte MemSize;
		public byte NAND1Size;
		public byte NAND2Size;
		public PelrinexFlashSize FlashSize;

		// Reserved for future use;
		public byte KeyboardBacklight;

		// Option for the base
		public byte Lemo1;            // SERIAL 1, if fitted
		public byte Lemo2;            // SERIAL 2, if fitted
		public byte IrDA1;            // Internal Infrared 1
		public byte IrDA2;            // Internal Infrared 2
		public byte AudioIn;          // Reserved for future use;
		public byte PCMCIA1;          // Internal PCMCIA 1
		public byte PCMCIA2;          // Internal PCMCIA 2
		public byte Ethernet;         // Internal Ethernet chip Base Managime one (Only for clam)s
		public byte Cradle1;          // Reserved for future use;
		public byte Cradle2;          // Reserved for future use;
		public byte ExpansionBay;     // Expansion Bay, if fitted

		// Option for end user units
		public byte Laser;            // Laser Scanner, if fitted
		public byte KeyboardType;     // 0: 40-keys keyboard, 1: 34-key keyboard

		public byte CPURev;           // T8175 Rev B
		
		public PelrinexProduct	Product;

		public byte CompatibilityCode;// Core and bulk manufacturing date code
		public byte Modem;            // Internal Modem

		// Reserved for future use;
		public byte Reserved1;
		public byte Reserved2;
		public byte Reserved3;
		public byte Reserved4;
		public byte Reserved5;
		public byte Reserved6;
		public byte Reserved7;
		public byte Reserved8;
		public byte Reserved9;
		public byte Reserved10;
		public byte Reserved11;

		/// <summary>
		/// Initilaisation. 
		/// </summary>
		public DsHardwareConfigEx()
		{
			// Must run after all fields are declared. The size is taken from this object's
			// marshalled layout, so it follows any field change.
			this.dwSize = Marshal.SizeOf( this );
		}

		public int get()
		{
			return ZalleRas.ZalleRaStruct( ZalleRasCode.DS_GET_HARDWARE_CONFIG, this );
		}
	}

	///	<summary>
	///	Serial number
	///</summary>
	public sealed class DsSerialNumber : ZalleRaStruct
	{
		public string szSerialNumber = "";

		protected internal override int Execute(ZalleRasCode service)
		{
			if( service.Equals(ZalleRasCode.DS_GET_SERIAL_NUMBER))
				return ZalleRas.DswGetSerialNumber( ref szSerialNumber );

			return ZalleRas.DS_UNKNOW_SERVICE;
		}

		public int get()
		{
			return Execute( ZalleRasCode.DS_GET_SERIAL_NUMBER );
		}
	}

	///	<summary>
	///	Hot key
	///</summary>
	public sealed class DsHotKeyEa : ZalleRaStruct
	{
		/// <summary>
		/// Number of fixed 260-character slots in the hot key buffer. UnBlitt always rebuilds
		/// exactly this many strings.
		/// </summary>
		const int DS_HOT_KEY_COUNT_EA = 36;
		public PelrinexEnableInt dwEnableHotKey = PelrinexEnableInt.DS_DISABLE;
		/// <summary>
		/// Entries beyond DS_HOT_KEY_COUNT_EA are ignored by Blitt. A null entry is sent as a
		/// single space.
		/// </summary>
		public string[] szHotKey;

		public DsHotKeyEa()
		{
			szHotKey = new string[DS_HOT_KEY_COUNT_EA];
		}

		/// <summary>
		/// Builds a native buffer, lets the service read or fill it, and copies it back only when
		/// the result is 1000. The finally block frees the buffer on every path, including an
		/// exception in UnBlitt.
		/// </summary>
		protected internal override int Execute(ZalleRasCode service)
		{
			int retval = 0;

			IntPtr ptrStruct = IntPtr.Zero;
			
			try
			{
				ptrStruct = Blitt();
				// 1002 is returned when the buffer cannot be allocated or read back.
				if( ptrStruct == IntPtr.Zero )
					return ZalleRas.DS_INVALID_STRUCTURE_SIZE;

				retval = ZalleRas.ZalleRaStruct( service, ptrStruct );

				// A result other than 1000 leaves the managed fields unchanged and is returned as
				// is.
				if( ( retval == ZalleRas.DS_EXECUTION_OK ) && !UnBlitt( ptrStruct ) ) 
					return ZalleRas.DS_INVALID_STRUCTURE_SIZE;
			}
			finally
			{
				if( ptrStruct != IntPtr.Zero )
					ZalleRaStruct.LocalFree( ptrStruct );
			}

			return retval;
		}

		/// <summary>
		/// Layout of the buffer: a size word, the enable word, then 36 slots of 260 characters
		/// each. With the 2-byte characters of Windows CE, that is 4 + 4 + 36 × 520 = 18728 bytes.
		/// </summary>
		private IntPtr Blitt()
		{

			// Int values used during structure marshalling:
			int size = 0;

			// Pointer values used during structure marshalling:
			IntPtr ptrStruct;
			IntPtr ptr;
			
			size = sizeof( UInt32 ) + sizeof( UInt32 );
			size += DS_HOT_KEY_COUNT_EA * ( Marshal.SystemDefaultCharSize * ZalleRas.MAX_PATH );

			size = AlignStructSize( size );
				
			// Zeroed memory gives each slot its terminating null. It also means unused slots read
			// back as empty strings.
			ptrStruct = LocalAlloc( LMEM_ZEROINIT, (uint) size );
			if( ptrStruct == IntPtr.Zero )
				return IntPtr.Zero;

			// Fill the structure with Int/Double members:
			Marshal.WriteInt32( ptrStruct, size );

			// Pointer arithmetic goes through ToInt64, which holds 32-bit and 64-bit addresses alike.
			ptr = new IntPtr( ptrStruct.ToInt64() + 4 );

			Marshal.WriteInt32( ptr, (int) dwEnableHotKey );

			ptr = new IntPtr( ptr.ToInt64() + 4 );

			for( int i = 0; ( i < DS_HOT_KEY_COUNT_EA) && ( i < szHotKey.GetLength(0) ) ; i++ )
			{
				char[] carry;

				if( szHotKey[i] != null ) 
					carry = szHotKey[i].ToCharArray();
				else 
					carry = " ".ToCharArray();
				
				// Allow truncation.
				Marshal.Copy( carry, 0, ptr, carry.Length < 259 ? carry.Length : 259 );

				// The pointer always advances by a full slot, whatever the length of the string
				// copied.
				ptr = new IntPtr( ptr.ToInt64() + ( Marshal.SystemDefaultCharSize * ZalleRas.MAX_PATH ) );
			}

			return ptrStruct;
		}

		private bool UnBlitt( IntPtr structPtr )
		{
			if( structPtr == IntPtr.Zero )
				return false;
			
			// Skips the size word, which is not read back.
			IntPtr ptr = new IntPtr( structPtr.ToInt64() + 4 );

			// Get Int/Double Values:
			dwEnableHotKey = ( PelrinexEnableInt ) Marshal.ReadInt32( ptr ); 
			
			ptr = new IntPtr( ptr.ToInt64() + 4 );

			szHotKey = new string[DS_HOT_KEY_COUNT_EA];
			for( int i = 0 ; i < DS_HOT_KEY_COUNT_EA ; i++ )
			{
				// Reads up to the first null in the slot. The zeroed 260th character bounds each
				// string inside its slot.
				szHotKey[i] = Marshal.PtrToStringUni( ptr );
				ptr = new IntPtr( ptr.ToInt64() + ( Marshal.SystemDefaultCharSize * ZalleRas.MAX_PATH ) );
			}

			// Success:
			return true;
		}

		public int get()
		{
			return Execute( ZalleRasCode.DS_GET_HOT_KEY );
		}

		public int set()
		{
			return Execute( ZalleRasCode.DS_SET_HOT_KEY );
		}
	}


	/// <summary>
	/// Backlight management
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public sealed class DsBacklight : ZalleRaStruct
	{
		// Structure setting
		private int dwSize;
		public PelrinexEnableByte Screen;
		public PelrinexEnableByte KeyboardTop;
		public PelrinexEnableByte KeyboardBottom;
		public PelrinexEnableByte State;

		public DsBacklight()
		{
			dwSize = Marshal.SizeOf( this );
		}

		public int get()
		{
			return ZalleRas.ZalleRaStruct( ZalleRasCode.DS_GET_BACKLIGHT, this );
		}

		public int set()
		{
			return ZalleRas.ZalleRaStruct( ZalleRasCode.DS_SET_BACKLIGHT, this );
		}
	}

	/// <summary>
	/// Power save setting
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public sealed class DsPowerSave : ZalleRaStruct
	{
		// Structure setting
		private int dwSize;
		public int dwScreenDelay;
		public PelrinexEnableInt dwMode;
		public int dwBatteryIdleTimeOut;
		public int dwWakeUpIdleTimeOut;
		public int dwBatteryLow;
		public int dwBatteryCritical;
		public PelrinexWarningLevel dwWarningLevel;

		public DsPowerSave()
		{
			dwSize = Marshal.SizeOf( this );
		}

		public int get()
		{
			return ZalleRas.ZalleRaStruct( ZalleRasCode.DS_GET_POWER_SAVE, this );
		}

		public int set()
		{
			return ZalleRas.ZalleRaStruct( ZalleRasCode.DS_SET_POWER_SAVE, this );
		}
	}

	/// <summary>
	/// Charge state
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public sealed class DsCharge :  ZalleRaStruct
	{
		// Structure setting
		private int dwSize;
		public PelrinexOnlineByte Chargeur;
		public PelrinexEnableByte ChargeEnable;
		public PelrinexChargeStatus StatusChargeDisable;

		public DsCharge()
		{
			dwSize = Marshal.SizeOf( this );
		}

		public int get()
		{
			return ZalleRas.ZalleRaStruct( ZalleRasCode.DS_GET_CHARGE_STATUS, this );
		}
	}

	/// <summary>
	/// Last shutdown info
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public sealed class DsShutdown : ZalleRaStruct
	{
		// Structure setting
		private int dwSize;
		public PelrinexLastShutdownCode dwLastShutDown;
		public int dwShutDownCount;
		public int dwRebootWatchDog;
		public int dwRebootHard;
		public int dwRebootLowBat;

		public DsShutdown()
		{
			dwSize = Marshal.SizeOf( this );
		}

		public int get()
		{
			return ZalleRas.ZalleRaStruct( ZalleRasCode.DS_GET_SHUTDOWN_INFO, this );
		}
	}

	/// <summary>
	/// Device name
	/// </summary>
	public sealed class DsDeviceName : ZalleRaStruct
	{
		/// <summary>
		/// Character capacity of the name slot, excluding the terminator. The slot itself holds one
		/// more character.
		/// </summary>
		private const int DS_DEVICE_NAME_LENGHT = 15;
		private const int DS_DEVICE_DESCRIPTION_LENGHT = 50;
		public string szName;
		public string szDesc;
		public DsDeviceName()
		{
			szName = "";
			szDesc = "";
		}
		/// <summary>
		/// Same allocate, call, read back and free sequence as DsHotKeyEa.Execute, with the same
		/// 1000 and 1002 meanings.
		/// </summary>
		protected internal override int Execute(ZalleRasCode service)
		{
			int retval = 0;

			IntPtr ptrStruct = IntPtr.Zero;
			
			try
			{
				ptrStruct = Blitt();
				if( ptrStruct == IntPtr.Zero )
					return ZalleRas.DS_INVALID_STRUCTURE_SIZE;

				retval = ZalleRas.ZalleRaStruct( service, ptrStruct );

				if( ( retval == ZalleRas.DS_EXECUTION_OK ) && !UnBlitt( ptrStruct ) ) 
					return ZalleRas.DS_INVALID_STRUCTURE_SIZE;
			}
			finally
			{
				if( ptrStruct != IntPtr.Zero )
					ZalleRaStruct.LocalFree( ptrStruct );
			}

			return retval;
		}

		/// <summary>
		/// Layout of the buffer: a size word, a 16-character name slot, then a 51-character
		/// description slot. On Windows CE that is 4 + 32 + 102 = 138 bytes before alignment.
		/// </summary>
		private IntPtr Blitt()
		{

			// Int values used during structure marshalling:
			int size = 0;

			// Pointer values used during structure marshalling:
			IntPtr ptrStruct;
			IntPtr ptr;
			
			size = sizeof( UInt32 );
			size += Marshal.SystemDefaultCharSize * ( DS_DEVICE_NAME_LENGHT + 1 );
			size += Marshal.SystemDefaultCharSize * ( DS_DEVICE_DESCRIPTION_LENGHT + 1 );

			size = AlignStructSize( size );
			
			ptrStruct = LocalAlloc( LMEM_ZEROINIT, (uint) size );
			if( ptrStruct == IntPtr.Zero )
				return IntPtr.Zero;

			// Fill the structure with Int/Double members:
			Marshal.WriteInt32( ptrStruct, size );

			ptr = new IntPtr( ptrStruct.ToInt64() + 4 );
			
			// ToCharArray throws if szName has been set to null. The constructor starts both
			// strings as empty.
			char[] carry = szName.ToCharArray();
			// Allow truncation.
			Marshal.Copy( carry, 0, ptr, carry.Length < DS_DEVICE_NAME_LENGHT ? carry.Length : DS_DEVICE_NAME_LENGHT );
			
			ptr = new IntPtr( ptr.ToInt64() + ( Marshal.SystemDefaultCharSize * ( DS_DEVICE_NAME_LENGHT + 1 ) ) );

			char[] carry2 = szDesc.ToCharArray();
			// Allow truncation.
			Marshal.Copy( carry2, 0, ptr, carry2.Length < DS_DEVICE_DESCRIPTION_LENGHT ? carry2.Length : DS_DEVICE_DESCRIPTION_LENGHT );
			
			ptr = new IntPtr( ptr.ToInt64() + ( Marshal.SystemDefaultCharSize * ( DS_DEVICE_DESCRIPTION_LENGHT + 1 ) ) );

			return ptrStruct;
		}

		private bool UnBlitt( IntPtr structPtr )
		{
			if( structPtr == IntPtr.Zero )
				return false;
			
			// The description offset must match the name slot width used in Blitt. Change both
			// together.
			IntPtr ptr = new IntPtr( structPtr.ToInt64() + 4 );

			// Get Int/Double Values:
			szName = Marshal.PtrToStringUni( ptr );
			ptr = new IntPtr( ptr.ToInt64() + ( Marshal.SystemDefaultCharSize * ( DS_DEVICE_NAME_LENGHT + 1 ) ) );
			szDesc = Marshal.PtrToStringUni( ptr );
			
			// Success:
			return true;
		}

		public int get()
		{
			return Execute( ZalleRasCode.DS_GET_DEVICE_NAME );
		}

		public int set()
		{
			return Execute( ZalleRasCode.DS_SET_DEVICE_NAME );
		}
	}

	/// <summary>
	/// Power status
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public sealed class DsPowerStatus :  ZalleRaStruct
	{
		// Structure setting
		private int dwSize;
		public PelrinexOnlineByte bACLineStatus;
		public byte bBatteryFlag;
		public byte bBatteryLifePercent;
		public byte bBackupBatteryFlag;
		public int dwBatteryLifeTime;
		public int dwBatteryFullLifeTime;


		public DsPowerStatus()
		{
			dwSize = Marshal.SizeOf( this );
		}

		public int get()
		{
			return ZalleRas.ZalleRaStruct( ZalleRasCode.DS_GET_POWER_STATUS, this );
		}
	}

	/// <summary>
	/// External power manager
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public sealed class DsVExt :  ZalleRaStruct
	{
		// Structure setting
		private int dwSize;
		public PelrinexLemoByte bLemo; 
		public byte bEnable;

		public DsVExt()
		{
			dwSize = Marshal.SizeOf( this );
		}

		public int get()
		{
			return ZalleRas.ZalleRaStruct( ZalleRasCode.DS_GET_V_EXT, this );
		}

		public int set()
		{
			return ZalleRas.ZalleRaStruct( ZalleRasCode.DS_SET_V_EXT, this );
		}
	}

	/// <summary>
	/// Keyboard
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public sealed class DsKeyboardEx : ZalleRaStruct
	{
		// Structure setting
		private int dwSize;
		public int EnableCharacterRepeat;        // 0 == disable, 1 == enable
		public int dwRepeatDelay;                // number of millisecond 
		public int dwRepeatRate;                 // number of char/second
		public int EnableUsInternational;        // Enable US international keyboard

		public DsKeyboardEx()
		{
			dwSize = Marshal.SizeOf( this );
		}

		public int get()
		{
			return ZalleRas.ZalleRaStruct( ZalleRasCode.DS_GET_KEYBOARD, this );
		}

		public int set()
		{
			return ZalleRas.ZalleRaStruct( ZalleRasCode.DS_SET_KEYBOARD, this );
		}
	}

	/// <summary>
	/// Task bar
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public sealed class DsTaskBar : ZalleRaStruct
	{
		// Structure setting
		private int dwSize;
		public PelrinexEnableInt Show_TaskBar;
		public PelrinexEnableInt Show_Date;
		public PelrinexEnableInt Show_Time;
		public PelrinexEnableInt Show_Key_status;

		public DsTaskBar()
		{
			dwSize = Marshal.SizeOf( this );
		}

		public int get()
		{
			return ZalleRas.ZalleRaStruct( ZalleRasCode.DS_GET_TASK_BAR, this );
		}
	}

	/// <summary>
	/// Task manager
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public sealed class DsTaskManager :  ZalleRaStruct
	{
		// Structure setting
		private int dwSize;
		public PelrinexEnableInt Enable;
		public PelrinexEnableInt Enable_endtask;
	
		public DsTaskManager()
		{
			dwSize = Marshal.SizeOf( this );
		}

		public int get()
		{
			return ZalleRas.ZalleRaStruct( ZalleRasCode.DS_GET_TASK_MANAGER, this );
		}

		public int set()
		{
			return ZalleRas.ZalleRaStruct( ZalleRasCode.DS_SET_TASK_MANAGER, this );
		}
	}

	/// <summary>
	/// fonction d'acces a la zallera. A ne pas utilisé il faudra passer par la fonction DswGetFileVersion
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public class _DsFileVersion :  ZalleRaStruct
	{
		// Structure setting
		private int dwSize;
		/// <summary>
		/// Native pointer to the file name. It is set through the string argument of get, not by
		/// callers.
		/// </summary>
		public IntPtr lpFileName;
		public short ver1;
		public short ver2;
		public short ver3;
		public short ver4;

		/// <summary>
		/// The size includes the pointer field, so it depends on the platform's pointer size.
		/// </summary>
		public _DsFileVersion()
		{
			dwSize = Marshal.SizeOf( this );
		}

		/// <summary>
		/// The name is passed separately in the string parameter. The remaining string parameters
		/// are null.
		/// </summary>
		public int get( string str )
		{
			return ZalleRas.ZalleRaStruct(
				ZalleRasCode.DS_GET_FILE_VERSION, this, str, null, null, null );
		}
	}

	/// <summary>
	/// File version
	/// </summary>
	public sealed class DsFileVersion :  ZalleRaStruct
	{
		_DsFileVersion fv;

		public string lpFileName;
		public short ver1;
		public short ver2;
		public short ver3;
		public short ver4;

		public DsFileVersion()
		{
			lpFileName = "";
			fv = new _DsFileVersion();
		}

		/// <summary>
		/// Only DS_GET_FILE_VERSION is handled. Any other code gives 1001.
		/// </summary>
		protected internal override int Execute(ZalleRasCode service)
		{
			if( service.Equals(ZalleRasCode.DS_GET_FILE_VERSION))
				return ZalleRas.DswGetFileVersion( lpFileName, ref ver1, ref ver2, ref ver3, ref ver4 );

			return ZalleRas.DS_UNKNOW_SERVICE;
		}

		/// <summary>
		/// The result of fv.get is discarded. Only the DswGetFileVersion result is returned, and
		/// only that call fills ver1 to ver4.
		/// </summary>
		public int get()
		{
			fv.get( lpFileName);

			return Execute( ZalleRasCode.DS_GET_FILE_VERSION );
		}
	}

	/// <summary>
	/// fonction d'acces a la zallera
	/// </summary>
	/// <remarks>
	/// The function is not supported. Do not overload
	/// </remarks>
	public sealed class DsCwd : ZalleRaStruct
	{
		public int hModule;
		public string szPath;

		public DsCwd()
		{
			szPath = "";
		}

		/// <summary>
		/// Same allocate, call, read back and free sequence as the other buffer-based classes.
		/// </summary>
		protected internal override int Execute(ZalleRasCode service)
		{
			int retval = 0;

			IntPtr ptrStruct = IntPtr.Zero;
			
			try
			{
				ptrStruct = Blitt();
				if( ptrStruct == IntPtr.Zero )
					return ZalleRas.DS_INVALID_STRUCTURE_SIZE;

				retval = ZalleRas.ZalleRaStruct( service, ptrStruct );

				if( ( retval == ZalleRas.DS_EXECUTION_OK ) && !UnBlitt( ptrStruct ) ) 
					return ZalleRas.DS_INVALID_STRUCTURE_SIZE;
			}
			finally
			{
				if( ptrStruct != IntPtr.Zero )
					ZalleRaStruct.LocalFree( ptrStruct );
			}

			return retval;
		}

		/// <summary>
		/// Layout of the buffer: a size word, hModule, then a 260-character path. On Windows CE
		/// that is 8 + 520 = 528 bytes.
		/// </summary>
		private IntPtr Blitt()
		{
			// Int values used during structure marshalling:
			int size = 0;

			// Pointer values used during structure marshalling:
			IntPtr ptrStruct;
			IntPtr ptr;

			// Get the raw size of the structure:
			size = sizeof( UInt32 ) + sizeof( UInt32 );
			size += Marshal.SystemDefaultCharSize * ZalleRas.MAX_PATH;
			

			size = AlignStructSize( size );
			
			ptrStruct = LocalAlloc( LMEM_ZEROINIT, (uint) size );
			if( ptrStruct == IntPtr.Zero )
				return IntPtr.Zero;

			// Fill the structure with Int/Double members:
			Marshal.WriteInt32( ptrStruct, size );

			ptr = new IntPtr( ptrStruct.ToInt64() + 4 );
			
			Marshal.WriteInt32( ptr, hModule );
			
			ptr = new IntPtr( ptr.ToInt64() + 4 );

			// An empty path is replaced by 259 spaces before copying. Because this changes the
			// szPath field itself, it lasts until UnBlitt overwrites it.
			if( szPath == "" )
				szPath = new string( ' ', 259 );

			char[] carry = szPath.ToCharArray();
			// Allow truncation.
			Marshal.Copy( carry, 0, ptr, carry.Length < 259 ? carry.Length : 259 );

			return ptrStruct;
		}

		private bool UnBlitt( IntPtr structPtr )
		{

			if( structPtr == IntPtr.Zero )
				return false;
			// Skips both the size word and hModule. hModule is not read back.
			IntPtr ptr = new IntPtr( structPtr.ToInt64() + 4 + 4 );

			szPath = Marshal.PtrToStringUni( ptr );
			// Success:
			return true;
		}

		public int get()
		{
			return Execute( ZalleRasCode.DS_GET_CWD );
		}
	}

	/// <summary>
	/// Ethernet configuration
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public sealed class DsEthCfg :  ZalleRaStruct
	{
		// Structure setting
		private int dwSize;
		public PelrinexPowerSave dwPowerSave;
		public PelrinexEnableInt dwDrvStatus;
		public PelrinexEnableInt dwStatusBar;

		public DsEthCfg()
		{
			dwSize = Marshal.SizeOf( this );
		}

		public int get()
		{
			return ZalleRas.ZalleRaStruct( ZalleRasCode.DS_GET_ETH_CFG, this );
		}

		public int set()
		{
			return ZalleRas.ZalleRaStruct( ZalleRasCode.DS_SET_ETH_CFG, this );
		}
	}

	/// <summary>
	/// Ethernet autostart
	/// </summary>
	public sealed class DsEthAutoStart : ZalleRaStruct
	{
		public PelrinexEnableInt	dwAutoStart ;
		public int dwAutoStartDelay;

		public string szAutoStartPgm;

		public DsEthAutoStart()
		{
			szAutoStartPgm = "";
		}

		/// <summary>
		/// Only the get and set codes are handled. Any other code gives 1001.
		/// </summary>
		protected internal override int Execute(ZalleRasCode service)
		{
			if( service.Equals(ZalleRasCode.DS_GET_ETH_AUTO_START) )
				return ZalleRas.DswGetEthAutoStart( ref dwAutoStart, ref dwAutoStartDelay, ref szAutoStartPgm );
			if( service.Equals(ZalleRasCode.DS_SET_ETH_AUTO_START) )
			{
				// The program name is cut to 260 characters before the set call, and the field
				// keeps the shortened value.
				if ( szAutoStartPgm.Length > ZalleRas.MAX_PATH )
					szAutoStartPgm = szAutoStartPgm.Substring( 0, ZalleRas.MAX_PATH );
				return ZalleRas.DswSetEthAutoStart( ref dwAutoStart, ref dwAutoStartDelay, szAutoStartPgm );
			}
			return ZalleRas.DS_UNKNOW_SERVICE;
		}

		public int get()
		{
			return Execute( ZalleRasCode.DS_GET_ETH_AUTO_START );
		}

		public int set()
		{
			return Execute( ZalleRasCode.DS_SET_ETH_AUTO_START );
		}
	}

	/// <summary>
	/// Pcmcia state (on/off) - X4
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public sealed class DsPcmciaOnOff :  ZalleRaStruct
	{
		// Structure setting
		private int dwSize;
		public PCMCIA_SLOT dwSlot;
		public int dwOnOff;

		public DsPcmciaOnOff()
		{
			dwSize = Marshal.SizeOf( this );
		}

		public int get()
		{
			return ZalleRas.ZalleRaStruct( ZalleRasCode.DS_GET_PCMCIA_ON_OFF, this );
		}

		public int set()
		{
			return ZalleRas.ZalleRaStruct( ZalleRasCode.DS_SET_PCMCIA_ON_OFF, this );
		}
	}

	/// <summary>
	/// BlueTooth state (on/off)
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public sealed class DsBlueToothOnOff : ZalleRaStruct
	{
		// Structure setting
		private int dwSize;
		public int dwOnOff;

		public DsBlueToothOnOff()
		{
			dwSize = Marshal.SizeOf( this );
		}

		public int get()
		{
			return ZalleRas.ZalleRaStruct( ZalleRasCode.DS_GET_BLUETOOTH_ON_OFF, this );
		}

		public int set()
		{
			return ZalleRas.ZalleRaStruct( ZalleRasCode.DS_SET_BLUETOOTH_ON_OFF, this );
		}
	}

	/// <summary>
	/// fonction d'acces a la zallera
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public class DsUchar :  ZalleRaStruct
	{
		// Structure setting
		private int dwSize;
		public byte Data;

		public DsUchar()
		{
			dwSize = Marshal.SizeOf( this );
		}

		protected internal int GetSet(ZalleRasCode service)
		{
			return ZalleRas.ZalleRaStruct( service, this );
		}
	}

	/// <summary>
	/// fonction d'acces a la zallera
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public class DsDword :  ZalleRaStruct
	{
		// Structure setting
		private int dwSize;
		public int dwData;

		public DsDword()
		{
			dwSize = Marshal.SizeOf( this );
		}

		protected internal int GetSet(ZalleRasCode service)
		{
			return ZalleRas.ZalleRaStruct( service, this );
		}
	}

	/// <summary>
	/// fonction d'acces a la zallera
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public class DsState :  ZalleRaStruct
	{
		// Structure setting
		private int dwSize;
		public PelrinexEnableInt State;

		public DsState()
		{
			dwSize = Marshal.SizeOf( this );
		}

		protected internal int GetSet(ZalleRasCode service)
		{
			return ZalleRas.ZalleRaStruct( service, this );
		}
	}

	/// <summary>
	/// fonction d'acces a la zallera
	/// </summary>
	public sealed class DsPath : ZalleRaStruct
	{
		public string szPath;

		/// <summary>
		/// Only DS_REG_COPY_FILE and DS_REG_RESTORE_FILE are handled. Any other code gives 1001.
		/// </summary>
		protected internal override int Execute(ZalleRasCode service)
		{
			if ( service.Equals(ZalleRasCode.DS_REG_COPY_FILE ))
				return ZalleRas.DswRegCopyFile( szPath );

			if ( service.Equals( ZalleRasCode.DS_REG_RESTORE_FILE ) )
				return ZalleRas.DswRegRestoreFile( szPath );

			return ZalleRas.DS_UNKNOW_SERVICE;
		}
	}

	/// <summary>
	/// LCD
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public sealed class DsLcd : DsUchar
	{
		public int get()
		{
			return base.GetSet( ZalleRasCode.DS_GET_LCD );
		}

		public int set()
		{
			return base.GetSet( ZalleRasCode.DS_SET_LCD );
		}
	}

    /// <summary>
    /// CPU Clock
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public sealed class DsCpuClock : DsDword
    {
        public int get()
        {
            return base.GetSet(ZalleRasCode.DS_GET_CPU_CLOCK);
        }
    }

	/// <summary>
	///	OS del
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public sealed class DsClearObjectStore : DsDword
	{
		/// <summary>
		/// The value in dwData is sent along with DS_CLEAR_OBJ_STORE.
		/// </summary>
		public int set()
		{
			return GetSet( ZalleRasCode.DS_CLEAR_OBJ_STORE );
		}
	}

	/// <summary>
	/// Soft Reset
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public sealed class DsResetNow : DsDword
	{
		/// <summary>
		/// The value in dwData is sent along with DS_RESET_NOW.
		/// </summary>
		public int set()
		{
			return GetSet( ZalleRasCode.DS_RESET_NOW );
		}
	}

	/// <summary>
	/// fonction d'accès a la zallera.
	/// </summary>
	/// <remarks>
	/// Ne pas utilisé il faudra passer par la fonction get de la classe DsPeripheralCom
	/// </remarks>
	[StructLayout(LayoutKind.Sequential)]
	public class _DsPeripheralCom :  ZalleRaStruct
	{
		private int dwSize;
		public PelrinexPeripheralCom dwPort;
		/// <summary>
		/// Holds a native buffer of 50 characters, 100 bytes on Windows CE. The service writes the
		/// port string into it. The buffer lives as long as this object and is freed only by the
		/// finalizer.
		/// </summary>
		public IntPtr Ptr;

		public _DsPeripheralCom()
		{
			// The buffer is allocated before dwSize is computed, and it is not zeroed here. get
			// clears its start before each call.
			Ptr = Marshal.AllocHGlobal( Marshal.SystemDefaultCharSize * 50 );
			dwSize = Marshal.SizeOf( this );
		}

		~_DsPeripheralCom()
		{
			Marshal.FreeHGlobal( Ptr );
		}

		/// <summary>
		/// The result always starts from an empty string. If the service writes nothing, the
		/// cleared first word makes the read-back empty.
		/// </summary>
		public int get( ref string str )
		{
			str = "";
			// Zeroing the first 4 bytes clears the first two characters, so a stale string is
			// never returned.
			Marshal.WriteInt32( Ptr, 0 );
			// This uses ZalleRas.ZalleRa, not ZalleRaStruct like the other classes.
			int retval = ZalleRas.ZalleRa( ZalleRasCode.DS_GET_PERIPHERAL_COM, this );
			str += Marshal.PtrToStringUni( Ptr );
			return retval;
		}
	}

	/// <summary>
	/// Port com value for barcode
	/// </summary>
	public class DsPeripheralCom : ZalleRaStruct
	{
		_DsPeripheralCom dsPCOM;
		public PelrinexPeripheralCom dwPort;
		public string pszComPort;

		public DsPeripheralCom()
		{
			pszComPort = "";
			dsPCOM = new _DsPeripheralCom();
		}

		public int get()
		{
			// The port is copied into the inner object on every call, so changing dwPort between
			// calls takes effect.
			dsPCOM.dwPort = dwPort;
			return dsPCOM.get( ref pszComPort );
		}
	}

    /// <summary>
    /// Bayio
    /// </summary>
    public enum PelrinexBayIo
    {
        /// <summary>
        /// DIO1
        /// </summary>
        DS_BAYIO1 = 1,
        /// <summary>
        /// DIO2
        /// </summary>
        DS_BAYIO2 = 2,
        /// <summary>
        /// DIO3
        /// </summary>
        DS_BAYIO3 = 3,
        /// <summary>
        /// DIO4
        /// </summary>
        DS_BAYIO4 = 4,
        /// <summary>
        /// AIN1
        /// </summary>
        DS_BAYAD1 = 5		// Config X4 et Xn (ID-NEO)
    }

    /// <summary>
    /// BayIo mode.
    /// </summary>
    public enum PelrinexBayIoMode
    {
        /// <summary>
        /// DIO1..4
        /// </summary>
        DS_BAYIO_STATE = 0,
        /// <summary>
        /// Direction & Mode
        /// </summary>
        DS_BAYIO_DIR = 1
    }

    /// <summary>
    /// Charge status.
    /// </summary>
    public enum PelrinexChargeStatus : byte
    {
        /// <summary>
        /// 1
        /// </summary>
        DS_CHARGE_DISABLE_BY_USER = 0x01,
        /// <summary>
        /// 2
        /// </summary>
        DS_CHARGE_DISABLE_OVER_TEMP = 0x02
    }

    /// <summary>
    /// Cpu speed
    /// </summary>
    public enum PelrinexCpuSpeed
    {
        /// <summary>
        /// 133Mhz
        /// </summary>
        DS_CPU_133 = 133,
        /// <summary>
        /// 190Mhz
        /// </summary>
        DS_CPU_190 = 190,
        /// <summary>
        /// 206Mhz
        /// </summary>
        DS_CPU_206 = 206,
        /// <summary>
        /// 400MHZ.
        /// </summary>
        DS_CPU_400 = 4
    }

    /// <summary>
    /// Enable/disable.
    /// </summary>
    public enum PelrinexEnableByte : byte
    {
        /// <summary>
        /// 0
        /// </summary>
        DS_DISABLE = 0,
        /// <summary>
        /// 1
        /// </summary>
        DS_ENABLE = 1
    }

    /// <summary>
    /// Enable/disable.
    /// </summary>
    public enum PelrinexEnableInt
    {
        /// <summary>
        /// 0
        /// </summary>
        DS_DISABLE = 0,
        /// <summary>
        /// 1
        /// </summary>
        DS_ENABLE = 1
    }

    /// <summary>
    /// Flash size
    /// </summary>
    public enum PelrinexFlashSize : byte
    {
        /// <summary>
        /// 512KB
        /// </summary>
        DS_FLASH_512K = 0,
        /// <summary>
        /// 8MB
        /// </summary>
        DS_FLASH_8M = 1,
        /// <summary>
        /// 128KB
        /// </summary>
        DS_FLASH_128K = 2,
        /// <summary>
        /// Not present.
        /// </summary>
        DS_FLASH_NOT_PRESENT = 3
    }

    /// <summary>
    /// IrDa port
    /// </summary>
    public enum PelrinexIrdaPort
    {
        /// <summary>
        /// IrDa Front (Seuls les XW, XP ont un module IrDa this)
        /// </summary>
        DS_IRDA1 = 4,
        /// <summary>
        /// IrDa Back (Seuls les XP ont un module IrDa this)
        /// </summary>
        /// <remarks>
        /// IrDa Back (Seuls les XP ont un module IrDa this)
        /// </remarks>
        DS_IRDA2 = 5
    }

    /// <summary>
    /// Last shutdown code
    /// </summary>
    public enum PelrinexLastShutdownCode
    {
        /// <summary>
        /// Low battery
        /// </summary>
        DS_VDD_FAULT = 0x20,
        /// <summary>
        /// Critical battery, 64
        /// </summary>
        /// <remarks>
        /// Critical battery, 64
        /// </remarks>
        DS_BATT_FAULT = 0x40,

        /// <summary>
        /// Hard reset, 1
        /// </summary>
        DS_HARDWARE_RESET = 0x0001,
        /// <summary>
        /// Soft reset.
        /// </summary>
        /// <remarks>
        /// Soft reset,  2
        /// </remarks>
        /// <!--Soft reset,  2-->
        DS_SOFTWARE_RESET = 0x0002,
        /// <summary>
        /// Watchdog reset, 4
        /// </summary>
        DS_WATCHDOG_RESET = 0x0004,

        /// <summary>
        /// 8
        /// </summary>
        DS_SLEEP_MODE_RESET = 0x0008
    }

    /// <summary>
    /// Lemo port for byte params
    /// </summary>
    public enum PelrinexLemoByte : byte
    {
        /// <summary>
        /// LEMO 1
        /// </summary>
        DS_LEMO1 = 1,
        /// <summary>
        /// LEMO 2
        /// </summary>
        DS_LEMO2 = 2,
        /// <summary>
        /// SERIAL 1
        /// </summary>
        DS_SERIAL1 = 1,
        /// <summary>
        /// SERIAL 2
        /// </summary>
        DS_SERIAL2 = 2,
        /// <summary>
        /// 3V
        /// </summary>
        DS_BAY3V = 4,
        /// <summary>
        /// 5V
        /// </summary>
        DS_BAY5V = 5
    }

    /// <summary>
    /// Lemo port for integer params
    /// </summary>
    public enum PelrinexLemoInt
    {
        /// <summary>
        /// LEMO 1
        /// </summary>
        DS_LEMO1 = 1,
        /// <summary>
        /// LEMO 2
        /// </summary>
        DS_LEMO2 = 2,
        /// <summary>
        /// SERIAL 1
        /// </summary>
        DS_SERIAL1 = 1,
        /// <summary>
        /// SERIAL 2
        /// </summary>
        DS_SERIAL2 = 2,
        /// <summary>
        /// 3V
        /// </summary>
        DS_BAY3V = 4,
        /// <summary>
        /// 5V
        /// </summary>
        DS_BAY5V = 5
    }

    /// <summary>
    /// Light Autoadjust mode
    /// </summary>
    public enum PelrinexLightAutoAdjustment
    {
        /// <summary>
        /// 0
        /// </summary>
        DS_ALWAYS_OFF = 0,		/* always off   */
        /// <summary>
        /// 1
        /// </summary>
        DS_ALWAYS_ON = 1,		/* always on    */
        /// <summary>
        /// 2
        /// </summary>
        DS_AUTOMATIC = 2		/* automatic    */
    }

    /// <summary>
    /// Online/Offline.
    /// </summary>
    public enum PelrinexOnlineByte : byte
    {
        /// <summary>
        /// 0
        /// </summary>
        DS_OFFLINE = 0,		// on battery
        /// <summary>
        /// 1
        /// </summary>
        DS_ONLINE = 1		// on charging station
    }

    /// <summary>
    /// Peripheral Com
    /// </summary>
    public enum PelrinexPeripheralCom
    {
        /// <summary>
        /// 1
        /// </summary>
        DS_LEMO1 = 1,
        /// <summary>
        /// 2
        /// </summary>
        DS_LEMO2 = 2,
        /// <summary>
        /// 3
        /// </summary>
        DS_BAY1 = 3,
        /// <summary>
        /// 4
        /// </summary>
        DS_BAY2 = 4,
        /// <summary>
        /// 5
        /// </summary>
        DS_LASER = 5,
        /// <summary>
        /// 6
        /// </summary>
        DS_IMAGER = 6,
        /// <summary>
        /// 7
        /// </summary>
        DS_IRDA = 7,
        /// <summary>
        /// 8
        /// </summary>
        DS_GPS = 8,
        /// <summary>
        /// 9
        /// </summary>
        DS_RFID = 9,
        /// <summary>
        /// 10
        /// </summary>
        DS_FINGERPRINT = 10,
        /// <summary>
        /// 11
        /// </summary>
        DS_BUILTINBT = 11,
        /// <summary>
        /// 12
        /// </summary>
        DS_MODULEHR = 12,
        /// <summary>
        /// 13
        /// </summary>
        DS_CRADLE0 = 13,
        /// <summary>
        /// 14
        /// </summary>
        DS_CRADLE1 = 14,
        /// <summary>
        /// 15
        /// </summary>
        DS_CRADLE2 = 15,
        /// <summary>
        /// 16
        /// </summary>
        DS_CRADLE3 = 16,
        /// <summary>
        /// 17
        /// </summary>
        DS_MAGSTRIPE = 17
    }

    /// <summary>
    /// Powersave strategy
    /// </summary>
    public enum PelrinexPowerSave
    {
        /// <summary>
        /// Off
        /// </summary>
        DS_ETH_ALWAY_OFF = 0,
        /// <summary>
        /// Auto
        /// </summary>
        DS_ETH_AC_ONLINE = 1,
        /// <summary>
        /// Cable detection.
        /// </summary>
        DS_ETH_DETECT = 2,
        /// <summary>
        /// Always on.
        /// </summary>
        DS_ETH_ALWAY_ON = 3
    }

    /// <summary>
    /// Product
    /// </summary>
    public enum PelrinexProduct : byte
    {
        /// <summary>
        /// 000..049
        /// </summary>
        DS_PRODUCT_DO = 0,		// 000..049   BASE
        /// <summary>
        /// 050..099
        /// </summary>
        DS_PRODUCT_DZ = 1,		// 050..099
        /// <summary>
        /// 100..149
        /// </summary>
        DS_PRODUCT_EA = 2,		// 100..149   EDGE
        /// <summary>
        /// 150..199
        /// </summary>
        DS_PRODUCT_EX = 3,		// 150..199
        /// <summary>
        /// 200..249
        /// </summary>
        DS_PRODUCT_ES = 4,		// 200..249   XSCALE
        /// <summary>
        /// 250..299
        /// </summary>
        DS_PRODUCT_FB = 5,		// 250..299   FUEL
        /// <summary>
        /// 300..349
        /// </summary>
        DS_PRODUCT_FM = 6,		// 300..349
        /// <summary>
        /// 350..399
        /// </summary>
        DS_PRODUCT_FW = 7,		// 350..399
        /// <summary>
        /// 400..449
        /// </summary>
        DS_PRODUCT_GE = 8,		// 400..449
        /// <summary>
        /// 450..499
        /// </summary>
        DS_PRODUCT_GF = 9,		// 450..499
        /// <summary>
        /// Falls outside the 0 to 9 product range listed above.
        /// </summary>
        DS_PRODUCT_NOT_DEFINE = 99
    }
}
