/*
 * Stand-in for the terminal's system service DLL, ZalleRa.dll: a simulated terminal, so that the
 * library runs off the terminal. Built by stubs.targets with the machine's cc as ZalleRa.dll.so.
 *
 * Its one state is the key=value list of stubs/ZalleRa.ini (or of the file that ZALLERA_INI
 * names), read at the first call: every get reads it, every set writes it, whatever the path.
 * Structures arrive as the library's classes lay them out: the size word, then the fields at
 * their natural alignment. Strings through the Dsw* functions are UTF-8; the buffers that the
 * classes build hold UTF-16.
 */
#include <iconv.h>
#include <stdarg.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>

enum
{
	DS_EXECUTION_OK = 1000, DS_UNKNOW_SERVICE = 1001, DS_INVALID_STRUCTURE_SIZE = 1002,
	DS_ERROR = 1003, DS_INVALID_PARAMETER = 1004, DS_INVALID_PASSWORD = 1006, DS_INVALID_FILENAME = 1007
};

enum
{
	DS_SOFTWARE_RESET = 2
};

enum
{
	DS_GET_HARDWARE_CONFIG = 4, DS_GET_HOT_KEY = 5, DS_SET_HOT_KEY = 6, DS_GET_BACKLIGHT = 11,
	DS_SET_BACKLIGHT = 12, DS_GET_POWER_SAVE = 16, DS_SET_POWER_SAVE = 17, DS_GET_CHARGE_STATUS = 18,
	DS_GET_SHUTDOWN_INFO = 20, DS_GET_CPU_CLOCK = 21, DS_GET_DEVICE_NAME = 23, DS_SET_DEVICE_NAME = 24,
	DS_GET_POWER_STATUS = 27, DS_GET_V_EXT = 28, DS_SET_V_EXT = 29, DS_GET_KEYBOARD = 33, DS_SET_KEYBOARD = 34,
	DS_SHUTDOWN_NOW = 40, DS_GET_FILE_VERSION = 41, DS_GET_TASK_BAR = 50, DS_GET_TASK_MANAGER = 52, DS_SET_TASK_MANAGER = 53,
	DS_CLEAR_OBJ_STORE = 59, DS_GET_LCD = 61, DS_SET_LCD = 62, DS_SET_DEFAULT_VALUE = 63, DS_RESET_NOW = 64,
	DS_GET_CWD = 65, DS_GET_ETH_CFG = 77, DS_SET_ETH_CFG = 78, DS_SET_DEFAULT_REGISTRY = 93,
	DS_FLUSH_NAND_CACHE = 310, DS_SET_PCMCIA_ON_OFF = 325, DS_GET_PCMCIA_ON_OFF = 326, DS_GET_BLUETOOTH_ON_OFF = 329,
	DS_SET_BLUETOOTH_ON_OFF = 330, DS_GET_PERIPHERAL_COM = 331
};

/* The buffers that DsHotKeyEa and DsDeviceName build: 2-byte characters. */
typedef struct
{
	int size, enable;
	uint16_t key[36][260];
} HotKeys;

typedef struct
{
	int size;
	uint16_t name[16], description[51];
} DeviceName;

/* The buffer that DsCwd builds: 2-byte characters. */
typedef struct
{
	int size, module;
	uint16_t path[260];
} Cwd;

/*----<< State >>---------*/

/* A key of the ini file, its value now and its starting value; setting is 1 under [settings]. */
typedef struct
{
	char *key, *value, *start;
	int setting;
} Entry;

static Entry *table;
static int entries = -1;

static void load(void)
{
	const char *path = getenv("ZALLERA_INI");
	FILE *file = fopen(path ? path : INI_PATH, "r");
	char line[1024];
	int setting = 0;

	entries = 0;
	if (!file)
	{
		fprintf(stderr, "ZalleRa stand-in: cannot read %s\n", path ? path : INI_PATH);
		return;
	}
	while (fgets(line, sizeof line, file))
	{
		char *equal = strchr(line, '=');

		line[strcspn(line, "\r\n")] = 0;
		if (line[0] == '[')
			setting = !strcmp(line, "[settings]");
		if (line[0] == ';' || !equal)
			continue;
		*equal = 0;
		table = realloc(table, (entries + 1) * sizeof *table);
		table[entries++] = (Entry){ strdup(line), strdup(equal + 1), strdup(equal + 1), setting };
	}
	fclose(file);
}

static Entry *find(const char *key)
{
	if (entries < 0)
		load();
	for (int i = 0; i < entries; i++)
		if (!strcmp(table[i].key, key))
			return &table[i];
	return NULL;
}

static const char *text(const char *key)
{
	Entry *entry = find(key);

	return entry ? entry->value : "";
}

static int number(const char *key)
{
	return (int)strtol(text(key), NULL, 10);
}

