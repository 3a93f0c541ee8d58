using System;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;

//	QCOM_GUIClass: graphing
public partial class QCOM_GUIClass : Form
{
	private void QCOM_GraphingClearGraph(UnitInfo unit)
	{
		throw new NotImplementedException();
	}

	private double QCOM_GraphingConvertToCurrentUnits(double value, uint valueType)
	{
		throw new NotImplementedException();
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
