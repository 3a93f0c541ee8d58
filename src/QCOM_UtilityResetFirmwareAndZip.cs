/*
 * Button and mouse-over handlers for the per-unit utility actions, plus a routine that writes a
 * list of files into one zip package. Each Click handler reads the unit number from the button's
 * Tag, checks it against the unit table, records an event and passes the UnitInfo on to the reset
 * or firmware routine. An invalid number produces a modal error instead. Each MouseEnter handler
 * writes a one-line description to the status line, using generic wording when the unit is not
 * valid. QCOM_ZipFiles keeps one file per file name and skips missing files, the archive itself
 * and large files.
 */
using System;
using System.IO;
using System.IO.Packaging;
using System.Windows.Forms;
using static Module1;

public partial class QCOM_GUIClass : Form
{
        private void QCOM_UtilResetModuleButtonClicked(object sender, EventArgs evt)
        {
                // The sender must be a Button and its Tag must hold a boxed uint; a boxed int or a
                // null Tag makes this unboxing cast throw.
                uint unitNumber = (uint)((Button)sender).Tag;

                string method = "QCOM_UtilResetModuleButtonClicked";
		// && short-circuits, so the array is indexed only after the bound test passes; a uint
		// can't be negative, so no lower bound is needed. The flag test requires every bit of
		// QCOM_UNIT_EXISTS to be set.
		if( unitNumber <= QCOM_MAX_UNIT_NUM && QCOM_UnitInfoArray[unitNumber] != null && (QCOM_UnitInfoArray[unitNumber].flags & QCOM_UNIT_EXISTS) == QCOM_UNIT_EXISTS )
		{
			UnitInfo unitInfo = QCOM_UnitInfoArray[unitNumber];

                        // The event is written when any of the four log levels is enabled, and it
                        // is written before QCOM_ResetUnit runs, so the click is logged even if
                        // the reset fails.
                        QCOM_RecordEvent(QCOM_EventLogBasicEnabled || QCOM_EventLogVerboseEnabled || QCOM_EventLogDetailedEnabled || QCOM_EventLogTestEnabled, "Reset button clicked for module {0}", unitInfo.moduleSerialNumber);
                        QCOM_ResetUnit(unitInfo);
                }
                else
                        QCOM_RecordAndModalErrorEvent("{0} called with invalid unit number {1:D}", method, unitNumber);
        }



        private void QCOM_UtilResetModuleButtonMouseEntered(object sender, EventArgs evt)
        {
                uint unitNumber = (uint)((Button)sender).Tag;
                // This default stays when the unit number is invalid, so the status line still
                // gets text, for example "Resets this module".
                string moduleString = "this module";

                if( unitNumber <= QCOM_MAX_UNIT_NUM && QCOM_UnitInfoArray[unitNumber] != null && (QCOM_UnitInfoArray[unitNumber].flags & QCOM_UNIT_EXISTS) == QCOM_UNIT_EXISTS )
                {
                        UnitInfo unitInfo = QCOM_UnitInfoArray[unitNumber];

                        moduleString = "module " + unitInfo.moduleSerialNumber;
                }

                QCOM_UpdateStatusLine("Resets " + moduleString);
        }



        private void QCOM_UtilResetTransducerButtonClicked(object sender, EventArgs evt)
        {
                uint unitNumber = (uint)((Button)sender).Tag;

                string method = "QCOM_UtilResetTransducerButtonClicked";
		if( unitNumber <= QCOM_MAX_UNIT_NUM && QCOM_UnitInfoArray[unitNumber] != null && (QCOM_UnitInfoArray[unitNumber].flags & QCOM_UNIT_EXISTS) == QCOM_UNIT_EXISTS )
		{
			UnitInfo unitInfo = QCOM_UnitInfoArray[unitNumber];


			// Bit 1024 of the unit flags decides only which serial number the logged message
			// names; QCOM_ResetTransducer is called either way.
			if( unitInfo != null && (unitInfo.flags & 1024) != 0 )
                                QCOM_RecordEvent(QCOM_EventLogBasicEnabled || QCOM_EventLogVerboseEnabled || QCOM_EventLogDetailedEnabled || QCOM_EventLogTestEnabled, "Reset button clicked for transducer {0}", unitInfo.transducerSerialNumber);
			else
                                QCOM_RecordEvent(QCOM_EventLogBasicEnabled || QCOM_EventLogVerboseEnabled || QCOM_EventLogDetailedEnabled || QCOM_EventLogTestEnabled, "Reset Transducer button clicked for module {0}", unitInfo.moduleSerialNumber);

			QCOM_ResetTransducer(unitInfo);
		}
                else
                        QCOM_RecordAndModalErrorEvent("{0} called with invalid unit number {1:D}", method, unitNumber);
	}