static void put(const char *key, const char *value)
{
	Entry *entry = find(key);

	if (!entry)
	{
		table = realloc(table, (entries + 1) * sizeof *table);
		entry = &table[entries++];
		*entry = (Entry){ strdup(key), strdup(""), strdup(""), 1 };
	}
	free(entry->value);
	entry->value = strdup(value ? value : "");
}

static void put_number(const char *key, int value)
{
	char digits[16];

	snprintf(digits, sizeof digits, "%d", value);
	put(key, digits);
}

/* Copies at most max characters of a UTF-8 value into a caller's buffer, and the terminator. */
static void copy_out(char *buffer, const char *value, int max)
{
	int characters = 0;

	for (; *value; value++)
	{
		if ((*value & 0xC0) != 0x80 && characters++ == max)
			break;
		*buffer++ = *value;
	}
	*buffer = 0;
}

/* Converts between the state's UTF-8 and the UTF-16 of the classes' buffers, cut to fit in size bytes. */
static void convert(const char *to, const char *from, const void *in, size_t length, void *out, size_t size)
{
	iconv_t converter = iconv_open(to, from);
	char *input = (char *)in, *output = out;
	size_t room = size - 2;

	iconv(converter, &input, &length, &output, &room);
	iconv_close(converter);
	output[0] = output[1] = 0;
}

static void copy_out_utf16(uint16_t *buffer, const char *value, int characters)
{
	convert("UTF-16LE", "UTF-8", value, strlen(value), buffer, 2 * characters);
}

static void put_utf16(const char *key, const uint16_t *buffer, int characters)
{
	char value[1024];
	int length = 0;

	while (length < characters && buffer[length])
		length++;
	convert("UTF-8", "UTF-16LE", buffer, 2 * length, value, sizeof value);
	put(key, value);
}

/*----<< Fields >>---------*/

/* A key holding #n stands for one per port, slot or device: #n is the value of the nth field. */
static const char *expand(const char *key, const int *values)
{
	static char name[64];
	char *end = name;

	for (; *key; key++)
		if (key[0] == '#')
			end += sprintf(end, "%d", values[*++key - '0']);
		else
			*end++ = *key;
	*end = 0;
	return name;
}

/*
 * A set stores the fields behind the pointers under their keys, a get fills them from there; each
 * field has the width that format gives it: b a byte, h a short, i an int. A field without a key
 * is only read, as a port number. A key that the state does not hold is a port it does not know.
 */
static int fields(int set, const char *format, const char *const *keys, void **pointers)
{
	int values[40], count = (int)strlen(format), i;

	for (i = 0; i < count; i++)
		values[i] = format[i] == 'b' ? *(uint8_t *)pointers[i]
			: format[i] == 'h' ? *(short *)pointers[i] : *(int *)pointers[i];
	for (i = 0; i < count; i++)
		if (keys[i] && !find(expand(keys[i], values)))
			return DS_INVALID_PARAMETER;
	for (i = 0; i < count; i++)
	{
		if (!keys[i])
			continue;
		if (set)
			put_number(expand(keys[i], values), values[i]);
		else if (format[i] == 'b')
			*(uint8_t *)pointers[i] = (uint8_t)number(expand(keys[i], values));
		else if (format[i] == 'h')
			*(short *)pointers[i] = (short)number(expand(keys[i], values));
		else
			*(int *)pointers[i] = number(expand(keys[i], values));
	}
	return DS_EXECUTION_OK;
}

/* The fields of the static functions, one pointer each. */
static int references(int set, const char *format, const char *const *keys, ...)
{
	void *pointers[40];
	va_list list;

	va_start(list, keys);
	for (int i = 0; format[i]; i++)
		pointers[i] = va_arg(list, void *);
	va_end(list);
	return fields(set, format, keys, pointers);
}

/* Places the fields of format (p a pointer) after the size word; answers the size of the whole. */
static int place(void *structure, const char *format, void **pointers)
{
	int offset = 4, alignment = 4, width;

	for (int i = 0; format[i]; i++)
	{
		width = format[i] == 'b' ? 1 : format[i] == 'h' ? 2 : format[i] == 'p' ? (int)sizeof(void *) : 4;
		offset = (offset + width - 1) / width * width;
		pointers[i] = (char *)structure + offset;
		offset += width;
		if (width > alignment)
			alignment = width;
	}
	return (offset + alignment - 1) / alignment * alignment;
}

/* A structure of the classes: missing, or with a size word other than its size, it is refused. */
static int sized(void *structure, int size)
{
	if (!structure)
		return DS_INVALID_PARAMETER;
	if (*(int *)structure != size)
		return DS_INVALID_STRUCTURE_SIZE;
	return DS_EXECUTION_OK;
}

static int checked(void *structure, const char *format, void **pointers)
{
	return sized(structure, structure ? place(structure, format, pointers) : 0);
}

