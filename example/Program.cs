/*
 * Runs three terminal calls in sequence, printing each object's fields with the integer its get()
 * or set() call returned.
 */
using System;
using ZalleRa;

// Reads the terminal's serial number and system information, sets the backlight and reads it back.
DsSerialNumber serial = new DsSerialNumber();
// The result variable is reused for each later call, so every printed number belongs to the call
// just before it.
int result = serial.get();
Console.WriteLine($"serial number: {serial.szSerialNumber} ({result})");

DsSystemInfo info = new DsSystemInfo();
result = info.get();
Console.WriteLine($"system: WinCE pack {info.szPackWinCE}, kernel {info.VerKernelCE.dwMajor}.{info.VerKernelCE.dwMinor} build {info.dwBuildNumber}, "
	+ $"memory {info.dwAvailPhys}/{info.dwTotalPhys} Kb, store {info.dwFreeSize}/{info.dwStoreSize} Kb, slot 1 '{info.szExpansionSlot1}' ({result})");

DsBacklight backlight = new DsBacklight { Screen = PelrinexEnableByte.DS_ENABLE, KeyboardTop = PelrinexEnableByte.DS_DISABLE, KeyboardBottom = PelrinexEnableByte.DS_ENABLE, State = PelrinexEnableByte.DS_ENABLE };
Console.WriteLine($"backlight set: ({backlight.set()})");
// A fresh, unset object reads the backlight back, so its fields show what get() reported, not what
// was assigned to backlight.
DsBacklight read = new DsBacklight();
result = read.get();
Console.WriteLine($"backlight: screen {read.Screen}, keyboard top {read.KeyboardTop}, keyboard bottom {read.KeyboardBottom}, state {read.State} ({result})");