        private void QCOM_UtilResetTransducerButtonMouseEntered(object sender, EventArgs evt)
        {
                uint unitNumber = (uint)((Button)sender).Tag;
                string moduleString = "this module";
                // With an invalid unit both defaults remain: "Resets the transducer attached to
                // this module". With a valid unit whose bit 1024 is set, serial numbers S and M
                // give "Resets transducer S attached to module M".
                string transducerString = "the transducer";

                if( unitNumber <= QCOM_MAX_UNIT_NUM && QCOM_UnitInfoArray[unitNumber] != null && (QCOM_UnitInfoArray[unitNumber].flags & QCOM_UNIT_EXISTS) == QCOM_UNIT_EXISTS )
                {
                        UnitInfo unitInfo = QCOM_UnitInfoArray[unitNumber];

                        moduleString = "module " + unitInfo.moduleSerialNumber;

			if( unitInfo != null && (unitInfo.flags & 1024) != 0 )
                                transducerString = "transducer " + unitInfo.transducerSerialNumber;
                }

                QCOM_UpdateStatusLine("Resets " + transducerString + " attached to " + moduleString);
        }



	//
	//	QCOM_UtilRetrieveCoefficientFileParametersButtonClicked()
	//
        private void QCOM_UtilRetrieveCoefficientFileParametersButtonClicked(object sender, EventArgs evt)
        {
                QCOM_RecordEvent(QCOM_EventLogBasicEnabled || QCOM_EventLogVerboseEnabled || QCOM_EventLogDetailedEnabled || QCOM_EventLogTestEnabled, "Retrieve Coefficient File Parameters button clicked");
		// The event is recorded before the prompt opens, so it is logged even if the prompt is
		// cancelled.
		QCOM_PromptForRetrieveCoefficientFileParameters();
	}



	//
	//	QCOM_UtilRetrieveCoefficientFileParametersButtonMouseEntered()
	//
        private void QCOM_UtilRetrieveCoefficientFileParametersButtonMouseEntered(object sender, EventArgs evt)
        {
                QCOM_UpdateStatusLine("Displays all the parameters in a particular coefficient data file");
	}



        private void QCOM_UtilUpdateFirmwareButtonClicked(object sender, EventArgs evt)
        {
                uint unitNumber = (uint)((Button)sender).Tag;

                string method = "QCOM_UtilUpdateFirmwareButtonClicked";
                if( unitNumber <= QCOM_MAX_UNIT_NUM && QCOM_UnitInfoArray[unitNumber] != null && (QCOM_UnitInfoArray[unitNumber].flags & QCOM_UNIT_EXISTS) == QCOM_UNIT_EXISTS )
                {
                        UnitInfo unitInfo = QCOM_UnitInfoArray[unitNumber];

                        QCOM_RecordEvent(QCOM_EventLogBasicEnabled || QCOM_EventLogVerboseEnabled || QCOM_EventLogDetailedEnabled || QCOM_EventLogTestEnabled, "Update Firmware button clicked for module {0}", unitInfo.moduleSerialNumber);
                        // The Tag unboxing and the validation are the same as in the reset
                        // handlers, so this has the same cast and bound rules.
                        QCOM_UpdateModuleFirmware(unitInfo);
                }
                else
                        QCOM_RecordAndModalErrorEvent("{0} called with invalid unit number {1:D}", method, unitNumber);
        }



        private void QCOM_UtilUpdateFirmwareButtonMouseEntered(object sender, EventArgs evt)
        {
                uint unitNumber = (uint)((Button)sender).Tag;
                string moduleString = "this module";

                if( unitNumber <= QCOM_MAX_UNIT_NUM && QCOM_UnitInfoArray[unitNumber] != null && (QCOM_UnitInfoArray[unitNumber].flags & QCOM_UNIT_EXISTS) == QCOM_UNIT_EXISTS )
                {
                        UnitInfo unitInfo = QCOM_UnitInfoArray[unitNumber];

                        moduleString = "module " + unitInfo.moduleSerialNumber;
                }

                // With an invalid unit this reads "Updates the firmware of this module".
                QCOM_UpdateStatusLine("Updates the firmware of " + moduleString);
        }



	//
	//	QCOM_UtilVerifyHexFileButtonClicked()
	//
        private void QCOM_UtilVerifyHexFileButtonClicked(object sender, EventArgs evt)
        {
                QCOM_RecordEvent(QCOM_EventLogBasicEnabled || QCOM_EventLogVerboseEnabled || QCOM_EventLogDetailedEnabled || QCOM_EventLogTestEnabled, "Verify Hex File button clicked");
		QCOM_PromptAndVerifyHexFile();
	}