static int structure(int set, void *structure, const char *format, const char *const *keys)
{
	void *pointers[40];
	int result = checked(structure, format, pointers);

	return result != DS_EXECUTION_OK ? result : fields(set, format, keys, pointers);
}

/*----<< Keys >>---------*/

static const char *const BACKLIGHT[] = { "backlight.screen", "backlight.keyboardtop", "backlight.keyboardbottom", "backlight.state" };
static const char *const HARDWARE[] = { "hw.screen.x", "hw.screen.y", "hw.touch", "hw.cpu", "hw.memory", "hw.nand1", "hw.nand2", "hw.flash", "hw.keyboardbacklight", "hw.lemo1", "hw.lemo2", "hw.irda1", "hw.irda2", "hw.audioin", "hw.pcmcia1", "hw.pcmcia2", "hw.ethernet", "hw.cradle1", "hw.cradle2", "hw.expansionbay", "hw.laser", "hw.keyboardtype", "hw.cpurev", "hw.product", "hw.compatibility", "hw.modem", NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL };
static const char *const CHARGE[] = { "charge.charger", "charge.enable", "charge.disabled" };
static const char *const SHUTDOWN[] = { "shutdown.last", "shutdown.count", "shutdown.watchdog", "shutdown.hard", "shutdown.lowbattery" };
static const char *const POWER_STATUS[] = { "power.acline", "power.batteryflag", "power.batterypercent", "power.backupflag", "power.batterylife", "power.batteryfulllife" };
static const char *const CPU_CLOCK[] = { "hw.cpu" };
static const char *const POWER_SAVE[] = { "powersave.screendelay", "powersave.mode", "powersave.batteryidle", "powersave.wakeupidle", "powersave.batterylow", "powersave.batterycritical", "powersave.warning", "powersave.ethernetsuspend" };
static const char *const V_EXT[] = { NULL, "vext.#0" };
static const char *const KEYBOARD[] = { "keyboard.repeat", "keyboard.delay", "keyboard.rate", "keyboard.usinternational" };
static const char *const KEYBOARD_STATE[] = { "keyboard.state" };
static const char *const TASK_BAR[] = { "taskbar.show", "taskbar.date", "taskbar.time", "taskbar.keystatus" };
static const char *const TASK_BAR_2[] = { "taskbar.taponicon", "taskbar.taponbar", "taskbar.tapontime", "taskbar.startbutton" };
static const char *const TASK_MANAGER[] = { "taskmanager.enable", "taskmanager.endtask" };
static const char *const ETHERNET[] = { "ethernet.powersave", "ethernet.driver", "ethernet.statusbar" };
static const char *const AUTO_START[] = { "ethernet.autostart", "ethernet.autostartdelay" };
static const char *const PCMCIA[] = { NULL, "pcmcia.#0" };
static const char *const BLUETOOTH[] = { "bluetooth" };
static const char *const LCD[] = { "lcd" };
static const char *const OWNER_POWER_UP[] = { "owner.idpowerup", "owner.notespowerup" };
static const char *const IR_PORT[] = { NULL, "irda.#0.maxspeed", "irda.#0.actualspeed" };
static const char *const AUTO_CONNECT[] = { NULL, "autoconnect.#0" };
static const char *const TOUCH_PANEL[] = { "touchpanel" };
static const char *const SERIAL_PINS[] = { NULL, "serialpins.#0" };
static const char *const OVER_CURRENT[] = { "overcurrent.pcmcia", "overcurrent.vext", "overcurrent.usb", "overcurrent.bay", "overcurrent.laser" };
static const char *const BAY_IO[] = { NULL, "bayio.#0.#2", NULL };
static const char *const HEADSET[] = { "headset.#1", NULL };
static const char *const LED[] = { "led" };
static const char *const SYSTEM_INFO[] = { "info.fpga.major", "info.fpga.minor", "info.kernel.major", "info.kernel.minor", "info.build", "info.memory.total", "info.memory.available", "info.store.size", "info.store.free" };

/*----<< Actions >>---------*/

/* Reads the file's own version resource: the fixed file information block, signature 0xFEEF04BD,
 * then the structure version and the file version's high and low words. */
static int file_version(const char *name, short *ver1, short *ver2, short *ver3, short *ver4)
{
	FILE *file = name ? fopen(name, "rb") : NULL;
	uint32_t word, words[3];
	int result = DS_ERROR;

	if (!file)
		return DS_INVALID_FILENAME;
	while (fread(&word, sizeof word, 1, file) == 1)
		if (word == 0xFEEF04BD && fread(words, sizeof word, 3, file) == 3)
		{
			*ver1 = (short)(words[1] >> 16);
			*ver2 = (short)words[1];
			*ver3 = (short)(words[2] >> 16);
			*ver4 = (short)words[2];
			result = DS_EXECUTION_OK;
			break;
		}
	if (ferror(file))
		result = DS_INVALID_FILENAME;
	fclose(file);
	return result;
}

