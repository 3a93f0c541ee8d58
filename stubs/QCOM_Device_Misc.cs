// Stand-in for the module's device library: the misc (expert) functions of the QCOM modules.
using System;
using System.Collections.Generic;

public static unsafe partial class Module1
{
	public const uint QD_ERROR_TRANSDUCER_UNAVAILABLE = 0x00000010;	// no transducer, no memory on it, or its power is off
	public const uint QD_ERROR_WRONG_FIRMWARE_MODE    = 0x00000020;	// the firmware can be written only in boot loader mode
	public const uint QD_ERROR_INVALID_PARAMETER      = 0x00000040;
	public const int  QD_MEMORY_PAGE_SIZE             = 256;

	//	the library's version, major in the upper byte and minor in the lower
	public const uint QD_DLL_VERSION = 0x0107;

	public partial class QD_StubModule
	{
		public double i2cDataRate = 100.0;
		public byte   controlRegister = 0x02;
		public uint   cadenceTimer = 2000;
		public int[]  transducerChipID = new int[] { 0x0D, 0x09, 0x04, 0x02 };
		public byte[] moduleMemory = new byte[16 * QD_MEMORY_PAGE_SIZE];
		public byte[] transducerMemory = new byte[2048];
		public byte[] firmwareImage;
		public uint   moduleMemoryAddress;
		public uint   transducerMemoryAddress;
		public bool   transducerMemoryUnlocked;
		public byte   transducerReference = 0xC8;
		public bool   transducerRegistersAddressed;

		public bool TransducerAnswers()
		{
			return transducerPowered && (transducerType != 0);
		}

		//	digital transducers of types 2 to 4 carry memory
		public bool TransducerHasMemory()
		{
			return TransducerAnswers() && (transducerType >= 2) && (transducerType <= 4);
		}
	}

	//	the module's I2C clock, in kHz
	public static uint QD_GetI2CDataRate(void *handle, out double dataRate)
	{
		QD_StubModule module = QD_ModuleFromHandle(handle);
		dataRate = (module != null) ? module.i2cDataRate : 0.0;
		return (module != null) ? QD_SUCCESS : QD_ERROR_INVALID_HANDLE;
	}

	public static uint QD_SetI2CDataRate(void *handle, double dataRate)
	{
		QD_StubModule module = QD_ModuleFromHandle(handle);
		if (module == null)
			return QD_ERROR_INVALID_HANDLE;
		module.i2cDataRate = dataRate;
		return QD_SUCCESS;
	}

	public static uint QD_GetDLLVersion()
	{
		return QD_DLL_VERSION;
	}

	public static uint QD_GetTimeouts(out uint readTimeout, out uint writeTimeout)
	{
		readTimeout = QD_ReadTimeout;
		writeTimeout = QD_WriteTimeout;
		return QD_SUCCESS;
	}

	//	bit 7 error, bit 5 transducer power, bit 3 transducer present, bits 2-0 transducer type
	public static uint QD_GetStatusRegister(void *handle, out byte status)
	{
		QD_StubModule module = QD_ModuleFromHandle(handle);
		status = 0;
		if (module == null)
			return QD_ERROR_INVALID_HANDLE;
		status = (byte) (((module.internalError != 0) ? 0x80 : 0) | (module.transducerPowered ? 0x20 : 0) |
			((module.transducerType != 0) ? 0x08 | (module.transducerType & 0x07) : 0));
		return QD_SUCCESS;
	}

	public static uint QD_GetControlRegister(void *handle, out byte control)
	{
		QD_StubModule module = QD_ModuleFromHandle(handle);
		control = (module != null) ? module.controlRegister : (byte) 0;
		return (module != null) ? QD_SUCCESS : QD_ERROR_INVALID_HANDLE;
	}

	public static uint QD_SetControlRegister(void *handle, byte control)
	{
		QD_StubModule module = QD_ModuleFromHandle(handle);
		if (module == null)
			return QD_ERROR_INVALID_HANDLE;
		module.controlRegister = control;
		return QD_SUCCESS;
	}

