// Stand-in for the module's device library: the firmware image, memory (QMEM), I2C bus and transducer calls that the test suites make.
using System;

public static unsafe partial class Module1
{
	public const uint QD_ERROR_I2C_NO_ACKNOWLEDGE        = 0x00000020;
	public const uint QD_ERROR_MEMORY_PAGE_OUT_OF_RANGE  = 0x00000021;
	public const int  QD_MEMORY_PAGE_SIZE                = 256;
	public const byte QD_MODULE_I2C_ADDRESS              = 0x10;
	public const byte QD_TRANSDUCER_I2C_ADDRESS          = 0x48;
	public const double QD_MAXIMUM_I2C_DATA_RATE         = 400.0;

	public partial class QD_StubModule
	{
		public byte[]   firmwareImage;
		public byte[]   moduleMemory = new byte[16 * QD_MEMORY_PAGE_SIZE];
		public byte[]   transducerMemoryPages;
		public byte[][] i2cRegisters = { new byte[256], new byte[256] };
		public byte[]   i2cRegisterPointers = new byte[2];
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

	//	the module answers on its I2C bus at its own address, the transducer at its address while powered;
	//	a write sets the register pointer with its first byte and stores the rest, a read returns the registers from the pointer on
	public static uint QD_I2CWriteRead(void *handle, byte address, byte[] writeData, int writeCount, byte[] readData, int readCount)
	{
		QD_StubModule module = QD_ModuleFromHandle(handle);
		if (module == null)
			return QD_ERROR_INVALID_HANDLE;
		int device = (address == QD_MODULE_I2C_ADDRESS) ? 0 : ((address == QD_TRANSDUCER_I2C_ADDRESS) && module.transducerPowered) ? 1 : -1;
		if ((device < 0) || (module.i2cDataRate > QD_MAXIMUM_I2C_DATA_RATE))
			return QD_ERROR_I2C_NO_ACKNOWLEDGE;
		byte[] registers = module.i2cRegisters[device];
		if (writeCount > 0)
			module.i2cRegisterPointers[device] = writeData[0];
		for (int i = 1; i < writeCount; i++)
			registers[module.i2cRegisterPointers[device]++] = writeData[i];
		for (int i = 0; i < readCount; i++)
			readData[i] = registers[module.i2cRegisterPointers[device]++];
		return QD_SUCCESS;
	}

	public static uint QD_GetModuleMemorySize(void *handle, out int memorySize)
	{
		QD_StubModule module = QD_ModuleFromHandle(handle);
		memorySize = (module != null) ? module.moduleMemory.Length : 0;
		return (module != null) ? QD_SUCCESS : QD_ERROR_INVALID_HANDLE;
	}

	public static uint QD_ReadModuleMemoryPage(void *handle, int page, byte[] data)
	{
		QD_StubModule module = QD_ModuleFromHandle(handle);
		return (module != null) ? QD_CopyMemoryPage(module.moduleMemory, page, data, false) : QD_ERROR_INVALID_HANDLE;
	}

	public static uint QD_WriteModuleMemoryPage(void *handle, int page, byte[] data)
	{
		QD_StubModule module = QD_ModuleFromHandle(handle);
		return (module != null) ? QD_CopyMemoryPage(module.moduleMemory, page, data, true) : QD_ERROR_INVALID_HANDLE;
	}

	//	the transducer's memory starts with its coefficient record, whose bytes add up to zero (the last byte is the checksum)
	static byte[] QD_TransducerMemory(QD_StubModule module)
	{
		if (module.transducerMemoryPages == null)
		{
			module.transducerMemoryPages = new byte[8 * QD_MEMORY_PAGE_SIZE];
			byte sum = 0;
			for (int i = 0; i < sizeof(_CoefficientDataFormat) - 1; i++)
				sum += module.transducerMemoryPages[i] = (byte) (module.transducerSerialNumber[i % module.transducerSerialNumber.Length] + i);
			module.transducerMemoryPages[sizeof(_CoefficientDataFormat) - 1] = (byte) -sum;
		}
		return module.transducerMemoryPages;
	}

	public static uint QD_GetTransducerMemorySize(void *handle, out int memorySize)
	{
		QD_StubModule module = QD_ModuleFromHandle(handle);
		memorySize = (module != null) ? QD_TransducerMemory(module).Length : 0;
		return (module != null) ? QD_SUCCESS : QD_ERROR_INVALID_HANDLE;
	}

	public static uint QD_ReadTransducerMemoryPage(void *handle, int page, byte[] data)
	{
		QD_StubModule module = QD_ModuleFromHandle(handle);
		if (module == null)
			return QD_ERROR_INVALID_HANDLE;
		return module.transducerPowered ? QD_CopyMemoryPage(QD_TransducerMemory(module), page, data, false) : QD_ERROR_I2C_NO_ACKNOWLEDGE;
	}

	public static uint QD_WriteTransducerMemoryPage(void *handle, int page, byte[] data)
	{
		QD_StubModule module = QD_ModuleFromHandle(handle);
		if (module == null)
			return QD_ERROR_INVALID_HANDLE;
		return module.transducerPowered ? QD_CopyMemoryPage(QD_TransducerMemory(module), page, data, true) : QD_ERROR_I2C_NO_ACKNOWLEDGE;
	}

	static uint QD_CopyMemoryPage(byte[] memory, int page, byte[] data, bool write)
	{
		if ((page < 0) || ((page + 1) * QD_MEMORY_PAGE_SIZE > memory.Length))
			return QD_ERROR_MEMORY_PAGE_OUT_OF_RANGE;
		if (write)
			Array.Copy(data, 0, memory, page * QD_MEMORY_PAGE_SIZE, QD_MEMORY_PAGE_SIZE);
		else
			Array.Copy(memory, page * QD_MEMORY_PAGE_SIZE, data, 0, QD_MEMORY_PAGE_SIZE);
		return QD_SUCCESS;
	}

	//	the transducer's 24-bit pressure and temperature counts drift slowly with time
	public static uint QD_GetTransducerReadingCounts(void *handle, out int pressureCount, out int temperatureCount)
	{
		QD_StubModule module = QD_ModuleFromHandle(handle);
		double seconds = Environment.TickCount / 1000.0;
		bool answers = (module != null) && module.transducerPowered;
		pressureCount = answers ? 0x600000 + (int) (0x20000 * Math.Sin(seconds / 30.0)) : 0;
		temperatureCount = answers ? 0x480000 + (int) (0x8000 * Math.Sin(seconds / 300.0)) : 0;
		if (module == null)
			return QD_ERROR_INVALID_HANDLE;
		return answers ? QD_SUCCESS : QD_ERROR_I2C_NO_ACKNOWLEDGE;
	}
}
