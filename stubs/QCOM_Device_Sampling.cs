// Stand-in for the module's device library: the transducer readings (pressure and temperature counts, voltage and current).
using System;

public static unsafe partial class Module1
{
	//	the module counts each crystal's frequency against its 7.2 MHz clock: frequency = count * 7.2 MHz / 2^32
	const double QD_HertzPerCount = 7200000.0 / 4294967296.0;

	//	the transducer's pressure (psi) and temperature (°C) move as a slow sine with a drift from the moment the module
	//	is found; its crystals' frequencies rise in line with them, as its calibration says
	public partial class QD_StubModule
	{
		public DateTime transducerStartTime = DateTime.Now;
		public double   pressureHertzAtZero = 30000.0;
		public double   pressureHertzPerPSI = 1.5;
		public double   temperatureHertzAtZero = 172000.0;
		public double   temperatureHertzPerDegree = 4.0;

		public double Seconds()
		{
			return (DateTime.Now - transducerStartTime).TotalSeconds;
		}

		public double PressurePSI()
		{
			return 1000.0 * (QD_AttachedModules().IndexOf(this) + 1) + 25.0 * Math.Sin(2.0 * Math.PI * Seconds() / 240.0) + 0.5 * Seconds() / 60.0;
		}

		public double TemperatureCelsius()
		{
			return 25.0 + 10.0 * QD_AttachedModules().IndexOf(this) + 2.0 * Math.Sin(2.0 * Math.PI * Seconds() / 600.0) + 0.01 * Seconds() / 60.0;
		}
	}

	public static uint QD_ReadPressureAndTemperatureCounts(void *handle, out int pressureCount, out int temperatureCount)
	{
		QD_StubModule module = QD_ModuleFromHandle(handle);
		pressureCount = 0;
		temperatureCount = 0;
		if (module == null)
			return QD_ERROR_INVALID_HANDLE;
		if (!module.TransducerAnswers())
			return QD_ERROR_TRANSDUCER_UNAVAILABLE;
		pressureCount = (int) Math.Round((module.pressureHertzAtZero + module.pressureHertzPerPSI * module.PressurePSI()) / QD_HertzPerCount);
		temperatureCount = (int) Math.Round((module.temperatureHertzAtZero + module.temperatureHertzPerDegree * module.TemperatureCelsius()) / QD_HertzPerCount);
		return QD_SUCCESS;
	}

	//	converts counts to psi and °C with the calibration of the module's transducer
	public static uint QD_CalculatePressureAndTemperature(void *handle, int pressureCount, int temperatureCount, out double pressurePSI, out double temperatureCelsius)
	{
		QD_StubModule module = QD_ModuleFromHandle(handle);
		pressurePSI = 0.0;
		temperatureCelsius = 0.0;
		if (module == null)
			return QD_ERROR_INVALID_HANDLE;
		pressurePSI = (pressureCount * QD_HertzPerCount - module.pressureHertzAtZero) / module.pressureHertzPerPSI;
		temperatureCelsius = (temperatureCount * QD_HertzPerCount - module.temperatureHertzAtZero) / module.temperatureHertzPerDegree;
		return QD_SUCCESS;
	}

	//	the transducer's supply voltage drops a little as it warms and its current draw follows its pressure
	public static uint QD_ReadTransducerVoltageAndCurrent(void *handle, out double voltage, out double amperage)
	{
		QD_StubModule module = QD_ModuleFromHandle(handle);
		voltage = 0.0;
		amperage = 0.0;
		if (module == null)
			return QD_ERROR_INVALID_HANDLE;
		voltage = 3.30 - 0.002 * (module.TemperatureCelsius() - 25.0);
		amperage = 7.5 + 0.001 * module.PressurePSI();
		return QD_SUCCESS;
	}
}
