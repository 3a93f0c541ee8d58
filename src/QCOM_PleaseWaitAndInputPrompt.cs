/*
 * Handles the shared pause/resume toggle, the reusable "please wait" window, and a modal numeric
 * input prompt, plus several small button and mouse handlers. Bit 0x10000000 of
 * QCOM_GeneralInfo.flags records the paused state: the pause handler and the status-line handler
 * read it, and the pause handler sets and clears it. The please-wait window is built once with
 * action 1, then shown and hidden with later actions, and its Tag records its state (1 hidden, 2
 * shown). The input prompt and its key handler share Module1.QCOM_ModalKeyStroke: the prompt
 * clears it, the handler sets it during ShowDialog, and the prompt reads it afterwards to decide
 * the outcome.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO.Ports;
using System.Text;
using System.Windows.Forms;

public partial class QCOM_GUIClass : Form
{
	private void QCOM_PauseResumeButtonClicked(object sender, EventArgs evt)
	{
		// The paused bit selects the branch, so each click flips between resume (bit set) and
		// pause (bit clear), and every button caption is rewritten to offer the opposite action.
		if ((QCOM_GeneralInfo.flags & 0x10000000) != 0)
		{
			// The first argument is true when any of the four event-log levels is enabled, so the
			// message is recorded at every log level.
			QCOM_RecordEvent((Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled) ? true : false, "Resume button clicked");
			QCOM_ResumeElapsedTime();
			QCOM_GeneralInfo.flags &= ~0x10000000u;
			QCOM_StopPausedBlinker();
			readoutPauseResumeButton.Text = "Pause\nOperations";
			logAllPauseResumeButton.Text = "Pause All";
			testingPauseResumeButton.Text = "Pause All";
			// Only units within QCOM_MAX_UNIT_NUM that have an allocated entry flagged
			// QCOM_UNIT_EXISTS are touched, so gaps in the unit array are skipped rather than
			// dereferenced.
			for (uint unitNumber = 0u; unitNumber < Module1.QCOM_CurrentNumberOfUnits; unitNumber++)
			{
				if (unitNumber <= QCOM_MAX_UNIT_NUM && QCOM_UnitInfoArray[unitNumber] != null && (QCOM_UnitInfoArray[unitNumber].flags & QCOM_UNIT_EXISTS) == QCOM_UNIT_EXISTS)
				{
					graphingSingleStepButtonArray[unitNumber].Enabled = true;
					logUnitPauseResumeButtonArray[unitNumber].Text = "Pause All";
					graphingPauseResumeButtonArray[unitNumber].Text = "Pause All";
					if ((QCOM_GeneralInfo.testFlags & 0x100) != 0)
					{
						// The label's Name holds the text saved when pausing (see the pause
						// branch), so this puts back the state shown before the pause.
						testingStateLabelArray[unitNumber].Text = testingStateLabelArray[unitNumber].Name;
					}
				}
			}
			return;
		}
		QCOM_RecordEvent((Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled) ? true : false, "Pause button clicked");
		QCOM_PauseElapsedTime();
		QCOM_GeneralInfo.flags |= 0x10000000u;
		QCOM_StartPausedBlinker();
		readoutPauseResumeButton.Text = "Resume\nOperations";
		logAllPauseResumeButton.Text = "Resume All";
		testingPauseResumeButton.Text = "Resume All";
		for (uint unitIndex = 0u; unitIndex < Module1.QCOM_CurrentNumberOfUnits; unitIndex++)
		{
			if (unitIndex <= QCOM_MAX_UNIT_NUM && QCOM_UnitInfoArray[unitIndex] != null && (QCOM_UnitInfoArray[unitIndex].flags & QCOM_UNIT_EXISTS) == QCOM_UNIT_EXISTS)
			{
				// Single-stepping the graph is disabled while paused and re-enabled by the resume
				// branch.
				graphingSingleStepButtonArray[unitIndex].Enabled = false;
				logUnitPauseResumeButtonArray[unitIndex].Text = "Resume All";
				graphingPauseResumeButtonArray[unitIndex].Text = "Resume All";
				if ((QCOM_GeneralInfo.testFlags & 0x100) != 0)
				{
					// The current text must be stashed in Name before being overwritten with
					// "Paused", or resume would have nothing to restore.
					testingStateLabelArray[unitIndex].Name = testingStateLabelArray[unitIndex].Text;
					testingStateLabelArray[unitIndex].Text = "Paused";
				}
			}
		}
	}

	private void QCOM_PauseResumeButtonMouseEntered(object sender, EventArgs evt)
	{
		// The status text offers the action the next click would perform, such as "Resumes ..."
		// while paused.
		QCOM_UpdateStatusLine((((QCOM_GeneralInfo.flags & 0x10000000) != 0) ? "Resumes" : "Pauses") + " active sampling, logging, testing, and graphing for all units");
	}

	private void QCOM_PerformCommandLineTasks()
	{
		string functionName = "QCOM_PerformCommandLineTasks";
		object[] eventParams = new object[1] { functionName };
		// Only records entry and exit, with no work between them.
		QCOM_RecordEvent((Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled) ? true : false, "{0} called", eventParams);
		eventParams = new object[1] { functionName };
		QCOM_RecordEvent((Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled) ? true : false, "{0} concluded", eventParams);
	}

	private void QCOM_PerformExperimentalExercise()
	{
		string functionName = "QCOM_PerformExperimentalExercise";
		object[] eventParams = new object[1] { functionName };
		QCOM_RecordEvent((Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled) ? true : false, "{0} called", eventParams);
		object[] noParams = new object[0];
		// Strips the class prefix up to "::", leaving "QCOM_PerformExperimentalExercise" as the
		// message title.
		string name = ((!"QCOM_GUIClass::QCOM_PerformExperimentalExercise".Contains("::")) ? "QCOM_GUIClass::QCOM_PerformExperimentalExercise" : "QCOM_GUIClass::QCOM_PerformExperimentalExercise".Substring("QCOM_GUIClass::QCOM_PerformExperimentalExercise".IndexOf("::") + 2));
		QCOM_DisplayModalMessage(true, 1u, name, "No experiment to perform", noParams);
		eventParams = new object[1] { functionName };
		QCOM_RecordEvent((Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled) ? true : false, "{0} concluded", eventParams);
	}

	private void QCOM_PerformExperiments()
	{
		// Read before the enabled check, but used only in the log message when experiments are
		// enabled.
		uint experimentNumber = Module1.QCOM_CurrentExperimentNumber;
		string functionName = "QCOM_PerformExperiments";
		if (Module1.QCOM_ExperimentsEnabled)
		{
			// When enabled, the method only logs the call with the experiment number and then its
			// conclusion.
			object[] eventParams = new object[2] { functionName, experimentNumber };
			QCOM_RecordEvent((Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled) ? true : false, "{0} called for experiment {1:D}", eventParams);
			eventParams = new object[1] { functionName };
			QCOM_RecordEvent((Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled) ? true : false, "{0} concluded", eventParams);
		}
		else
		{
			object[] noParams = new object[0];
			string name = ((!"QCOM_GUIClass::QCOM_PerformExperiments".Contains("::")) ? "QCOM_GUIClass::QCOM_PerformExperiments" : "QCOM_GUIClass::QCOM_PerformExperiments".Substring("QCOM_GUIClass::QCOM_PerformExperiments".IndexOf("::") + 2));
			QCOM_DisplayModalMessage(true, 1u, name, "Experiments are not enabled", noParams);
		}
	}

	/// <summary>
	/// Dispatches on action: 1 builds the hidden window, 2 sizes, titles and shows it, 3 re-shows
	/// it unchanged, 4 and 5 hide it and restore the cursor, and 7 disposes it. Other values only
	/// format the message.
	/// </summary>
	private void QCOM_PleaseWait(uint action, string formatString, params object[] parameters)
	{
		string messageString = null;
		// In command-line mode no window is created or shown, so later actions find nothing to act
		// on.
		if (Module1.QCOM_CommandLineOnly)
		{
			return;
		}
		if (formatString != null && formatString.Length != 0)
		{
			messageString = string.Format(formatString, parameters);
		}
		switch (action)
		{
		case 1u:
			// Tag starts at 1 (hidden). Closing is intercepted by QCOM_PleaseWaitClosingWindow so
			// the same window can be shown again.
			pleaseWaitWindow = new Form();
			pleaseWaitWindow.TopMost = true;
			pleaseWaitWindow.Tag = 1;
			pleaseWaitWindow.Icon = QCOM_SoftwareIcon;
			pleaseWaitWindow.BackgroundImage = whiteSandBackground;
			pleaseWaitWindow.FormBorderStyle = FormBorderStyle.Fixed3D;
			pleaseWaitWindow.StartPosition = FormStartPosition.CenterScreen;
			pleaseWaitWindow.MaximizeBox = false;
			pleaseWaitWindow.MinimizeBox = false;
			pleaseWaitWindow.HelpButton = false;
			pleaseWaitLabel = new Label();
			pleaseWaitLabel.Text = "Please wait . . .";
			pleaseWaitLabel.Font = new Font(FontFamily.GenericSansSerif, 12f, FontStyle.Bold);
			pleaseWaitLabel.Size = new Size(124, 20);
			pleaseWaitLabel.BackColor = Color.Transparent;
			pleaseWaitWindow.Controls.Add(pleaseWaitLabel);
			pleaseWaitWindow.FormClosing += QCOM_PleaseWaitClosingWindow;
			break;
		case 2u:
			if (pleaseWaitWindow != null)
			{
				Cursor = Cursors.WaitCursor;
				// A window already shown is hidden and repainted first, so the new title and size
				// appear on a fresh show.
				if ((int)pleaseWaitWindow.Tag == 2)
				{
					pleaseWaitWindow.Hide();
					pleaseWaitWindow.Update();
				}
				if (messageString != null && messageString.Length != 0)
				{
					pleaseWaitWindow.Text = messageString;
					// Width is the wider of the message and the "Please wait . . ." text, plus
					// 124. For example, with widths of 200 and 110 the window becomes 324 by 100.
					uint textWidth = ((QCOM_StringWidth(messageString) > QCOM_StringWidth("Please wait . . .")) ? QCOM_StringWidth(messageString) : QCOM_StringWidth("Please wait . . ."));
					pleaseWaitWindow.Size = new Size((int)textWidth + 124, 100);
				}
				else
				{
					pleaseWaitWindow.Text = "QCOM";
					pleaseWaitWindow.Size = new Size((int)QCOM_StringWidth("Please wait . . .") + 124, 100);
				}
				if (pleaseWaitLabel != null)
				{
					// Centres the 124-pixel label horizontally. A 324-wide window gives x = (324 -
					// 124) / 2 = 100. Math.Abs keeps the position non-negative.
					pleaseWaitLabel.Location = new Point(Math.Abs(pleaseWaitWindow.Width - pleaseWaitLabel.Width) / 2, 20);
				}
				pleaseWaitWindow.Show();
				pleaseWaitWindow.Tag = 2;
				pleaseWaitWindow.Update();
			}
			break;
		case 3u:
			if (pleaseWaitWindow != null)
			{
				pleaseWaitWindow.Show();
				pleaseWaitWindow.Tag = 2;
				pleaseWaitWindow.Update();
			}
			break;
		case 4u:
		case 5u:
			// Hides only a window whose Tag says it is shown. The wait cursor set by action 2 is
			// reset either way.
			if (pleaseWaitWindow != null && (int)pleaseWaitWindow.Tag == 2)
			{
				pleaseWaitWindow.Hide();
				pleaseWaitWindow.Tag = 1;
				pleaseWaitWindow.Update();
			}
			Cursor = Cursors.Default;
			break;
		case 7u:
			pleaseWaitLabel?.Dispose();
			if (pleaseWaitWindow != null)
			{
				pleaseWaitWindow.Close();
				pleaseWaitWindow?.Dispose();
			}
			break;
		}
	}

	private void QCOM_PleaseWaitClosingWindow(object sender, FormClosingEventArgs evt)
	{
		// Cancelling the close keeps the window object alive. The window is hidden instead and
		// marked with Tag 1.
		evt.Cancel = true;
		if (pleaseWaitWindow != null)
		{
			pleaseWaitWindow.Tag = 1;
			pleaseWaitWindow.Hide();
			pleaseWaitWindow.Update();
		}
	}

	private void QCOM_PrecisionUpDownClicked(object sender, EventArgs evt)
	{
		QCOM_RecordEvent((Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled) ? true : false, "Precision Up/Down clicked");
		// Clicks and double-clicks both apply the precision through the same call.
		QCOM_SetDecimalPrecision();
	}

	private void QCOM_PrecisionUpDownDoubleClicked(object sender, MouseEventArgs evt)
	{
		QCOM_RecordEvent((Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled) ? true : false, "Precision Up/Down double-clicked");
		QCOM_SetDecimalPrecision();
	}

	private void QCOM_PrintFileButtonClicked(object sender, EventArgs evt)
	{
		object[] noParams = new object[0];
		QCOM_RecordEvent((Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled) ? true : false, "Print function clicked", noParams);
		noParams = new object[0];
		string name = ((!"QCOM_GUIClass::QCOM_PrintFileButtonClicked".Contains("::")) ? "QCOM_GUIClass::QCOM_PrintFileButtonClicked" : "QCOM_GUIClass::QCOM_PrintFileButtonClicked".Substring("QCOM_GUIClass::QCOM_PrintFileButtonClicked".IndexOf("::") + 2));
		// Passes the verbose-message setting as the first argument, where other calls here pass
		// true.
		QCOM_DisplayModalMessage(Module1.QCOM_VerboseMessagesEnabled, 1u, name, "Function under development", noParams);
	}

	private void QCOM_ProgramInformationCloseWindow(object sender, EventArgs evt)
	{
		QCOM_RecordEvent((Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled) ? true : false, "Program Info window closed");
		programInfoWindow.Close();
	}

	/// <summary>
	/// Shows a modal dialog with the formatted message, a text box and OK/Cancel buttons, then
	/// parses the entry into *inputValue. Returns true only when the entry is accepted and parses.
	/// It also leaves Module1.QCOM_ModalKeyStroke set for the caller to inspect.
	/// </summary>
	private unsafe bool QCOM_PromptInputModal(string titleString, string suggestedInputString, uint* inputValue, StringBuilder inputStringBuilder, uint maximumInputStringSize, string formatString, params object[] parameters)
	{
		string functionName = "QCOM_PromptInputModal";
		object[] eventParams = new object[1] { functionName };
		QCOM_RecordEvent((Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled) ? true : false, "{0} called", eventParams);
		bool result = false;
		// With no message, no dialog is shown and the method returns false.
		if (formatString == null || formatString.Length == 0)
		{
			eventParams = new object[2] { functionName, "Cancel" };
			QCOM_RecordEvent((Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled) ? true : false, "{0} concluded, returning {1}", eventParams);
			return false;
		}
		string msgString = string.Format(formatString, parameters);
		Form form = new Form();
		int titleWidth = 0;
		if (titleString != null && titleString.Length != 0)
		{
			form.Text = titleString;
			titleWidth = (int)QCOM_StringWidth(titleString);
		}
		else
		{
			form.Text = "QCOM";
		}
		form.Icon = QCOM_SoftwareIcon;
		form.BackgroundImage = new Bitmap(Application.StartupPath + "/QCOM-BG-LightPoplar.bmp", true);
		form.FormBorderStyle = FormBorderStyle.FixedDialog;
		form.StartPosition = FormStartPosition.CenterScreen;
		form.TopMost = true;
		form.MaximizeBox = false;
		form.MinimizeBox = false;
		form.HelpButton = false;
		// Newlines are normalised before splitting so each line becomes one label placed 17 pixels
		// below the previous one, starting at y = 10.
		msgString = msgString.Replace(Environment.NewLine, "\n");
		string[] lines = msgString.Split('\r', '\n');
		int maxLineWidth = 0;
		Label label = null;
		for (int i = 0; i < lines.Length; i++)
		{
			string line = lines[i];
			// maxLineWidth keeps a running maximum of measured width plus half the character
			// count. A 20-character line measuring 150 counts as 160.
			maxLineWidth = ((maxLineWidth > (int)QCOM_StringWidth(line) + line.Length / 2) ? maxLineWidth : ((int)QCOM_StringWidth(line) + line.Length / 2));
			label = new Label();
			label.Location = new Point(10, i * 17 + 10);
			label.Size = new Size(maxLineWidth, 17);
			label.TextAlign = ContentAlignment.MiddleLeft;
			label.Text = line;
			label.ForeColor = Color.Black;
			label.BackColor = Color.Transparent;
			form.Controls.Add(label);
			maxLineWidth = ((maxLineWidth > label.Width) ? maxLineWidth : label.Width);
		}
		int minimumWidth = titleWidth + 100;
		int candidateWidth = ((maxLineWidth + 25 > minimumWidth) ? (maxLineWidth + 25) : minimumWidth);
		// Width is the largest of widest line + 25, title width + 100, and 280. Lines at 160 and a
		// title of 80 give max(185, 180, 280) = 280. Height is (lines + 5) * 17, so two lines give
		// 119.
		int width = ((candidateWidth > 280) ? ((maxLineWidth + 25 > minimumWidth) ? (maxLineWidth + 25) : minimumWidth) : 280);
		form.Size = new Size(width, (lines.Length + 5) * 17);
		TextBox textBox = new TextBox();
		textBox.Size = new Size(60, 20);
		// The text box sits 50 pixels left of centre and 62 pixels above the bottom, and the OK
		// button is placed relative to it.
		textBox.Location = new Point(form.Width / 2 - 50, form.Height - 62);
		textBox.Multiline = false;
		textBox.AcceptsReturn = false;
		textBox.AcceptsTab = false;
		textBox.WordWrap = false;
		textBox.ReadOnly = false;
		textBox.MaxLength = (int)maximumInputStringSize;
		textBox.TextAlign = HorizontalAlignment.Center;
		textBox.BackColor = Color.White;
		if (suggestedInputString != null && suggestedInputString.Length != 0)
		{
			textBox.Text = suggestedInputString;
		}
		form.Controls.Add(textBox);
		Button okButton = new Button();
		okButton.Text = "OK";
		okButton.Location = new Point(textBox.Right + 10, textBox.Top - 2);
		okButton.Size = new Size(40, 25);
		okButton.BackgroundImage = new Bitmap(Application.StartupPath + "/QCOM-BG-Sand.jpg", true);
		okButton.DialogResult = DialogResult.OK;
		if (okButton != null)
		{
			okButton.BackColor = Color.Transparent;
			okButton.Cursor = Cursors.Hand;
		}
		// Both buttons share the key handler so letter shortcuts work whichever button has focus.
		okButton.KeyPress += QCOM_PromptKeyPressed;
		form.AcceptButton = okButton;
		form.Controls.Add(okButton);
		Button cancelButton = new Button();
		cancelButton.Text = "Cancel";
		cancelButton.Location = new Point(form.Width - 70, okButton.Top);
		cancelButton.Size = new Size(50, 25);
		cancelButton.BackgroundImage = new Bitmap(Application.StartupPath + "/QCOM-BG-Sand.jpg", true);
		cancelButton.DialogResult = DialogResult.Cancel;
		if (cancelButton != null)
		{
			cancelButton.BackColor = Color.Transparent;
			cancelButton.Cursor = Cursors.Hand;
		}
		cancelButton.KeyPress += QCOM_PromptKeyPressed;
		form.CancelButton = cancelButton;
		form.Controls.Add(cancelButton);
		// Cleared before showing so a value left from an earlier prompt cannot decide this one.
		Module1.QCOM_ModalKeyStroke = 0u;
		form.ShowDialog();
		// A stroke of 27 (the Escape character) skips both branches, so result stays false and no
		// outcome is logged.
		if (Module1.QCOM_ModalKeyStroke != 27)
		{
			// A stroke of 89 (stored for k, s, x or y) accepts even if the Cancel button was
			// clicked. A stroke of 78 (stored for b, d or n) rejects even if OK was clicked.
			// Otherwise the dialog result decides.
			if (Module1.QCOM_ModalKeyStroke == 89 || (Module1.QCOM_ModalKeyStroke != 78 && form.DialogResult == DialogResult.OK))
			{
				result = true;
				// An accepted entry that fails to parse turns into a false result after a warning,
				// so callers must check the return value and not only the key stroke.
				if (QCOM_ParseAndConvertStringToUnsigned(textBox.Text, inputValue))
				{
					if (inputStringBuilder != null)
						inputStringBuilder.Length = (int)maximumInputStringSize;
					if (textBox.Text != null && textBox.Text.Length != 0 && inputStringBuilder != null)
					{
						inputStringBuilder.Clear();
						inputStringBuilder.Insert(0, textBox.Text);
					}
				}
				else
				{
					QCOM_PromptYesNoModal("Invalid Characters", null, null, "The entry contains invalid characters;\nenter only decimal digits");
					QCOM_RecordEvent((Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled) ? true : false, "!!! " + "    Attempted entry of '{0}'", textBox.Text);
					result = false;
				}
				QCOM_RecordEvent((Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled) ? true : false, "Prompt for Input with title '{0}' and text\n'{1}'\nresulted in '{2}'", titleString, msgString, (!result) ? cancelButton.Text : textBox.Text);
			}
			else
			{
				result = false;
				if (Module1.QCOM_ModalKeyStroke != 78)
				{
					// Any rejection other than 78 is reported as 27, so after cancelling a caller
					// sees only 27 or 78.
					Module1.QCOM_ModalKeyStroke = 27u;
				}
				QCOM_RecordEvent((Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled) ? true : false, "Prompt for Input with title '{0}' and text\n'{1}'\nresulted in '{2}'", titleString, msgString, cancelButton.Text);
			}
		}
		// The bitmaps loaded for the form and buttons are disposed explicitly along with the form.
		// Refresh then repaints the main window behind the closed dialog.
		form.BackgroundImage.Dispose();
		okButton.BackgroundImage.Dispose();
		cancelButton.BackgroundImage.Dispose();
		form?.Dispose();
		Refresh();
		eventParams = new object[2]
		{
			functionName,
			(!result) ? "Cancel" : "Accept"
		};
		QCOM_RecordEvent((Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled) ? true : false, "{0} concluded, returning {1}", eventParams);
		return result;
	}

	private void QCOM_PromptKeyPressed(object sender, KeyPressEventArgs evt)
	{
		// Reset first so keys outside the handled set do not inherit an earlier stroke.
		Module1.QCOM_ModalKeyStroke = 0u;
		// Letters b, d, k, n, s, x and y (either case) are shortcuts. Other keys are stored as
		// their character code.
		if (evt.KeyChar != 'b' && evt.KeyChar != 'B' && evt.KeyChar != 'd' && evt.KeyChar != 'D' && evt.KeyChar != 'k' && evt.KeyChar != 'K' && evt.KeyChar != 'n' && evt.KeyChar != 'N' && evt.KeyChar != 's' && evt.KeyChar != 'S' && evt.KeyChar != 'x' && evt.KeyChar != 'X' && evt.KeyChar != 'y' && evt.KeyChar != 'Y')
		{
			Module1.QCOM_ModalKeyStroke = evt.KeyChar;
			switch (Module1.QCOM_ModalKeyStroke)
			{
			// Escape and space click the button that has focus. Other non-shortcut keys are stored
			// without closing the dialog.
			case 27u:
			case 32u:
				evt.Handled = true;
				(sender as Button).PerformClick();
				break;
			}
		}
		else
		{
			// b, d and n map to 78, and k, s, x and y map to 89. The prompt reads these values
			// after ShowDialog returns.
			Module1.QCOM_ModalKeyStroke = ((evt.KeyChar == 'b' || evt.KeyChar == 'B' || evt.KeyChar == 'd' || evt.KeyChar == 'D' || evt.KeyChar == 'n' || evt.KeyChar == 'N') ? 78u : 89u);
			evt.Handled = true;
			(sender as Button).PerformClick();
		}
		object[] eventParams = new object[3] { evt.KeyChar, (uint) evt.KeyChar, Module1.QCOM_ModalKeyStroke };
		QCOM_RecordEvent((Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled) ? true : false, "Prompt key '{0}' (0x{1:X2}) pressed, resulting in a key stroke value of {2:D}", eventParams);
	}
}
