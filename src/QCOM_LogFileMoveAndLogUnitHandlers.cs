#if X86
using Microsoft.VisualC;
#endif
using System;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;



public partial class QCOM_GUIClass : System.Windows.Forms.Form
{
    private void QCOM_LogAllUpdateCaptions()
	{
		const string funcName = "QCOM_LogAllUpdateCaptions";
	        
		QCOM_RecordEvent(Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled, "{0} called", funcName);
		
		for(uint unitNumber = 0;  unitNumber < Module1.QCOM_CurrentNumberOfUnits;  ++unitNumber)
		{
			if(unitNumber <= 20)
			{
				if(QCOM_UnitInfoArray[unitNumber] != null)
				{
					UnitInfo unitInfo = QCOM_UnitInfoArray[unitNumber];
					
					if((unitInfo.flags & 0x80008009u) == 0x80008009u)
					{
						QCOM_LogUnitUpdateCaptions(unitInfo);
					}
				}
			}
		}

		QCOM_RecordEvent(Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled, "{0} concluded", funcName);
	}
	
	/* QCOM_LogAllWrapDisplayChecked() is the Event Handler for logAllWrapDisplayCheckBox.CheckedChanged */
	private void QCOM_LogAllWrapDisplayChecked(object sender, EventArgs evt)
	{
		QCOM_ToggleGeneralLogFlagThenSetUnitFlags(QCOM_DATA_LOG_DISPLAY_WRAP, QCOM_DATA_LOG_DISPLAY_WRAP);

		String checkedOrUnCheckedString;
		if((QCOM_GeneralInfo.logFlags & QCOM_DATA_LOG_DISPLAY_WRAP) != 0)
               checkedOrUnCheckedString = "checked";
        else
               checkedOrUnCheckedString = "un-checked";

		QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "Log All File Wrap Text {0}", checkedOrUnCheckedString);
	}

	void QCOM_LogFileMovePair(string sourcePathString, string destinationPathString)
	{
		const string funcName = "QCOM_LogFileMovePair";

		QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0} called", funcName);

        if(	(sourcePathString      != null) && (sourcePathString.Length      != 0) &&
            (destinationPathString != null) && (destinationPathString.Length != 0))
		{
			sourcePathString      = sourcePathString.Trim();
			destinationPathString = destinationPathString.Trim();
            // the source .log file may exist in an empty form (length == 0), if so, get rid of it
            // if a .log file exists with the same path & root name as the destination, that destination .log file is deleted
            string data = null;
			
			if(File.Exists(sourcePathString))
			{
				if(new FileInfo(sourcePathString).Length == 0)
				{
					File.Delete(sourcePathString);	Thread.Sleep(100);
				}
				
				// we remove a possible .log destination file because we are creating a file for the wrong unit
				if(File.Exists(destinationPathString))
				{
					File.Delete(destinationPathString);	Thread.Sleep(100);
				}

				var sourceLogExtension = Path.GetExtension(sourcePathString);
				var destinationLogExtension = Path.GetExtension(destinationPathString);
				
				if(string.Compare(sourceLogExtension, destinationLogExtension, true) != 0)
				{
					// the filenames differ, we need to convert
                    if(File.Exists(sourcePathString))
					{
						// we want to read the file in old mode, despite the extension
						StreamReader streamReader = File.OpenText(sourcePathString);
						if(streamReader != null)
						{
							data = streamReader.ReadToEnd();	streamReader.Close();
						}
						
						string convertedData;
						
						if(sourcePathString.EndsWith(".log", StringComparison.OrdinalIgnoreCase))
						{
							convertedData =
							   QCOM_ConvertLogDataToCSV(data);
						}
						else
						{
							convertedData =
							   QCOM_ConvertCSVToLogData(data);
						}

						// check the destination file exists...
						// we remove a possible .log destination file because we are creating a file for the wrong unit
						if(File.Exists(destinationPathString))
						{
							File.Delete(destinationPathString);	Thread.Sleep(100);
						}

                        // if it does (or does not) write the converted data to the destination file
                        StreamWriter streamWriter = File.CreateText(destinationPathString);
						if(streamWriter != null)
						{
                            streamWriter.WriteLine(convertedData);	streamWriter.Close();
						}
					}
				}
				else if(File.Exists(sourcePathString))
				{
					File.Move(sourcePathString, destinationPathString);
				}

				QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "    Moved\n    {0}\n    to\n    {1}", sourcePathString, destinationPathString);
			}

            // Now the .csv file
            if (sourcePathString.EndsWith(".log", StringComparison.OrdinalIgnoreCase)) {
                sourcePathString = Path.ChangeExtension(sourcePathString, ".csv");
            } else {
                sourcePathString = Path.ChangeExtension(sourcePathString, ".log");
            }
            if(destinationPathString.EndsWith(".log", StringComparison.OrdinalIgnoreCase)) {
                destinationPathString = Path.ChangeExtension(destinationPathString, ".csv");
            } else {
                destinationPathString = Path.ChangeExtension(destinationPathString, ".log");
            }

            
            if(File.Exists(sourcePathString))
			{
				if(new FileInfo(sourcePathString).Length == 0)
				{
					File.Delete(sourcePathString);	Thread.Sleep(100);
				}
				
				// we remove a possible .log destination file because we are creating a file for the wrong unit
				if(File.Exists(destinationPathString))
				{
					File.Delete(destinationPathString);	Thread.Sleep(100);
				}

				var sourceLogExtension = Path.GetExtension(sourcePathString);
				var destinationLogExtension = Path.GetExtension(destinationPathString);
				
				if(string.Compare(sourceLogExtension, destinationLogExtension, true) != 0)
				{
					// the filenames differ, we need to convert
                    if(File.Exists(sourcePathString))
					{
						// we want to read the file in old mode, despite the extension
						var streamReader = File.OpenText(sourcePathString);
						if(streamReader != null)
						{
							data = streamReader.ReadToEnd();	streamReader.Close();
						}

						string convertedData;
						if(sourcePathString.EndsWith(".log", StringComparison.OrdinalIgnoreCase))
						{
							convertedData =
							   QCOM_ConvertLogDataToCSV(data);
						}
						else
						{
							convertedData =
							   QCOM_ConvertCSVToLogData(data);
						}

						// check the destination file exists...
						// we remove a possible .log destination file because we are creating a file for the wrong unit
						if(File.Exists(destinationPathString))
						{
							File.Delete(destinationPathString);	Thread.Sleep(100);
						}

                        // if it does (or does not) write the converted data to the destination file
                        var streamWriter = File.CreateText(destinationPathString);
						if(streamWriter != null)
						{
                            streamWriter.WriteLine(convertedData);	streamWriter.Close();
						}
					}
				}
				else if(File.Exists(sourcePathString))
				{
					File.Move(sourcePathString, destinationPathString);
				}

				QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "    Moved\n    {0}\n    to\n    {1}", sourcePathString, destinationPathString);
			}
		}

		QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0} concluded", funcName);
	}
	
	/* QCOM_LogUnitBothFileFormatsChecked() is the Event Handler for logUnitBothFileFormatsCheckBox.CheckedChanged */
	private void QCOM_LogUnitBothFileFormatsChecked(object sender, EventArgs evt)
	{
		const string funcName = "QCOM_LogUnitBothFileFormatsChecked";
		
		uint unitNumber = (uint)(((CheckBox)sender).Tag);
		if(unitNumber <= 20 && QCOM_UnitInfoArray[unitNumber] != null)
		{
			QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0}({1:D}) called", funcName, unitNumber);
			UnitInfo unitInfo = QCOM_UnitInfoArray[unitNumber];
	
			QCOM_ToggleUnitLogFlagThenSetGeneralFlag(unitInfo, QCOM_DATA_LOG_SAVE_BOTH_FORMATS, QCOM_DATA_LOG_SAVE_BOTH_FORMATS);
		
            String selectedOrDeSelected;
			if((unitInfo.dataLogFlags & QCOM_DATA_LOG_SAVE_BOTH_FORMATS) != 0)
	               selectedOrDeSelected = "selected";
            else
	               selectedOrDeSelected = "de-selected";

			QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "    Both CSV and Text file formats {0} for module {1}", selectedOrDeSelected, unitInfo.moduleSerialNumber);

			QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0} concluded", funcName);
		}
		else
		{
			QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "!!! " + "{0} called with invalid unit number {1:D}", funcName, unitNumber);
		}		
	}

	/* QCOM_LogUnitClearCommentButtonClicked() is the Event Handler for logUnitClearCommentButton.Click */
	private void QCOM_LogUnitClearCommentButtonClicked(object sender, EventArgs evt)
	{
		const string funcName = "QCOM_LogUnitClearCommentButtonClicked";
		
		uint unitNumber = (uint)(((Button)sender).Tag);
		if(unitNumber <= 20 && QCOM_UnitInfoArray[unitNumber] != null)
		{
			QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0}({1:D}) called", funcName, unitNumber);
			UnitInfo unitInfo = QCOM_UnitInfoArray[unitNumber];

			logUnitInsertCommentBoxArray[unitNumber].Clear();
		
			QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "    Log Clear Comment button clicked for module {0}", unitInfo.moduleSerialNumber);
			
			QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0} concluded", funcName);
		}
		else
		{
			QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "!!! " + "{0} called with invalid unit number {1:D}", funcName, unitNumber);
		}		
	}
	
	/* QCOM_LogUnitClearDataButtonClicked() is the Event Handler for logClearDataButton.Click */
	private void QCOM_LogUnitClearDataButtonClicked(object sender, System.EventArgs evt)
	{
		const string funcName = "QCOM_LogUnitClearDataButtonClicked";
		
		uint unitNumber = (uint)(((Button)sender).Tag);
		if(unitNumber <= 20 && QCOM_UnitInfoArray[unitNumber] != null)
		{
			QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0}({1:D}) called", funcName, unitNumber);
			UnitInfo unitInfo = QCOM_UnitInfoArray[unitNumber];
		
			QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "    Clear Data Log button clicked for module {0}", unitInfo.moduleSerialNumber);
			
			QCOM_ClearDataLog(unitInfo);
		
			QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0} concluded", funcName);
		}
		else
		{
			QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "!!! " + "{0} called with invalid unit number {1:D}", funcName, unitNumber);
		}		
	}
	
	/* QCOM_LogUnitCloseWindow() is the Event Handler for logUnitWindowSelectionButton.Click */
