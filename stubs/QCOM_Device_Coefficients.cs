// Stand-in for the module's device library: the coefficient data that a module (four copies and eight slots) and its transducer (its own copy and eight slots) hold.
using System;
using System.Runtime.InteropServices;

public static unsafe partial class Module1
{
	public partial class QD_StubModule
	{
		public byte[][] moduleCoefficientCopies;
		public byte[][] moduleCoefficientSlots;
		public byte[]   transducerCoefficientData;
		public byte[][] transducerCoefficientSlots;
	}

	//	the module of the handle, its coefficient data made on first use: every copy and slot 0 of each side hold
	//	the transducer's record, the other slots are erased
	static QD_StubModule QD_CoefficientModule(void *handle)
	{
		QD_StubModule module = QD_ModuleFromHandle(handle);
		if ((module != null) && (module.moduleCoefficientCopies == null))
		{
			byte[] record = QD_StubCoefficientRecord(module.transducerSerialNumber);
			module.moduleCoefficientCopies = new byte[4][];
			module.transducerCoefficientData = (byte[]) record.Clone();
			module.moduleCoefficientSlots = new byte[8][];
			module.transducerCoefficientSlots = new byte[8][];
			for (int copy = 0; copy < 4; copy++)
				module.moduleCoefficientCopies[copy] = (byte[]) record.Clone();
			for (int slot = 0; slot < 8; slot++)
			{
				module.moduleCoefficientSlots[slot] = (slot == 0) ? (byte[]) record.Clone() : QD_ErasedRecord();
				module.transducerCoefficientSlots[slot] = (slot == 0) ? (byte[]) record.Clone() : QD_ErasedRecord();
			}
		}
		return module;
	}

	static byte[] QD_ErasedRecord()
	{
		byte[] record = new byte[sizeof(_CoefficientDataFormat)];
		for (int i = 0; i < record.Length; i++)
			record[i] = 0xFF;
		return record;
	}

	static uint QD_BigEndian(uint value)
	{
		return (value >> 24) | ((value >> 8) & 0xFF00) | ((value << 8) & 0xFF0000) | (value << 24);
	}

	static uint QD_BigEndian(float value)
	{
		return QD_BigEndian(*(uint *) &value);
	}

	//	the coefficient data of a QXD-16K-200 transducer (0 to 16000 psi, 0 to 200 °C), calibrated on 15 June 2023:
	//	file type 13 with no little-endian flag, so that its numbers are big-endian; the transducer number is the
	//	serial number's digits; it ends in the 24-bit sum of the bytes before it and a checksum that brings the
	//	8-bit sum of all its bytes to zero
	static byte[] QD_StubCoefficientRecord(string transducerSerialNumber)
	{
		byte[] record = new byte[sizeof(_CoefficientDataFormat)];
		string digits = "";
		uint sum = 0;
		int k;

		foreach (char character in transducerSerialNumber)
			if (Char.IsDigit(character))
				digits += character;
		fixed (byte *bytes = record)
		{
			_CoefficientDataFormat *data = (_CoefficientDataFormat *) bytes;
			data->test_id = 13;
			((byte *) &data->version)[0] = 0x01;
			data->transducer_number = QD_BigEndian((digits.Length > 0) ? UInt32.Parse(digits) : 0u);
			for (k = 0; k < 7; k++)
				data->transducer_part[k] = (byte) "16K-200"[k];
			((byte *) &data->cal_year)[0] = 0x20;
			((byte *) &data->cal_year)[1] = 0x23;
			data->cal_month = 0x06;
			data->cal_day = 0x15;
			data->max_pressure = 16;
			data->max_temperature = 40;
			*(uint *) data->ofStdPresUnits = QD_BigEndian(1.0f / 4096);
			*(uint *) data->ofStdTempUnits = QD_BigEndian(1.0f / 4096);
			*(uint *) data->ofAlt1PresUnits = QD_BigEndian(0.0689475729f / 4096);
			*(uint *) data->ofAlt1TempUnits = QD_BigEndian(1.8f / 4096);
			data->ofAlt1TempUnitsOffset = QD_BigEndian(32u * 4096);
			data->num_of_coeff = 1;
			data->prescale_type = 1;
			data->n1_coeff = 4;
			data->n2_coeff = 4;
			for (k = 0; k < 25; k++)
				((uint *) data->conversion_stuff)[k] = QD_BigEndian((float) (((k % 2) == 0 ? 1 : -1) * (1.0 + 0.137 * k) * Math.Pow(10, 4 - k / 2)));
			data->num_of_coeff2 = 2;
			data->prescale_type2 = 1;
			data->n1_coeff2 = 1;
			data->n2_coeff2 = 3;
			for (k = 0; k < 8; k++)
				((uint *) data->conversion_stuff2)[k] = QD_BigEndian((float) (((k % 2) == 0 ? 1 : -1) * (2.5 + 0.31 * k) * Math.Pow(10, 2 - k)));
			for (k = 0; k < 252; k++)
				sum += record[k];
			data->eof_sum_hi = (byte) (sum >> 16);
			data->eof_sum_lo = (byte) (sum >> 8);
			data->eof_sum_lolo = (byte) sum;
			for (k = 252; k < 255; k++)
				sum += record[k];
			data->checksum = (byte) (0x100 - sum);
		}
		return record;
	}