	//	how often, in ms, the module refreshes the transducer's counts: 250 to 2000
	public static uint QD_GetCadenceTimer(void *handle, out uint milliseconds)
	{
		QD_StubModule module = QD_ModuleFromHandle(handle);
		milliseconds = (module != null) ? module.cadenceTimer : 0;
		return (module != null) ? QD_SUCCESS : QD_ERROR_INVALID_HANDLE;
	}

	public static uint QD_SetCadenceTimer(void *handle, uint milliseconds)
	{
		QD_StubModule module = QD_ModuleFromHandle(handle);
		if (module == null)
			return QD_ERROR_INVALID_HANDLE;
		if ((milliseconds < 250) || (milliseconds > 2000))
			return QD_ERROR_INVALID_PARAMETER;
		module.cadenceTimer = milliseconds;
		return QD_SUCCESS;
	}

	public static uint QD_GetInternalError(void *handle, out uint errorCode)
	{
		QD_StubModule module = QD_ModuleFromHandle(handle);
		errorCode = (module != null) ? module.internalError : 0;
		return (module != null) ? QD_SUCCESS : QD_ERROR_INVALID_HANDLE;
	}

	//	the transducer's memory when it has one (0x01 FRAM), the module's otherwise (0x02 EEPROM)
	public static uint QD_GetMemoryType(void *handle, out uint memoryType)
	{
		QD_StubModule module = QD_ModuleFromHandle(handle);
		memoryType = (module == null) ? 0u : module.TransducerHasMemory() ? 0x01u : 0x02u;
		return (module != null) ? QD_SUCCESS : QD_ERROR_INVALID_HANDLE;
	}

	public static uint QD_GetTransducerChipID(void *handle, int[] chipID)
	{
		QD_StubModule module = QD_ModuleFromHandle(handle);
		if (module == null)
			return QD_ERROR_INVALID_HANDLE;
		if (!module.TransducerAnswers())
			return QD_ERROR_TRANSDUCER_UNAVAILABLE;
		Array.Copy(module.transducerChipID, chipID, 4);
		return QD_SUCCESS;
	}

	public static uint QD_GetModuleMemorySize(void *handle, out int memorySize)
	{
		QD_StubModule module = QD_ModuleFromHandle(handle);
		memorySize = (module != null) ? module.moduleMemory.Length : 0;
		return (module != null) ? QD_SUCCESS : QD_ERROR_INVALID_HANDLE;
	}

	public static uint QD_GetTransducerMemorySize(void *handle, out int memorySize)
	{
		QD_StubModule module = QD_ModuleFromHandle(handle);
		memorySize = (module != null) ? module.transducerMemory.Length : 0;
		return (module != null) ? QD_SUCCESS : QD_ERROR_INVALID_HANDLE;
	}

	//	a 256-byte page of the transducer's memory or of the module's
	public static uint QD_ReadMemoryPage(void *handle, bool transducer, uint page, byte[] data)
	{
		return QD_StubMemoryPage(handle, transducer, page, data, false);
	}

	public static uint QD_WriteMemoryPage(void *handle, bool transducer, uint page, byte[] data)
	{
		return QD_StubMemoryPage(handle, transducer, page, data, true);
	}

	static uint QD_StubMemoryPage(void *handle, bool transducer, uint page, byte[] data, bool write)
	{
		QD_StubModule module = QD_ModuleFromHandle(handle);
		if (module == null)
			return QD_ERROR_INVALID_HANDLE;
		if (transducer && !module.TransducerHasMemory())
			return QD_ERROR_TRANSDUCER_UNAVAILABLE;
		byte[] memory = transducer ? module.transducerMemory : module.moduleMemory;
		if ((page + 1) * QD_MEMORY_PAGE_SIZE > memory.Length)
			return QD_ERROR_INVALID_PARAMETER;
		if (write)
			Array.Copy(data, 0, memory, page * QD_MEMORY_PAGE_SIZE, QD_MEMORY_PAGE_SIZE);
		else
			Array.Copy(memory, page * QD_MEMORY_PAGE_SIZE, data, 0, QD_MEMORY_PAGE_SIZE);
		return QD_SUCCESS;
	}