private void QCOM_LogUnitCloseWindow(object sender, EventArgs evt)
{
	const string funcName = "QCOM_LogUnitCloseWindow";
	
	uint unitNumber = (uint)(((Button)sender).Tag);
	if(unitNumber <= 20 && QCOM_UnitInfoArray[unitNumber] != null)
	{
		QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0}({1:D}) called", funcName, unitNumber);
		UnitInfo unitInfo = QCOM_UnitInfoArray[unitNumber];

		QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "    Data Logging window closed for module {0}", unitInfo.moduleSerialNumber);
		
		logUnitWindowArray[unitNumber].Hide();

		QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0} concluded", funcName);
	}
	else
	{
		QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "!!! " + "{0} called with invalid unit number {1:D}", funcName, unitNumber);
	}
}
		
    /* QCOM_LogUnitClosingWindow() is the Event Handler for logUnitWindowArray FormClosing */
    private void QCOM_LogUnitClosingWindow(object sender, FormClosingEventArgs evt)
	{
		const string funcName = "QCOM_LogUnitClosingWindow";

		uint unitNumber = (uint)(((Form)sender).Tag);
		evt.Cancel    = true;	// cause windows closing event to be cancelled, we'll just hide them instead

		if(unitNumber <= 20 && QCOM_UnitInfoArray[unitNumber] != null)
		{
			QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0}({1:D}) called", funcName, unitNumber);
			UnitInfo unitInfo = QCOM_UnitInfoArray[unitNumber];

			QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "    Data Logging window button closed for module {0}", unitInfo.moduleSerialNumber);
			
			logUnitWindowArray[unitNumber].Hide();

			QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0} concluded", funcName);
		}
		else
		{
			QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "!!! " + "{0} called with invalid unit number {1:D}", funcName, unitNumber);
		}
	}
	