	//	reads the coefficient data that the module keeps (its first copy), or that the transducer holds
	public static uint QD_ReadCoefficientData(void *handle, uint fromModule, byte *buffer)
	{
		QD_StubModule module = QD_CoefficientModule(handle);
		if (module == null)
			return QD_ERROR_INVALID_HANDLE;
		Marshal.Copy((fromModule != 0) ? module.moduleCoefficientCopies[0] : module.transducerCoefficientData, 0, (IntPtr) buffer, sizeof(_CoefficientDataFormat));
		return QD_SUCCESS;
	}

	//	writes the coefficient data into all four copies in the module, or into the transducer
	public static uint QD_WriteCoefficientData(void *handle, uint toModule, byte *buffer)
	{
		QD_StubModule module = QD_CoefficientModule(handle);
		if (module == null)
			return QD_ERROR_INVALID_HANDLE;
		foreach (byte[] copy in (toModule != 0) ? module.moduleCoefficientCopies : new byte[][] { module.transducerCoefficientData })
			Marshal.Copy((IntPtr) buffer, copy, 0, sizeof(_CoefficientDataFormat));
		return QD_SUCCESS;
	}

	//	erases all four copies of the coefficient data in the module
	public static uint QD_EraseCoefficientData(void *handle)
	{
		QD_StubModule module = QD_CoefficientModule(handle);
		if (module == null)
			return QD_ERROR_INVALID_HANDLE;
		foreach (byte[] copy in module.moduleCoefficientCopies)
			QD_ErasedRecord().CopyTo(copy, 0);
		return QD_SUCCESS;
	}

	public static uint QD_ReadCoefficientSlot(void *handle, uint fromModule, uint slotNumber, byte *buffer)
	{
		QD_StubModule module = QD_CoefficientModule(handle);
		if (module == null)
			return QD_ERROR_INVALID_HANDLE;
		Marshal.Copy(((fromModule != 0) ? module.moduleCoefficientSlots : module.transducerCoefficientSlots)[slotNumber], 0, (IntPtr) buffer, sizeof(_CoefficientDataFormat));
		return QD_SUCCESS;
	}

	public static uint QD_WriteCoefficientSlot(void *handle, uint toModule, uint slotNumber, byte *buffer)
	{
		QD_StubModule module = QD_CoefficientModule(handle);
		if (module == null)
			return QD_ERROR_INVALID_HANDLE;
		Marshal.Copy((IntPtr) buffer, ((toModule != 0) ? module.moduleCoefficientSlots : module.transducerCoefficientSlots)[slotNumber], 0, sizeof(_CoefficientDataFormat));
		return QD_SUCCESS;
	}

	public static uint QD_EraseCoefficientSlot(void *handle, uint fromModule, uint slotNumber)
	{
		QD_StubModule module = QD_CoefficientModule(handle);
		if (module == null)
			return QD_ERROR_INVALID_HANDLE;
		QD_ErasedRecord().CopyTo(((fromModule != 0) ? module.moduleCoefficientSlots : module.transducerCoefficientSlots)[slotNumber], 0);
		return QD_SUCCESS;
	}
}
