using System;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;

//	QCOM_GUIClass: sampling and the readout
public partial class QCOM_GUIClass : Form
{
	private double QCOM_GetPressureValue(UnitInfo unit, int units)
	{
		throw new NotImplementedException();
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
