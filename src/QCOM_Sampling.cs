using System;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;

//	QCOM_GUIClass: sampling and the readout
public unsafe partial class QCOM_GUIClass : Form
{
	//	pressure units, in the order of QCOM_PressureUnitsStringArray, per psi
	private static readonly double[] QCOM_PressureUnitsPerPSIArray =
		{ 1.0, 0.068045964, 0.0689475729, 68.9475729, 6.89475729, 0.00689475729, 51.7149326, 2.03602088 };

	private double QCOM_GetPressureValue(UnitInfo unit, int units)
	{
		double pressureValue = 0.0;
		string functionName = "QCOM_GetPressureValue";

		QCOM_RecordEvent(Module1.QCOM_EventLogDetailedEnabled, "{0} called", functionName);
		if ((unit != null) && ((unit.flags & 1u) == 1u))
		{
			if ((units >= 0) && (units < QCOM_PressureUnitsPerPSIArray.Length))
			{
				pressureValue = unit.pressureValuePSI * QCOM_PressureUnitsPerPSIArray[units];
				QCOM_RecordEvent(Module1.QCOM_EventLogDetailedEnabled, "    {0}({1:D}) : Pressure = {2:F4} {3}", functionName, unit.unitNumber, pressureValue, QCOM_PressureUnitsStringArray[units]);
			}
			else
			{
				QCOM_RecordAndModalErrorEvent("{0}({1:D}) :\nEncountered invalid pressure units {2:D}", functionName, unit.unitNumber, units);
			}
		}
		else
		{
			QCOM_RecordAndModalErrorEvent("{0} called with an invalid unit pointer", functionName);
		}
		QCOM_RecordEvent(Module1.QCOM_EventLogDetailedEnabled, "{0} concluded, returning {1:F4}", functionName, pressureValue);
		return pressureValue;
	}

	private void QCOM_ReadoutCountsSelected()
	{
		throw new NotImplementedException();
	}

	private void QCOM_ReadoutDisplayAlternateUnits()
	{
		throw new NotImplementedException();
	}

	private void QCOM_ReadoutDisplayDefaultUnits()
	{
		throw new NotImplementedException();
	}

	private uint QCOM_RetrieveTransducerReadings(UnitInfo unit)
	{
		throw new NotImplementedException();
	}

	private void QCOM_SetDecimalPrecision()
	{
		throw new NotImplementedException();
	}

	private void QCOM_StartSamplingUnit(UnitInfo unit)
	{
		throw new NotImplementedException();
	}

	private void QCOM_StartStopSamplingAll()
	{
		throw new NotImplementedException();
	}

	private void QCOM_StartStopSamplingButtonClicked(object sender, EventArgs evt)
	{
		throw new NotImplementedException();
	}

	private void QCOM_StopSamplingUnit(UnitInfo unit)
	{
		throw new NotImplementedException();
	}
}