/* A reset now sets the last shutdown code; a reset or a shut down counts one more shutdown. */
static int shutdown_now(int reset)
{
	if (reset)
		put_number("shutdown.last", DS_SOFTWARE_RESET);
	put_number("shutdown.count", number("shutdown.count") + 1);
	return DS_EXECUTION_OK;
}

/* Factory defaults: every key of [settings] goes back to its starting value. */
static int set_default_value(void)
{
	if (entries < 0)
		load();
	for (int i = 0; i < entries; i++)
		if (table[i].setting)
		{
			free(table[i].value);
			table[i].value = strdup(table[i].start);
		}
	return DS_EXECUTION_OK;
}

/* An upgrade file is copied or restored at the next boot: it must exist now. */
static int upgrade_file(const char *path)
{
	return path && !access(path, F_OK) ? DS_EXECUTION_OK : DS_INVALID_FILENAME;
}

/* The process's working directory stands for the terminal's current directory. */
static const char *current_directory(void)
{
	static char path[1024];

	return getcwd(path, sizeof path) ? path : "";
}

/* The COM name of a peripheral port, NULL for a port that the terminal does not know. */
static const char *peripheral_com(int port)
{
	Entry *entry = find(expand("com.#0", &port));

	return entry ? entry->value : NULL;
}

static int hot_keys(int set, HotKeys *keys)
{
	char key[16];
	int result = sized(keys, sizeof *keys);

	if (result != DS_EXECUTION_OK)
		return result;
	if (set)
		put_number("hotkey.enable", keys->enable);
	else
		keys->enable = number("hotkey.enable");
	for (int i = 0; i < 36; i++)
	{
		snprintf(key, sizeof key, "hotkey.%d", i + 1);
		if (set)
			put_utf16(key, keys->key[i], 260);
		else
			copy_out_utf16(keys->key[i], text(key), 260);
	}
	return DS_EXECUTION_OK;
}

static int device_name(int set, DeviceName *name)
{
	int result = sized(name, sizeof *name);

	if (result != DS_EXECUTION_OK)
		return result;
	if (set)
	{
		put_utf16("device.name", name->name, 16);
		put_utf16("device.description", name->description, 51);
	}
	else
	{
		copy_out_utf16(name->name, text("device.name"), 16);
		copy_out_utf16(name->description, text("device.description"), 51);
	}
	return DS_EXECUTION_OK;
}

/*----<< Entry points >>---------*/

int ZalleRa(int service, void *request)
{
	void *pointers[40];
	int result;
	const char *name;

	switch (service)
	{
	case DS_GET_HARDWARE_CONFIG:
		return structure(0, request, "hhbibbbbbbbbbbbbbbbbbbbbbbbbbbbbbbbbb", HARDWARE);
	case DS_GET_HOT_KEY:
	case DS_SET_HOT_KEY:
		return hot_keys(service == DS_SET_HOT_KEY, request);
	case DS_GET_POWER_SAVE:
	case DS_SET_POWER_SAVE:
		return structure(service == DS_SET_POWER_SAVE, request, "iiiiiii", POWER_SAVE);
	case DS_GET_DEVICE_NAME:
	case DS_SET_DEVICE_NAME:
		return device_name(service == DS_SET_DEVICE_NAME, request);
	case DS_GET_V_EXT:
	case DS_SET_V_EXT:
		return structure(service == DS_SET_V_EXT, request, "bb", V_EXT);
	case DS_GET_KEYBOARD:
	case DS_SET_KEYBOARD:
		return structure(service == DS_SET_KEYBOARD, request, "iiii", KEYBOARD);
	case DS_GET_TASK_BAR:
		return structure(0, request, "iiii", TASK_BAR);
	case DS_GET_TASK_MANAGER:
	case DS_SET_TASK_MANAGER:
		return structure(service == DS_SET_TASK_MANAGER, request, "ii", TASK_MANAGER);
	case DS_GET_ETH_CFG:
	case DS_SET_ETH_CFG:
		return structure(service == DS_SET_ETH_CFG, request, "iii", ETHERNET);
	case DS_GET_PCMCIA_ON_OFF:
	case DS_SET_PCMCIA_ON_OFF:
		return structure(service == DS_SET_PCMCIA_ON_OFF, request, "ii", PCMCIA);
	case DS_GET_BLUETOOTH_ON_OFF:
	case DS_SET_BLUETOOTH_ON_OFF:
		return structure(service == DS_SET_BLUETOOTH_ON_OFF, request, "i", BLUETOOTH);
	case DS_GET_LCD:
	case DS_SET_LCD:
		return structure(service == DS_SET_LCD, request, "b", LCD);
	case DS_CLEAR_OBJ_STORE:
		if ((result = checked(request, "i", pointers)) == DS_EXECUTION_OK)
			put("info.store.free", text("info.store.size"));
		return result;
	case DS_RESET_NOW:
		return (result = checked(request, "i", pointers)) == DS_EXECUTION_OK ? shutdown_now(1) : result;
	case DS_SHUTDOWN_NOW:
		return shutdown_now(0);
	case DS_SET_DEFAULT_VALUE:
		return set_default_value();
	case DS_SET_DEFAULT_REGISTRY:
	case DS_FLUSH_NAND_CACHE:
		return DS_EXECUTION_OK;
	case DS_GET_CHARGE_STATUS:
		return structure(0, request, "bbb", CHARGE);
	case DS_GET_SHUTDOWN_INFO:
		return structure(0, request, "iiiii", SHUTDOWN);
	case DS_GET_CPU_CLOCK:
		return structure(0, request, "i", CPU_CLOCK);
	case DS_GET_POWER_STATUS:
		return structure(0, request, "bbbbii", POWER_STATUS);
	case DS_GET_CWD:
		if ((result = sized(request, sizeof(Cwd))) == DS_EXECUTION_OK)
			copy_out_utf16(((Cwd *)request)->path, current_directory(), 260);
		return result;
	case DS_GET_PERIPHERAL_COM:
		if ((result = checked(request, "ip", pointers)) != DS_EXECUTION_OK)
			return result;
		if (!(name = peripheral_com(*(int *)pointers[0])))
			return DS_INVALID_PARAMETER;
		copy_out_utf16(*(uint16_t **)pointers[1], name, 50);
		return DS_EXECUTION_OK;
	case DS_GET_BACKLIGHT:
	case DS_SET_BACKLIGHT:
		return structure(service == DS_SET_BACKLIGHT, request, "bbbb", BACKLIGHT);
	}
	return DS_UNKNOW_SERVICE;
}

