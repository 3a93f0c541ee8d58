// Stand-in for the QCOM modules on USB and their device library (the QD_* functions).
// No real module is attached here: the module file Lorvarix/QCOM/QCOM-StubModules.txt of the application data folder lists the
// serial numbers of the attached modules, separated by commas, and is read again at each scan; the first scan
// writes into it those of the environment variable QCOM_STUB_MODULES (unset or empty: none).
// Each module's transducer is a simple model whose counts change over time.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

public static unsafe partial class Module1
{
	public const uint QD_SUCCESS                = 0x00000000;
	public const uint QD_ERROR_INVALID_HANDLE   = 0x00000001;

	public static bool *__imp_QD_DLLMessagesEnabled = (bool *) Marshal.AllocHGlobal(sizeof(bool));

	static Module1()
	{
		*__imp_QD_DLLMessagesEnabled = false;
	}

	public static int QD_DLLMessagesEnabled
	{
		get { return *__imp_QD_DLLMessagesEnabled ? 1 : 0; }
	}

	public static uint QD_ReadTimeout;
	public static uint QD_WriteTimeout;

	//	one attached module and its transducer
	public partial class QD_StubModule
	{
		public string serialNumber;
		public string transducerSerialNumber;
		public string transducerPartNumber = "QXD-16K-200";
		public uint   transducerType = 2;
		public int[]  firmwareID = new int[] { 0x51, 0x43, 0x01, 0x07 };
		public uint   firmwareMode;
		public bool   transducerPowered = true;
		public uint   internalError;
	}

	static List<QD_StubModule> QD_StubModules;

	//	the modules attached at the last scan
	public static List<QD_StubModule> QD_AttachedModules()
	{
		if (QD_StubModules == null)
			QD_GetNumberOfModules();
		return QD_StubModules;
	}

	//	a module's handle is its position in the list, counted from 1
	public static QD_StubModule QD_ModuleFromHandle(void *handle)
	{
		int index = (int) (long) handle - 1;
		List<QD_StubModule> modules = QD_AttachedModules();
		return ((index >= 0) && (index < modules.Count)) ? modules[index] : null;
	}

	//	scans the modules attached: the serial numbers in the module file, separated by
	//	commas, which the first scan fills from QCOM_STUB_MODULES; a module stays the same module while its serial number stays in the file
	public static uint QD_GetNumberOfModules()
	{
		string modulesFile = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "/Lorvarix/QCOM/QCOM-StubModules.txt";
		List<QD_StubModule> modules = new List<QD_StubModule>();
		if (QD_StubModules == null)
		{
			Directory.CreateDirectory(Path.GetDirectoryName(modulesFile));
			File.WriteAllText(modulesFile, Environment.GetEnvironmentVariable("QCOM_STUB_MODULES") + "\n");
			QD_StubModules = modules;
		}
		foreach (string serialNumber in File.ReadAllText(modulesFile).Split(','))
		{
			if (serialNumber.Trim().Length > 0)
			{
				QD_StubModule module = null;
				foreach (QD_StubModule attachedModule in QD_StubModules)
					if (attachedModule.serialNumber == serialNumber.Trim())
						module = attachedModule;
				if (module == null)
				{
					module = new QD_StubModule();
					module.serialNumber = serialNumber.Trim();
					module.transducerSerialNumber = "X" + module.serialNumber;
					QD_StubCoefficientRecord(module.transducerSerialNumber).CopyTo(module.transducerMemory, 0);
				}
				modules.Add(module);
			}
		}
		QD_StubModules = modules;
		return (uint) modules.Count;
	}

	//	opens the module at the given position (counted from 0), returning its handle
	public static void *QD_OpenModuleByIndex(uint moduleIndex)
	{
		return (moduleIndex < QD_AttachedModules().Count) ? (void *) (long) (moduleIndex + 1) : null;
	}