	//
	//	QCOM_UtilVerifyHexFileButtonMouseEntered()
	//
        private void QCOM_UtilVerifyHexFileButtonMouseEntered(object sender, EventArgs evt)
        {
                QCOM_UpdateStatusLine("Tests a hex file for validity and provides an option to correct some errors and save the corrected file");
	}



	//
	//	QCOM_ZipFiles()
	//
	private void QCOM_ZipFiles(string[] filesToZip, string zipFileName)
	{
		string method = "QCOM_ZipFiles";
		QCOM_RecordEvent(QCOM_EventLogBasicEnabled || QCOM_EventLogVerboseEnabled || QCOM_EventLogDetailedEnabled || QCOM_EventLogTestEnabled, "{0} called", method);

		// A null or empty list or zip name creates no package; only the called and concluded
		// events are logged.
		if( filesToZip != null && filesToZip.Length != 0 && zipFileName != null && zipFileName.Length != 0 )
		{
			// FileMode.Create replaces any existing file at zipFileName.
			Package package = Package.Open(zipFileName, FileMode.Create);

			for( int i = 0 ; i < filesToZip.Length; ++i )
			{
				string filePathToZip = filesToZip[i];

				// Skips null entries, files that don't exist, and the archive itself, matched by
				// comparing the two path strings without regard to case.
				if( filePathToZip != null && System.IO.File.Exists(filePathToZip) && String.Compare(filePathToZip, zipFileName, true) != 0 )
				{
					FileInfo fileInfo = new FileInfo(filePathToZip);

					// The limit is strict: a file of exactly 2,000,000 bytes is zipped. A larger
					// file gets a message and is skipped whatever the answer.
					if( fileInfo.Length > 2000000 )
						QCOM_PromptYesNoModal("File Too Big", null, null, "File is too large to ZIP and will be skipped:\n{0}", filePathToZip);
					else
					{
						//
						// Only add the newest entry of a file to the package
						//
						bool newerEntryExists = false;
						// The inner loop compares file names only, ignoring folders and case, and
						// by LastAccessTime. Entry i is dropped if another entry with the same
						// name was accessed later, or at the same time but appears earlier in the
						// list. When j equals i the times are equal and j < i is false, so an
						// entry never rules itself out.
						for( int j = 0; j < filesToZip.Length; ++j )
						{
							string fpToZip = filesToZip[j];

							if( String.Compare(System.IO.Path.GetFileName(filePathToZip), System.IO.Path.GetFileName(fpToZip), true) == 0 )
							{
								FileInfo fInfo = new FileInfo(fpToZip);
								DateTime fDateTime = fileInfo.LastAccessTime;

								// For example, with a\log.txt accessed at 10:00 and b\LOG.TXT at
								// 11:00, entry 0 is dropped and entry 1 is kept; with equal times,
								// entry 0 is kept and entry 1 is dropped.
								if( fInfo.LastAccessTime > fDateTime || (j < i && fInfo.LastAccessTime == fDateTime) )
								{
									newerEntryExists = true;
									break;
								}
							}
						}

						if( !newerEntryExists )
						{
							// The part name is "/" plus the bare file name with spaces turned into
							// underscores, so "run log.txt" becomes "/run_log.txt".
							Uri partUri = new System.Uri(("/" + System.IO.Path.GetFileName(filePathToZip)).Replace(' ', '_'), UriKind.Relative);
							PackagePart packagePart = package.CreatePart(partUri, "application/zip", CompressionOption.Normal);

							// The whole file is read into memory at once; the size check above
							// keeps that at most 2,000,000 bytes.
							byte[] content = File.ReadAllBytes(filePathToZip);
							packagePart.GetStream().Write(content, 0, content.Length);

							//
							// Some parts have a Dispose() method
							//
							IDisposable disposableUri = partUri as IDisposable;
							if( disposableUri != null )
								disposableUri.Dispose();
						}
					}
				}
			}

			package.Close();

			//
			// Some packages have a Dispose() method
			//
			IDisposable disposablePackage = package as IDisposable;
			if( disposablePackage != null )
				disposablePackage.Dispose();
		}

		// Logged on every call, whether or not any file was written.
		QCOM_RecordEvent(QCOM_EventLogBasicEnabled || QCOM_EventLogVerboseEnabled || QCOM_EventLogDetailedEnabled || QCOM_EventLogTestEnabled, "{0} concluded", method);
	}



	//
	//	Delegates
	//
	private delegate void QCOM_AddTabPageDelegate(TabControl parentTabControl, TabPage childTabPage);
	/// <summary>
	/// Same signature as the add delegate: a parent TabControl and the TabPage to act on.
	/// </summary>
	private delegate void QCOM_RemoveTabPageDelegate(TabControl parentTabControl, TabPage childTabPage);
}