/* The library sends only the file version this way, the file's name in the first string. */
int ZalleRaStr(int service, void *request, const char *string0, const char *string1, const char *string2, const char *string3)
{
	void *pointers[5];
	int result;

	if (service != DS_GET_FILE_VERSION)
		return DS_UNKNOW_SERVICE;
	if ((result = checked(request, "phhhh", pointers)) != DS_EXECUTION_OK)
		return result;
	return file_version(string0, pointers[1], pointers[2], pointers[3], pointers[4]);
}

int DswGetSerialNumber(char *serial)
{
	copy_out(serial, text("serial"), 16);
	return DS_EXECUTION_OK;
}

/* The pack versions are four bytes each, written in the ini as 1.2.3.4. */
static void pack(uint8_t *bytes, const char *key)
{
	sscanf(text(key), "%hhu.%hhu.%hhu.%hhu", &bytes[0], &bytes[1], &bytes[2], &bytes[3]);
}

int DswGetSystemInfo(int *fpgaMajor, int *fpgaMinor, char *bootLoader, char *winCE, int *kernelMajor, int *kernelMinor, int *build, int *totalPhys, int *availPhys, int *storeSize, int *freeSize, char *slot1, char *slot2, uint8_t *spl, uint8_t *ipl, uint8_t *nkUser, uint8_t *nkMaint)
{
	copy_out(bootLoader, text("info.pack.bootloader"), 3);
	copy_out(winCE, text("info.pack.wince"), 4);
	copy_out(slot1, text("info.slot1"), 99);
	copy_out(slot2, text("info.slot2"), 99);
	pack(spl, "info.pack.spl");
	pack(ipl, "info.pack.ipl");
	pack(nkUser, "info.pack.nkuser");
	pack(nkMaint, "info.pack.nkmaint");
	return references(0, "iiiiiiiii", SYSTEM_INFO, fpgaMajor, fpgaMinor, kernelMajor, kernelMinor, build, totalPhys, availPhys, storeSize, freeSize);
}

int DswGetBacklight(uint8_t *screen, uint8_t *keyboardTop, uint8_t *keyboardBottom, uint8_t *state)
{
	return references(0, "bbbb", BACKLIGHT, screen, keyboardTop, keyboardBottom, state);
}

int DswSetBacklight(uint8_t *screen, uint8_t *keyboardTop, uint8_t *keyboardBottom, uint8_t *state)
{
	return references(1, "bbbb", BACKLIGHT, screen, keyboardTop, keyboardBottom, state);
}

