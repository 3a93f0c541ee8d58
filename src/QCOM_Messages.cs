using System;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;

//	QCOM_GUIClass: e-mail and text messages, support log, update checks, help
public partial class QCOM_GUIClass : Form
{
	private void QCOM_CheckForCurrentSoftwareVersion(bool messagesEnabled)
	{
		throw new NotImplementedException();
	}

	private void QCOM_GenerateSupportLog()
	{
		throw new NotImplementedException();
	}

	private bool QCOM_InternetIsAvailable()
	{
		throw new NotImplementedException();
	}

	private void QCOM_ProgramInformationDisplayWindow()
	{
		throw new NotImplementedException();
	}

	private void QCOM_SendEmailMessage(string subjectString, string messageString)
	{
		throw new NotImplementedException();
	}

	private void QCOM_SendTextMessage(string subjectString, string messageString)
	{
		throw new NotImplementedException();
	}

	private void QCOM_ValidateEmailMessageAddresses(object sender, CancelEventArgs evt)
	{
		throw new NotImplementedException();
	}

	private void QCOM_ValidateTextMessageNumbers(object sender, CancelEventArgs evt)
	{
		throw new NotImplementedException();
	}
}
