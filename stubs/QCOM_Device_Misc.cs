// Stand-in for the module's device library: the misc (expert) functions of the QCOM modules.
using System;

public static unsafe partial class Module1
{
	public partial class QD_StubModule
	{
		public double i2cDataRate = 100.0;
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
}