int DswGetHardwareConfig(short *screenX, short *screenY, uint8_t *touch, int *cpuSpeed, uint8_t *memSize, uint8_t *nand1Size, uint8_t *nand2Size, uint8_t *flashSize, uint8_t *keyboardBacklight, uint8_t *lemo1, uint8_t *lemo2, uint8_t *irDA1, uint8_t *irDA2, uint8_t *audioIn, uint8_t *pcmcia1, uint8_t *pcmcia2)
{
	return references(0, "hhbibbbbbbbbbbbb", HARDWARE, screenX, screenY, touch, cpuSpeed, memSize, nand1Size, nand2Size, flashSize, keyboardBacklight, lemo1, lemo2, irDA1, irDA2, audioIn, pcmcia1, pcmcia2);
}

int DswGetHardwareConfigEx(short *screenX, short *screenY, uint8_t *touch, int *cpuSpeed, uint8_t *memSize, uint8_t *nand1Size, uint8_t *nand2Size, uint8_t *flashSize, uint8_t *keyboardBacklight, uint8_t *lemo1, uint8_t *lemo2, uint8_t *irDA1, uint8_t *irDA2, uint8_t *audioIn, uint8_t *pcmcia1, uint8_t *pcmcia2, uint8_t *ethernet)
{
	return references(0, "hhbibbbbbbbbbbbbb", HARDWARE, screenX, screenY, touch, cpuSpeed, memSize, nand1Size, nand2Size, flashSize, keyboardBacklight, lemo1, lemo2, irDA1, irDA2, audioIn, pcmcia1, pcmcia2, ethernet);
}

int DswGetHardwareConfigEA(short *screenX, short *screenY, uint8_t *touch, int *cpuSpeed, uint8_t *memSize, uint8_t *nand1Size, uint8_t *nand2Size, uint8_t *flashSize, uint8_t *keyboardBacklight, uint8_t *lemo1, uint8_t *lemo2, uint8_t *irDA1, uint8_t *irDA2, uint8_t *audioIn, uint8_t *pcmcia1, uint8_t *pcmcia2, uint8_t *ethernet, uint8_t *cradle1, uint8_t *cradle2, uint8_t *expansionBay, uint8_t *laser, uint8_t *keyboardType, uint8_t *cpuRev, uint8_t *product, uint8_t *compatibilityCode)
{
	return references(0, "hhbibbbbbbbbbbbbbbbbbbbbb", HARDWARE, screenX, screenY, touch, cpuSpeed, memSize, nand1Size, nand2Size, flashSize, keyboardBacklight, lemo1, lemo2, irDA1, irDA2, audioIn, pcmcia1, pcmcia2, ethernet, cradle1, cradle2, expansionBay, laser, keyboardType, cpuRev, product, compatibilityCode);
}

int DswGetChargeStatus(uint8_t *charger, uint8_t *chargeEnable, uint8_t *statusChargeDisable)
{
	return references(0, "bbb", CHARGE, charger, chargeEnable, statusChargeDisable);
}

int DswSetChargeStatus(uint8_t *charger, uint8_t *chargeEnable, uint8_t *statusChargeDisable)
{
	return references(1, "bbb", CHARGE, charger, chargeEnable, statusChargeDisable);
}

int DswGetShutdownInfo(int *lastShutDown, int *shutDownCount)
{
	return references(0, "ii", SHUTDOWN, lastShutDown, shutDownCount);
}

int DswGetPowerStatus(uint8_t *acLineStatus, uint8_t *batteryFlag, uint8_t *batteryLifePercent, uint8_t *backupBatteryFlag, int *batteryLifeTime, int *batteryFullLifeTime)
{
	return references(0, "bbbbii", POWER_STATUS, acLineStatus, batteryFlag, batteryLifePercent, backupBatteryFlag, batteryLifeTime, batteryFullLifeTime);
}

int DswGetCpuClock(int *cpuSpeed)
{
	return references(0, "i", CPU_CLOCK, cpuSpeed);
}

int DswGetFileVersion(const char *fileName, short *ver1, short *ver2, short *ver3, short *ver4)
{
	return file_version(fileName, ver1, ver2, ver3, ver4);
}

int DswGetCwd(char *path, int *module)
{
	copy_out(path, current_directory(), 259);
	return DS_EXECUTION_OK;
}

int DswGetPeripheralCom(int port, char *comPort)
{
	const char *name = peripheral_com(port);

	if (!name)
		return DS_INVALID_PARAMETER;
	copy_out(comPort, name, 49);
	return DS_EXECUTION_OK;
}

int DswChkPassword(const char *password)
{
	return password && !strcmp(password, text("password")) ? DS_EXECUTION_OK : DS_INVALID_PASSWORD;
}

int DswGetPowerSave(int *screenDelay, int *mode, int *batteryIdleTimeOut, int *wakeUpIdleTimeOut, int *batteryLow, int *batteryCritical, int *warningLevel)
{
	return references(0, "iiiiiii", POWER_SAVE, screenDelay, mode, batteryIdleTimeOut, wakeUpIdleTimeOut, batteryLow, batteryCritical, warningLevel);
}