	//	the transducer starts again: its memory locked, its registers no longer addressed, its reference back to 7.2 MHz
	public static uint QD_ResetTransducer(void *handle)
	{
		QD_StubModule module = QD_ModuleFromHandle(handle);
		if (module == null)
			return QD_ERROR_INVALID_HANDLE;
		if (!module.TransducerAnswers())
			return QD_ERROR_TRANSDUCER_UNAVAILABLE;
		module.transducerMemoryUnlocked = false;
		module.transducerRegistersAddressed = false;
		module.transducerReference = 0xC8;
		return QD_SUCCESS;
	}

	//	the firmware image ends in the 16-bit sum of the bytes before it, low byte first
	public static uint QD_ReadFirmwareImage(void *handle, byte[] image, out int length)
	{
		QD_StubModule module = QD_ModuleFromHandle(handle);
		length = 0;
		if (module == null)
			return QD_ERROR_INVALID_HANDLE;
		if (module.firmwareImage == null)
		{
			module.firmwareImage = new byte[2048];
			ushort sum = 0;
			for (int i = 0; i < module.firmwareImage.Length - 2; i++)
				sum += module.firmwareImage[i] = (byte) (module.firmwareID[i % 4] * 31 + i * 7);
			module.firmwareImage[module.firmwareImage.Length - 2] = (byte) sum;
			module.firmwareImage[module.firmwareImage.Length - 1] = (byte) (sum >> 8);
		}
		length = Math.Min(image.Length, module.firmwareImage.Length);
		Array.Copy(module.firmwareImage, image, length);
		return QD_SUCCESS;
	}

	//	in boot loader mode (firmware mode 1) the module takes a new firmware image, which begins with its firmware ID
	public static uint QD_WriteFirmwareImage(void *handle, byte[] image)
	{
		QD_StubModule module = QD_ModuleFromHandle(handle);
		if (module == null)
			return QD_ERROR_INVALID_HANDLE;
		if (module.firmwareMode != 1)
			return QD_ERROR_WRONG_FIRMWARE_MODE;
		if ((image == null) || (image.Length < 4))
			return QD_ERROR_INVALID_PARAMETER;
		for (int i = 0; i < 4; i++)
			module.firmwareID[i] = image[i];
		return QD_SUCCESS;
	}

	//	runs an I2C command on the module's bus: S starts, R starts again, P stops, each two hex digits are a byte, and the
	//	first byte after S or R addresses a device (its lowest bit set to read, one byte for each FF sent). The devices:
	//	0xA2 the module's memory, 0xAC the transducer's memory (a write sets the address with two bytes, then stores),
	//	0x9C / 0x98 the transducer's command register (1F unlocks its memory, 3F locks it, then C0 / C8 picks the reference;
	//	no byte addresses its registers), 0x9D / 0x99 its pressure or chip ID, 0x9F / 0x9B its temperature or status.
	//	The reply holds the bytes read as hex digits; a device that does not answer (none does above 400 kHz) gives ER=01,
	//	a locked memory ER=02.
	public static uint QD_SendI2CCommand(void *handle, string command, sbyte *reply)
	{
		QD_StubModule module = QD_ModuleFromHandle(handle);
		if (module == null)
			return QD_ERROR_INVALID_HANDLE;
		string answer = "";
		if ((command.Length < 2) || !command.StartsWith("S") || !command.EndsWith("P"))
			return QD_ERROR_INVALID_PARAMETER;
		foreach (string transfer in command.Substring(1, command.Length - 2).Split('R'))
		{
			if ((transfer.Length < 2) || (transfer.Length % 2 != 0))
				return QD_ERROR_INVALID_PARAMETER;
			byte[] bytes = new byte[transfer.Length / 2];
			for (int i = 0; i < bytes.Length; i++)
				if (!Byte.TryParse(transfer.Substring(2 * i, 2), System.Globalization.NumberStyles.HexNumber, null, out bytes[i]))
					return QD_ERROR_INVALID_PARAMETER;
			string error = QD_StubI2CTransfer(handle, bytes, ref answer);
			if (error != null)
			{
				answer = error;
				break;
			}
		}
		int n;
		for (n = 0; (n < answer.Length) && (n < 255); n++)
			reply[n] = (sbyte) answer[n];
		reply[n] = 0;
		return QD_SUCCESS;
	}

