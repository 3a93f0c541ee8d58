using System;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;

//	QCOM_GUIClass: coefficient data
public unsafe partial class QCOM_GUIClass : Form
{
	private unsafe string QCOM_BuildCoefficientDataLine(sbyte *conversionStrings, uint lineNumber)
	{
		throw new NotImplementedException();
	}

	private void QCOM_CheckForTransducerCoefficientData(UnitInfo unit)
	{
		throw new NotImplementedException();
	}

	private void QCOM_ConvertNativeCoefficientFileSet()
	{
		throw new NotImplementedException();
	}

	private void QCOM_DisplayRawCoefficientData(UnitInfo unit, uint fromModule)
	{
		throw new NotImplementedException();
	}

	private void QCOM_DisplayTCCheck(UnitInfo unit)
	{
		throw new NotImplementedException();
	}

	private void QCOM_EraseCoefficientDataFromDevice(UnitInfo unit)
	{
		throw new NotImplementedException();
	}

	private void QCOM_ExportCoefficientDataToFile(UnitInfo unit)
	{
		throw new NotImplementedException();
	}

	private void QCOM_MultipleCoefficientModuleClearSlot(UnitInfo unit, byte slotNumber)
	{
		throw new NotImplementedException();
	}

	private void QCOM_MultipleCoefficientModuleCopyToTransducer(UnitInfo unit, byte slotNumber)
	{
		throw new NotImplementedException();
	}

	private void QCOM_MultipleCoefficientModuleLoadSlot(UnitInfo unit, byte slotNumber)
	{
		throw new NotImplementedException();
	}

	private void QCOM_MultipleCoefficientModuleVerifySlot(UnitInfo unit, byte slotNumber)
	{
		throw new NotImplementedException();
	}

	private void QCOM_MultipleCoefficientTransducerClearSlot(UnitInfo unit, byte slotNumber)
	{
		throw new NotImplementedException();
	}

	private void QCOM_MultipleCoefficientTransducerCopyToModule(UnitInfo unit, byte slotNumber)
	{
		throw new NotImplementedException();
	}

	private void QCOM_MultipleCoefficientTransducerLoadSlot(UnitInfo unit, byte slotNumber)
	{
		throw new NotImplementedException();
	}

	private void QCOM_MultipleCoefficientTransducerVerifySlot(UnitInfo unit, byte slotNumber)
	{
		throw new NotImplementedException();
	}

	private void QCOM_PromptForDownloadCoefficientFiles()
	{
		throw new NotImplementedException();
	}

	private void QCOM_PromptForImportCoefficientDataFromFile(UnitInfo unit)
	{
		throw new NotImplementedException();
	}

	private void QCOM_PromptForRetrieveCoefficientFileParameters()
	{
		throw new NotImplementedException();
	}

	private uint QCOM_RetrieveCoefficientFileParameters(string coefficientFilePath, string[] parameterArray)
	{
		throw new NotImplementedException();
	}

	private float QCOM_ReverseFloatValue(float value)
	{
		throw new NotImplementedException();
	}

	private uint QCOM_ReverseIntegerValue(uint value)
	{
		throw new NotImplementedException();
	}

	private void QCOM_SetUpUnitMultipleCoefficientWindow(UnitInfo unit)
	{
		throw new NotImplementedException();
	}

	private void QCOM_UpdateMultipleCoefficientWindow(UnitInfo unit)
	{
		throw new NotImplementedException();
	}
}