int DswSetPowerSave(int *screenDelay, int *mode, int *batteryIdleTimeOut, int *wakeUpIdleTimeOut, int *batteryLow, int *batteryCritical, int *warningLevel)
{
	return references(1, "iiiiiii", POWER_SAVE, screenDelay, mode, batteryIdleTimeOut, wakeUpIdleTimeOut, batteryLow, batteryCritical, warningLevel);
}

int DswGetPowerSaveEx(int *screenDelay, int *mode, int *batteryIdleTimeOut, int *wakeUpIdleTimeOut, int *batteryLow, int *batteryCritical, int *warningLevel, int *ethernetSuspend)
{
	return references(0, "iiiiiiii", POWER_SAVE, screenDelay, mode, batteryIdleTimeOut, wakeUpIdleTimeOut, batteryLow, batteryCritical, warningLevel, ethernetSuspend);
}

int DswSetPowerSaveEx(int *screenDelay, int *mode, int *batteryIdleTimeOut, int *wakeUpIdleTimeOut, int *batteryLow, int *batteryCritical, int *warningLevel, int *ethernetSuspend)
{
	return references(1, "iiiiiiii", POWER_SAVE, screenDelay, mode, batteryIdleTimeOut, wakeUpIdleTimeOut, batteryLow, batteryCritical, warningLevel, ethernetSuspend);
}

int DswGetDeviceName(char *name, char *description)
{
	copy_out(name, text("device.name"), 15);
	copy_out(description, text("device.description"), 50);
	return DS_EXECUTION_OK;
}

int DswSetDeviceName(const char *name, const char *description)
{
	put("device.name", name);
	put("device.description", description);
	return DS_EXECUTION_OK;
}

int DswGetVExt(uint8_t *lemo, uint8_t *enable)
{
	return references(0, "bb", V_EXT, lemo, enable);
}

int DswSetVExt(uint8_t *lemo, uint8_t *enable)
{
	return references(1, "bb", V_EXT, lemo, enable);
}

int DswGetKeyboard(int *enableCharacterRepeat, int *repeatDelay, int *repeatRate)
{
	return references(0, "iii", KEYBOARD, enableCharacterRepeat, repeatDelay, repeatRate);
}

int DswSetKeyboard(int *enableCharacterRepeat, int *repeatDelay, int *repeatRate)
{
	return references(1, "iii", KEYBOARD, enableCharacterRepeat, repeatDelay, repeatRate);
}

int DswSetKeyboardState(int state)
{
	return references(1, "i", KEYBOARD_STATE, &state);
}

int DswGetTaskBar(int *showTaskBar, int *showDate, int *showTime, int *showKeyStatus)
{
	return references(0, "iiii", TASK_BAR, showTaskBar, showDate, showTime, showKeyStatus);
}

int DswSetTaskBar(int *showTaskBar, int *showDate, int *showTime, int *showKeyStatus)
{
	return references(1, "iiii", TASK_BAR, showTaskBar, showDate, showTime, showKeyStatus);
}

int DswGetTaskBar2Ex(int *tapOnIcon, int *tapOnBar, int *tapOnTime, int *showStartButton)
{
	return references(0, "iiii", TASK_BAR_2, tapOnIcon, tapOnBar, tapOnTime, showStartButton);
}

int DswSetTaskBar2Ex(int *tapOnIcon, int *tapOnBar, int *tapOnTime, int *showStartButton)
{
	return references(1, "iiii", TASK_BAR_2, tapOnIcon, tapOnBar, tapOnTime, showStartButton);
}

int DswGetTaskManager(int *enable, int *enableEndTask)
{
	return references(0, "ii", TASK_MANAGER, enable, enableEndTask);
}

int DswSetTaskManager(int *enable, int *enableEndTask)
{
	return references(1, "ii", TASK_MANAGER, enable, enableEndTask);
}

int DswGetEthCfg(int *powerSave, int *driverStatus, int *statusBar)
{
	return references(0, "iii", ETHERNET, powerSave, driverStatus, statusBar);
}

int DswSetEthCfg(int *powerSave, int *driverStatus, int *statusBar)
{
	return references(1, "iii", ETHERNET, powerSave, driverStatus, statusBar);
}

int DswGetEthAutoStart(int *autoStart, int *autoStartDelay, char *program)
{
	copy_out(program, text("ethernet.autostartprogram"), 260);
	return references(0, "ii", AUTO_START, autoStart, autoStartDelay);
}

int DswSetEthAutoStart(int *autoStart, int *autoStartDelay, const char *program)
{
	put("ethernet.autostartprogram", program);
	return references(1, "ii", AUTO_START, autoStart, autoStartDelay);
}

int DswGetLcd(uint8_t *data)
{
	return references(0, "b", LCD, data);
}

int DswSetLcd(uint8_t *data)
{
	return references(1, "b", LCD, data);
}