	static string QD_StubI2CTransfer(void *handle, byte[] bytes, ref string answer)
	{
		QD_StubModule module = QD_ModuleFromHandle(handle);
		int device = bytes[0] & 0xFE;
		bool read = ((bytes[0] & 0x01) != 0);
		bool transducerDevice = (device == 0x98) || (device == 0x9A) || (device == 0x9C) || (device == 0x9E) || (device == 0xAC);
		if (((device != 0xA2) && !transducerDevice) || (module.i2cDataRate > 400.0))
			return "ER=01";
		if (transducerDevice && ((device == 0xAC) ? !module.TransducerHasMemory() : !module.TransducerAnswers()))
			return "ER=01";
		if ((device == 0xA2) || (device == 0xAC))
		{
			byte[] memory = (device == 0xA2) ? module.moduleMemory : module.transducerMemory;
			uint address = (device == 0xA2) ? module.moduleMemoryAddress : module.transducerMemoryAddress;
			if (read)
			{
				for (int i = 1; i < bytes.Length; i++, address++)
					answer += String.Format("{0:X2}", memory[address % memory.Length]);
			}
			else if (bytes.Length >= 3)
			{
				address = (uint) ((bytes[1] << 8) | bytes[2]);
				if ((bytes.Length > 3) && (device == 0xAC) && !module.transducerMemoryUnlocked)
					return "ER=02";
				for (int i = 3; i < bytes.Length; i++, address++)
					memory[address % memory.Length] = bytes[i];
			}
			if (device == 0xA2)
				module.moduleMemoryAddress = address;
			else
				module.transducerMemoryAddress = address;
			return null;
		}
		if (!read)
		{
			module.transducerRegistersAddressed = (bytes.Length == 1);
			if (bytes.Length > 1)
				module.transducerMemoryUnlocked = (bytes[1] == 0x1F);
			if (bytes.Length > 2)
				module.transducerReference = bytes[2];
			return null;
		}
		//	pressure and temperature counts come from the transducer model, as the readout's do
		int pressureCount, temperatureCount;
		QD_ReadPressureAndTemperatureCounts(handle, out pressureCount, out temperatureCount);
		uint[] values = ((device & 0x02) == 0) ?
			new uint[] { (uint) ((module.transducerChipID[0] << 24) | (module.transducerChipID[1] << 16) | (module.transducerChipID[2] << 8) | module.transducerChipID[3]), (uint) pressureCount } :
			new uint[] { (uint) ((module.transducerMemoryUnlocked ? 0x01000000 : 0) | (module.transducerReference << 16)), (uint) temperatureCount };
		uint value = values[module.transducerRegistersAddressed ? 0 : 1];
		byte[] data = { (byte) (value >> 24), (byte) (value >> 16), (byte) (value >> 8), (byte) value, 0 };
		data[4] = (byte) -(data[0] + data[1] + data[2] + data[3]);
		for (int i = 1; i < bytes.Length; i++)
			answer += String.Format("{0:X2}", (i <= data.Length) ? data[i - 1] : 0xFF);
		module.transducerRegistersAddressed = false;
		return null;
	}
}