/* QCOM_LogUnitCommentTimeStampChecked() is the Event Handler for logUnitCommentTimeStampCheckBox.CheckedChanged */
private void QCOM_LogUnitCommentTimeStampChecked(object sender, EventArgs evt)
{
	const string funcName = "QCOM_LogUnitCommentTimeStampChecked";
	
	uint unitNumber = (uint)(((CheckBox)sender).Tag);
	if(unitNumber <= 20 && QCOM_UnitInfoArray[unitNumber] != null)
	{
		QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0}({1:D}) called", funcName, unitNumber);
		UnitInfo unitInfo = QCOM_UnitInfoArray[unitNumber];

		QCOM_ToggleUnitLogFlagThenSetGeneralFlag(unitInfo, 0, QCOM_DATA_LOG_INSERT_COMMENT_TIMESTAMP);

        String checkedOrUnCheckedString;
		if((unitInfo.dataLogFlags & QCOM_DATA_LOG_INSERT_COMMENT_TIMESTAMP) != 0)
               checkedOrUnCheckedString = "checked";
        else
               checkedOrUnCheckedString = "un-checked";
		
		QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "    Log Comment Time Stamp {0} for module {1}", checkedOrUnCheckedString, unitInfo.moduleSerialNumber);

		QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0} concluded", funcName);
	}
	else
	{
		QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "!!! " + "{0} called with invalid unit number {1:D}", funcName, unitNumber);
	}
}
}