	public static uint QD_GetModuleSerialNumber(void *handle, out string serialNumber)
	{
		QD_StubModule module = QD_ModuleFromHandle(handle);
		serialNumber = (module != null) ? module.serialNumber : String.Empty;
		return (module != null) ? QD_SUCCESS : QD_ERROR_INVALID_HANDLE;
	}

	public static uint QD_GetFirmwareID(void *handle, int[] firmwareID)
	{
		QD_StubModule module = QD_ModuleFromHandle(handle);
		if (module == null)
			return QD_ERROR_INVALID_HANDLE;
		Array.Copy(module.firmwareID, firmwareID, 4);
		return QD_SUCCESS;
	}

	//	reads the serial number, part number and type of the transducer on the module
	public static uint QD_GetTransducerIdentity(void *handle, out string serialNumber, out string partNumber, out uint transducerType)
	{
		QD_StubModule module = QD_ModuleFromHandle(handle);
		serialNumber = (module != null) ? module.transducerSerialNumber : String.Empty;
		partNumber = (module != null) ? module.transducerPartNumber : String.Empty;
		transducerType = (module != null) ? module.transducerType : 0;
		return (module != null) ? QD_SUCCESS : QD_ERROR_INVALID_HANDLE;
	}

	public static uint QD_GetTransducerPowerState(void *handle, out uint state)
	{
		QD_StubModule module = QD_ModuleFromHandle(handle);
		state = ((module != null) && module.transducerPowered) ? 1u : 0u;
		return (module != null) ? QD_SUCCESS : QD_ERROR_INVALID_HANDLE;
	}

	public static uint QD_SetTimeouts(uint readTimeout, uint writeTimeout)
	{
		QD_ReadTimeout = readTimeout;
		QD_WriteTimeout = writeTimeout;
		return QD_SUCCESS;
	}

	public static uint QD_ResetUnit(void *handle)
	{
		QD_StubModule module = QD_ModuleFromHandle(handle);
		if (module == null)
			return QD_ERROR_INVALID_HANDLE;
		module.internalError = 0;
		return QD_SUCCESS;
	}

	public static uint QD_SetFirmwareMode(void *handle, uint mode)
	{
		QD_StubModule module = QD_ModuleFromHandle(handle);
		if (module == null)
			return QD_ERROR_INVALID_HANDLE;
		module.firmwareMode = mode;
		return QD_SUCCESS;
	}

	public static uint QD_ClearInternalError(void *handle)
	{
		QD_StubModule module = QD_ModuleFromHandle(handle);
		if (module == null)
			return QD_ERROR_INVALID_HANDLE;
		module.internalError = 0;
		return QD_SUCCESS;
	}

	public static uint QD_SetTransducerPowerState(void *handle, uint state)
	{
		QD_StubModule module = QD_ModuleFromHandle(handle);
		if (module == null)
			return QD_ERROR_INVALID_HANDLE;
		module.transducerPowered = (state != 0);
		return QD_SUCCESS;
	}

	//	writes the meaning of an error code into the caller's buffer and returns it
	public static sbyte *QD_InterpretErrorCode(uint errorCode, sbyte *buffer)
	{
		string meaning;
		switch (errorCode)
		{
			case QD_SUCCESS:                meaning = "No error";       break;
			case QD_ERROR_INVALID_HANDLE:   meaning = "Invalid handle"; break;
			case QD_ERROR_TRANSDUCER_UNAVAILABLE: meaning = "Transducer unavailable"; break;
			case QD_ERROR_WRONG_FIRMWARE_MODE:    meaning = "Wrong firmware mode"; break;
			case QD_ERROR_INVALID_PARAMETER:      meaning = "Invalid parameter"; break;
			default:                        meaning = String.Format("Unknown error 0x{0:X8}", errorCode); break;
		}
		int i;
		for (i = 0; (i < meaning.Length) && (i < 255); i++)
			buffer[i] = (sbyte) meaning[i];
		buffer[i] = 0;
		return buffer;
	}
}
