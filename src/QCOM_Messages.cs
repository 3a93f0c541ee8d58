using System;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;

//	QCOM_GUIClass: e-mail and text messages, support log, update checks, help
public unsafe partial class QCOM_GUIClass : Form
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
		string functionName = "QCOM_ValidateEmailMessageAddresses";
		string toAddress = QCOM_CleanUpTextBoxTextString(expertEmailMessageToAddressBox.Text);
		string ccAddress = QCOM_CleanUpTextBoxTextString(expertEmailMessageCCAddressBox.Text);

		if (((toAddress.Length == 0) || QCOM_EmailAddressFormatIsValid(toAddress)) && ((ccAddress.Length == 0) || QCOM_EmailAddressFormatIsValid(ccAddress)))
		{
			QCOM_GeneralInfo.emailMessageToAddress = toAddress;
			QCOM_GeneralInfo.emailMessageCCAddress = ccAddress;
			expertEmailMessageToAddressBox.Text = toAddress;
			expertEmailMessageCCAddressBox.Text = ccAddress;
			QCOM_RecordEvent(Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled, "    {0} : E-mail to '{1}' cc '{2}'", functionName, toAddress, ccAddress);
			QCOM_UpdateMessageChecks();
			evt.Cancel = false;
		}
		else
		{
			QCOM_ErrorAlert(functionName, null, 0, 0x110, "An e-mail address must have the form name@domain.ext");
			evt.Cancel = true;
		}
	}

	private void QCOM_ValidateTextMessageNumbers(object sender, CancelEventArgs evt)
	{
		string functionName = "QCOM_ValidateTextMessageNumbers";
		string toNumber = QCOM_CleanUpTextBoxTextString(expertTextMessageToNumberBox.Text).Replace("-", "").Replace(".", "");
		string ccNumber = QCOM_CleanUpTextBoxTextString(expertTextMessageCCNumberBox.Text).Replace("-", "").Replace(".", "");

		if (QCOM_TextMessageNumberIsValid(toNumber) && QCOM_TextMessageNumberIsValid(ccNumber))
		{
			QCOM_GeneralInfo.textMessageToNumber = toNumber;
			QCOM_GeneralInfo.textMessageCCNumber = ccNumber;
			expertTextMessageToNumberBox.Text = toNumber;
			expertTextMessageCCNumberBox.Text = ccNumber;
			QCOM_RecordEvent(Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled, "    {0} : Text to '{1}' cc '{2}'", functionName, toNumber, ccNumber);
			QCOM_UpdateMessageChecks();
			evt.Cancel = false;
		}
		else
		{
			QCOM_ErrorAlert(functionName, null, 0, 0x110, "A text message number must have ten digits");
			evt.Cancel = true;
		}
	}

	//	a text message number is empty or has ten digits
	private bool QCOM_TextMessageNumberIsValid(string number)
	{
		if ((number.Length != 0) && (number.Length != 10))
			return false;
		foreach (char digit in number)
		{
			if (!Char.IsDigit(digit))
				return false;
		}
		return true;
	}
}
