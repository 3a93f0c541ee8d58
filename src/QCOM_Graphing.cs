using System;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;

//	QCOM_GUIClass: graphing
public unsafe partial class QCOM_GUIClass : Form
{
	private void QCOM_GraphingClearGraph(UnitInfo unit)
	{
		throw new NotImplementedException();
	}

	//	converts a pressure in psi (0), a temperature in °C (1) or a current in mA (2) to the units shown now
	private double QCOM_GraphingConvertToCurrentUnits(double value, uint valueType)
	{
		switch (valueType)
		{
			case 0:
				return value * QCOM_PressureUnitsPerPSIArray[Module1.QCOM_CurrentPressureUnits];
			case 1:
				switch (Module1.QCOM_CurrentTemperatureUnits)
				{
					case 1:  return ((value * 9.0) / 5.0) + 32.0;
					case 2:  return value + 273.15;
					case 3:  return (((value * 9.0) / 5.0) + 32.0) + 459.67;
					default: return value;
				}
			default:
				return value;
		}
	}

	private void QCOM_GraphingDisplayAmperageDrawChecked(object sender, EventArgs evt)
	{
		throw new NotImplementedException();
	}

	private void QCOM_GraphingMilitaryTimeFormatChecked(object sender, EventArgs evt)
	{
		throw new NotImplementedException();
	}

	private void QCOM_GraphingSetDefaultBoundaryValues(UnitInfo unit)
	{
		throw new NotImplementedException();
	}

	private void QCOM_GraphingSuperimposePressureTemperatureChecked(object sender, EventArgs evt)
	{
		throw new NotImplementedException();
	}

	private void QCOM_GraphingUpdateDisplayWindow(UnitInfo unit)
	{
		throw new NotImplementedException();
	}

	private void QCOM_GraphingUseThickLinesChecked(object sender, EventArgs evt)
	{
		throw new NotImplementedException();
	}

	private void QCOM_GraphingValidateAmperageHighBoundaryValue(object sender, CancelEventArgs evt)
	{
		throw new NotImplementedException();
	}

	private void QCOM_GraphingValidateAmperageLowBoundaryValue(object sender, CancelEventArgs evt)
	{
		throw new NotImplementedException();
	}

	private void QCOM_GraphingValidatePressureHighBoundaryValue(object sender, CancelEventArgs evt)
	{
		throw new NotImplementedException();
	}

	private void QCOM_GraphingValidatePressureLowBoundaryValue(object sender, CancelEventArgs evt)
	{
		throw new NotImplementedException();
	}

	private void QCOM_GraphingValidateTemperatureHighBoundaryValue(object sender, CancelEventArgs evt)
	{
		throw new NotImplementedException();
	}

	private void QCOM_GraphingValidateTemperatureLowBoundaryValue(object sender, CancelEventArgs evt)
	{
		throw new NotImplementedException();
	}
}