int DswSetDefaultValue(int *data)
{
	return set_default_value();
}

int DswResetNow(int *data)
{
	return shutdown_now(1);
}

int DswShutdownNow(void)
{
	return shutdown_now(0);
}

int DswRegCopyFile(const char *path)
{
	return upgrade_file(path);
}

int DswRegRestoreFile(const char *path)
{
	return upgrade_file(path);
}

int DswSetLedState(int *data)
{
	return references(1, "i", LED, data);
}

int DswGetOwner(char *name, char *company, char *address, char *workAreaCode, char *workPhone, char *homeAreaCode, char *homePhone, char *notes, uint8_t *idPowerUp, uint8_t *notesPowerUp)
{
	copy_out(name, text("owner.name"), 32);
	copy_out(company, text("owner.company"), 32);
	copy_out(address, text("owner.address"), 128);
	copy_out(workAreaCode, text("owner.workareacode"), 10);
	copy_out(workPhone, text("owner.workphone"), 24);
	copy_out(homeAreaCode, text("owner.homeareacode"), 10);
	copy_out(homePhone, text("owner.homephone"), 24);
	copy_out(notes, text("owner.notes"), 192);
	return references(0, "bb", OWNER_POWER_UP, idPowerUp, notesPowerUp);
}

int DswSetOwner(const char *name, const char *company, const char *address, const char *workAreaCode, const char *workPhone, const char *homeAreaCode, const char *homePhone, const char *notes, uint8_t *idPowerUp, uint8_t *notesPowerUp)
{
	put("owner.name", name);
	put("owner.company", company);
	put("owner.address", address);
	put("owner.workareacode", workAreaCode);
	put("owner.workphone", workPhone);
	put("owner.homeareacode", homeAreaCode);
	put("owner.homephone", homePhone);
	put("owner.notes", notes);
	return references(1, "bb", OWNER_POWER_UP, idPowerUp, notesPowerUp);
}

int DswGetIrPort(int *port, int *maxSpeed, int *actualSpeed)
{
	return references(0, "iii", IR_PORT, port, maxSpeed, actualSpeed);
}

int DswSetIrPort(int *port, int *maxSpeed, int *actualSpeed)
{
	return references(1, "iii", IR_PORT, port, maxSpeed, actualSpeed);
}

int DswGetAutoConnect(int *device, int *state)
{
	return references(0, "ii", AUTO_CONNECT, device, state);
}

int DswSetAutoConnect(int *device, int *state)
{
	return references(1, "ii", AUTO_CONNECT, device, state);
}

int DswGetFtpServerCfg(char *userName, char *password)
{
	copy_out(userName, text("ftp.username"), 31);
	copy_out(password, text("ftp.password"), 31);
	return DS_EXECUTION_OK;
}

int DswSetFtpServerCfg(const char *userName, const char *password)
{
	put("ftp.username", userName);
	put("ftp.password", password);
	return DS_EXECUTION_OK;
}

int DswSetTouchPanelState(int state)
{
	return references(1, "i", TOUCH_PANEL, &state);
}

int DswGetSerialPins(int *port, int *pinUse)
{
	return references(0, "ii", SERIAL_PINS, port, pinUse);
}

int DswSetSerialPins(int *port, int *pinUse)
{
	return references(1, "ii", SERIAL_PINS, port, pinUse);
}

int DswGetOverCurrentGfg(int *pcmciaMessage, int *vextMessage)
{
	return references(0, "ii", OVER_CURRENT, pcmciaMessage, vextMessage);
}

int DswSetOverCurrentCfg(int *pcmciaMessage, int *vextMessage)
{
	return references(1, "ii", OVER_CURRENT, pcmciaMessage, vextMessage);
}

int DswGetOverCurrentGfgEA(int *pcmciaMessage, int *vextMessage, int *usbMessage, int *bayMessage, int *laserMessage)
{
	return references(0, "iiiii", OVER_CURRENT, pcmciaMessage, vextMessage, usbMessage, bayMessage, laserMessage);
}

int DswSetOverCurrentGfgEA(int *pcmciaMessage, int *vextMessage, int *usbMessage, int *bayMessage, int *laserMessage)
{
	return references(1, "iiiii", OVER_CURRENT, pcmciaMessage, vextMessage, usbMessage, bayMessage, laserMessage);
}

int DswGetBayIO(int *io, int *value, int *mode)
{
	return references(0, "iii", BAY_IO, io, value, mode);
}

int DswSetBayIO(int *io, int *value, int *mode)
{
	return references(1, "iii", BAY_IO, io, value, mode);
}

int DswGetHeadsetVol(int *value, int *mode)
{
	return references(0, "ii", HEADSET, value, mode);
}

int DswSetHeadsetVol(int *value, int *mode)
{
	return references(1, "ii", HEADSET, value, mode);
}
