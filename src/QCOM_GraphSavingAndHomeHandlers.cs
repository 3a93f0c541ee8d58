/*
 * Implements the graph saving, Home window and Help window event handlers of the main QCOM form,
 * plus a checksum test for I²C replies. The button handlers take a unit index from the clicked
 * button's Tag and check it against QCOM_MAX_UNIT_NUM and QCOM_UnitInfoArray. They then call the
 * shared graphing, sampling and readout routines for that unit. Saving a graph writes a PNG copy
 * of the unit's picture box image to the log directory. If the user confirms a save prompt, it
 * also writes a one-page PDF, line by line, as plain text. The status line and progress bar are
 * changed only while the USER_INTERFACE_ACTIVE bit is set in QCOM_GeneralInfo.flags.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO.Ports;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;

public partial class QCOM_GUIClass : Form
{
#region Button click methods

	/// <summary>
	/// Saves the current graph of one unit, first as a PNG and then, if the prompt is confirmed, as
	/// a PDF. Nothing is written when the picture box has no image. The PNG is always written
	/// without asking, and only the PDF goes through the save prompt.
	/// </summary>
	private void QCOM_GraphingSaveGraph (UnitInfo unit)
	{
		const string routineName = "QCOM_GraphingSaveGraph";

		// The unit must be non-null, its unitNumber must be no higher than QCOM_MAX_UNIT_NUM, and
		// the array slot must be filled. Otherwise the method returns without logging anything,
		// not even the closing "concluded" event.
		if ((null != unit) && (unit.unitNumber <= QCOM_MAX_UNIT_NUM) && (null != QCOM_UnitInfoArray[unit.unitNumber]))
		{
			uint unitIndex = unit.unitNumber;

			// The event is recorded when any of the four log levels (basic, verbose, detailed or
			// test) is enabled. The same OR of flags guards every QCOM_RecordEvent call in this
			// file.
			QCOM_RecordEvent((true == Module1.QCOM_EventLogBasicEnabled) || (true == Module1.QCOM_EventLogVerboseEnabled) ||
				(true == Module1.QCOM_EventLogDetailedEnabled) || (true == Module1.QCOM_EventLogTestEnabled),
				"    {0}({1:D}) called",
				routineName, unitIndex);

			// The picture box index is unitIndex, so graphingPictureBoxArray must have a slot for
			// every unit number that passes the guard above.
			if (null != graphingPictureBoxArray[unitIndex].Image)
			{
				String logFileName, outputFileName;
				int fileNumber = 1;
				// The time is captured once, so the PNG name, the PDF name and every timestamp
				// inside the PDF all agree, even if the save prompt stays open for a long time.
				DateTime CurrentTime = DateTime.Now;

				// Make a safe name for the log file
				do
				{
					// The name has the form QCOM-Graph-<module>-<transducer>-YYMMDD-NNN.png. Year
					// % 100 gives two digits, and the sequence number is padded to three digits,
					// for example -001.
					outputFileName = String.Format("QCOM-Graph-{0}-{1}-{2:D2}{3:D2}{4:D2}-{5:D3}.png", unit.moduleSerialNumber, unit.transducerSerialNumber, CurrentTime.Year % 100, CurrentTime.Month, CurrentTime.Day, fileNumber);
					logFileName = QCOM_GeneralInfo.logDirectory + "/" + outputFileName;
					// If the candidate exists, the number is bumped. The loop test then sees the
					// same existing name again and goes round, building the next number. For
					// example, if -001 and -002 exist, the loop stops at -003.
					if (true == System.IO.File.Exists(logFileName)) ++fileNumber;
				} while (true == System.IO.File.Exists(logFileName));

				// Copies the displayed image onto a new bitmap the size of the picture box. An
				// image larger than the box is cut off at its right and bottom edges.
				Bitmap saveImage = new Bitmap(graphingPictureBoxArray[unitIndex].Width, graphingPictureBoxArray[unitIndex].Height);
				Graphics saveGraphics = Graphics.FromImage(saveImage);
				saveGraphics.DrawImage(graphingPictureBoxArray[unitIndex].Image, 0, 0);
				saveImage.Save(logFileName);
				// The Graphics object is released before the bitmap it draws on.
				if (null != saveGraphics) saveGraphics.Dispose();
				saveImage.Dispose();

				// Make a safe name for the log file
				fileNumber = 1;
				// The PDF name is numbered on its own, starting again at 1, so the PNG and PDF
				// numbers can differ when only one kind of file already exists.
				do
				{
					outputFileName = String.Format("QCOM-Graph-{0}-{1}-{2:D2}{3:D2}{4:D2}-{5:D3}.pdf", unit.moduleSerialNumber, unit.transducerSerialNumber, CurrentTime.Year % 100, CurrentTime.Month, CurrentTime.Day, fileNumber);
					logFileName = QCOM_GeneralInfo.logDirectory + "/" + outputFileName;
					if (true == System.IO.File.Exists(logFileName)) ++fileNumber;
				} while (true == System.IO.File.Exists(logFileName));
				// The prompt names both serial numbers. savePath is seeded with the suggested full
				// path, and the file is written to whatever savePath holds after the call returns.
				String savePromptText = "Save PDF graph for " + unit.transducerSerialNumber + " on " + unit.moduleSerialNumber;
				StringBuilder savePath = new StringBuilder(logFileName);
				// Nothing PDF-related is written unless the prompt returns true.
				bool doSaving = QCOM_PromptForSaveFile(savePromptText, savePath, logFileName, (uint) (PdfFileTypes.PDF_FILE_TYPE));
				String outputFile = savePath.ToString();
				if (true == doSaving)
				{
					System.IO.StreamWriter outputStream;
					// Three separator strings are used to lay out the PDF: a full-width "=" rule
					// for the file banner, a "-" rule between objects, and an indented "-" rule
					// around notes inside an object. In PDF, a "%" starts a comment, so readers
					// ignore these lines.
					String pdfFileInfo = "%" + new string('=', 77);
					String sectionBoundaryString = "%" + new string('-', 77);
					String pdfObjEntryMarker = "        %" + new string('-', 69);

					// File.CreateText creates the file or overwrites an existing one, and writes
					// text, so every line below goes out as text with the platform line ending.
					outputStream = System.IO.File.CreateText(outputFile);
					if (null != outputStream)
					{
						// The header line declares PDF version 1.5 and must come first in the
						// file.
						outputStream.WriteLine("%PDF-1.5");
						// This second comment line holds non-ASCII characters, which the PDF
						// standard uses as a hint that the file holds binary data.
						outputStream.WriteLine("%âãÏÓ");
						outputStream.WriteLine(pdfFileInfo);
						// The banner names the generated default file name, not the path the user
						// may have picked in the prompt.
						outputStream.WriteLine("% " + outputFileName);
						outputStream.WriteLine("%");
						outputStream.WriteLine("% PDF for graph image of transducer " + unit.transducerSerialNumber + " on module " + unit.moduleSerialNumber);
						outputStream.WriteLine("%");
						outputStream.WriteLine("% Copyright (C) 2014 - " + CurrentTime.Year + " Lorvarix, Inc.  All rights reserved.");
						outputStream.WriteLine("%");
						outputStream.WriteLine("% No part of this source code may be reproduced or transmitted in any form or");
						outputStream.WriteLine("% by any means, electronic or mechanical, including photocopying, recording,");
						outputStream.WriteLine("% or any information storage and retrieval system, without express written");
						outputStream.WriteLine("% permission from Lorvarix, Inc.  Further, no use of this source code is");
						outputStream.WriteLine("% permitted in any form or means without a valid, written license agreement");
						outputStream.WriteLine("% with Lorvarix, Inc.  While every reasonable precaution has been taken in");
						outputStream.WriteLine("% the preparation of this source code, Lorvarix, Inc., assumes no");
						outputStream.WriteLine("% responsibility for errors, omissions, or damages from the use of the source");
						outputStream.WriteLine("% code contained herein.");
						outputStream.WriteLine("%");
						outputStream.WriteLine("% NEITHER LORVARIX, INC., ANY MEMBER OF LORVARIX, INC., NOR ANY PERSON OR");
						outputStream.WriteLine("% ORGANIZATION ACTING ON BEHALF OF THEM MAKES ANY WARRANTY OR REPRESENTATION");
						outputStream.WriteLine("% WHATSOEVER, EXPRESS OR IMPLIED, INCLUDING ANY WARRANTY OF MERCHANTABILITY");
						outputStream.WriteLine("% OR FITNESS FOR ANY PURPOSE WITH RESPECT TO THE SOURCE CODE OR ASSUMES ANY");
						outputStream.WriteLine("% LIABILITY WHATSOEVER WITH RESPECT TO ANY USE OF THE SOURCE CODE OR ANY");
						outputStream.WriteLine("% PORTION THEREOF OR WITH RESPECT TO ANY DAMAGES THAT MAY RESULT FROM SUCH");
						outputStream.WriteLine("% USE.");
						outputStream.WriteLine("%");
						outputStream.WriteLine("% Jane Doe");
						outputStream.WriteLine("%");
						outputStream.WriteLine("% Note: Section and page numbers refer to PDF 32000-1:2008");
						outputStream.WriteLine("%");
						// This comment gives the creation time as month-day-year, unlike the
						// year-first D: dates in the info object below.
						outputStream.WriteLine(String.Format("% Created {0:D2}-{1:D2}-{2:D4} at {3:D2}:{4:D2}:{5:D2}",
							CurrentTime.Month, CurrentTime.Day, CurrentTime.Year, CurrentTime.Hour, CurrentTime.Minute, CurrentTime.Second));
						outputStream.WriteLine(pdfFileInfo);
						outputStream.WriteLine(sectionBoundaryString);
						outputStream.WriteLine("% Document catalog (7.7.2, p.71-75)");
						outputStream.WriteLine(sectionBoundaryString);
						// Object 1 is the catalog. It points to the outline (object 2) and the
						// page tree root (object 3), and the trailer names it as /Root.
						outputStream.WriteLine("1 0 obj");
						outputStream.WriteLine("    <<  /Type /Catalog");
						outputStream.WriteLine("        /Outlines 2 0 R");
						outputStream.WriteLine("        /Pages 3 0 R");
						outputStream.WriteLine("    >>");
						outputStream.WriteLine("endobj");
						outputStream.WriteLine(sectionBoundaryString);
						outputStream.WriteLine("% File outline");
						outputStream.WriteLine(sectionBoundaryString);
						// The outline tree is empty, as its /Count of 0 shows.
						outputStream.WriteLine("2 0 obj");
						outputStream.WriteLine("    <<  /Type /Outlines");
						outputStream.WriteLine("        /Count 0");
						outputStream.WriteLine("    >>");
						outputStream.WriteLine("endobj");
						outputStream.WriteLine(sectionBoundaryString);
						outputStream.WriteLine("% Page tree - root node (7.7.3, p. 75-76)");
						outputStream.WriteLine(sectionBoundaryString);
						// The page tree root has a single kid, object 4, so the document has
						// exactly one page.
						outputStream.WriteLine("3 0 obj");
						outputStream.WriteLine("    <<  /Type /Pages");
						outputStream.WriteLine("        /Kids [4 0 R]");
						outputStream.WriteLine("        /Count 1");
						outputStream.WriteLine("    >>");
						outputStream.WriteLine("endobj");
						outputStream.WriteLine(sectionBoundaryString);
						outputStream.WriteLine("% Page tree - leaf node (7.7.3.3, p. 77)");
						outputStream.WriteLine(sectionBoundaryString);
						// The page object refers back to its parent (object 3), takes its content
						// from object 5, and its resources from the procedure set (object 6) and
						// font F1 (object 7).
						outputStream.WriteLine("4 0 obj");
						outputStream.WriteLine("    <<  /Type /Page");
						outputStream.WriteLine("        /Parent 3 0 R");
						outputStream.WriteLine(pdfObjEntryMarker);
						outputStream.WriteLine("        % MediaBox (7.7.3.3, p. 77) coordinates specify");
						outputStream.WriteLine("        %   [lower-left x, lower-left y, upper-right x, upper-right y]");
						outputStream.WriteLine("        % and");
						outputStream.WriteLine("        %   8.5 X 72 = 612 and 11 X 72 = 792 (8.3.2.3, p. 115)");
						outputStream.WriteLine(pdfObjEntryMarker);
						// The media, trim and crop boxes are all the same 612 by 792 point page,
						// so nothing is cropped.
						outputStream.WriteLine("        /MediaBox [0 0 612 792]");
						outputStream.WriteLine("        /TrimBox [0 0 612 792]");
						outputStream.WriteLine("        /CropBox [0 0 612 792]");
						outputStream.WriteLine("        /Contents 5 0 R");
						outputStream.WriteLine("        /Resources  <<  /ProcSet 6 0 R");
						outputStream.WriteLine("                        /Font << /F1 7 0 R >>");
						outputStream.WriteLine("                    >>");
						outputStream.WriteLine("    >>");
						outputStream.WriteLine("endobj");
						outputStream.WriteLine(sectionBoundaryString);
						outputStream.WriteLine("% Set the text stream and its position");
						outputStream.WriteLine(sectionBoundaryString);
						outputStream.WriteLine("5 0 obj");
						// The content stream holds a single text block: select font F1 at 24
						// points, move to (20, 740), set render mode 6 with line width 2, and show
						// one string.
						outputStream.WriteLine("    <<  /Length 73");
						outputStream.WriteLine("    >>");
						outputStream.WriteLine("stream");
						outputStream.WriteLine("    BT");
						outputStream.WriteLine(pdfObjEntryMarker);
						outputStream.WriteLine("        % Set font size to 24");
						outputStream.WriteLine(pdfObjEntryMarker);
						outputStream.WriteLine("        /F1 24 Tf");
						outputStream.WriteLine(pdfObjEntryMarker);
						outputStream.WriteLine("        % 20 from the left, 740 from the bottom");
						outputStream.WriteLine(pdfObjEntryMarker);
						outputStream.WriteLine("        20 740 Td");
						outputStream.WriteLine(pdfObjEntryMarker);
						outputStream.WriteLine("        % 6 Tr and 2 w is roughly equivalent of bold face type");
						outputStream.WriteLine(pdfObjEntryMarker);
						outputStream.WriteLine("        6 Tr");
						outputStream.WriteLine("        2 w");
						outputStream.WriteLine(pdfObjEntryMarker);
						outputStream.WriteLine("        % Display the serial number string");
						outputStream.WriteLine(pdfObjEntryMarker);
						// The transducer serial number is placed inside a PDF literal string as it
						// is, so the page text reads "S/N " followed by that serial number. This
						// string is the only content drawn on the page.
						outputStream.WriteLine("        (S/N " + unit.transducerSerialNumber + ") Tj");
						outputStream.WriteLine("    ET");
						outputStream.WriteLine("endstream");
						outputStream.WriteLine("endobj");
						outputStream.WriteLine(sectionBoundaryString);
						outputStream.WriteLine("% Procedure sets");
						outputStream.WriteLine(sectionBoundaryString);
						outputStream.WriteLine("6 0 obj");
						// The procedure sets list PDF, Text and ImageB.
						outputStream.WriteLine("    [/PDF /Text /ImageB]");
						outputStream.WriteLine("endobj");
						outputStream.WriteLine(sectionBoundaryString);
						outputStream.WriteLine("% Font definition");
						outputStream.WriteLine(sectionBoundaryString);
						// The font is the standard Type 1 Helvetica with MacRoman encoding, named
						// F1 to match the /F1 used in the content stream.
						outputStream.WriteLine("7 0 obj");
						outputStream.WriteLine("    <<  /Type /Font");
						outputStream.WriteLine("        /Subtype /Type1");
						outputStream.WriteLine("        /Name /F1");
						outputStream.WriteLine("        /BaseFont /Helvetica");
						outputStream.WriteLine("        /Encoding /MacRomanEncoding");
						outputStream.WriteLine("    >>");
						outputStream.WriteLine("endobj");
						outputStream.WriteLine(sectionBoundaryString);
						outputStream.WriteLine("% File information (14.3.3, p. 549-550)");
						outputStream.WriteLine(sectionBoundaryString);
						// Object 10 is the document information dictionary that the trailer names
						// as /Info.
						outputStream.WriteLine("10 0 obj");
						// PDF dates use the form D:YYYYMMDDHHmmSS. Both the creation and
						// modification dates come from the single captured time, so they are
						// always equal.
						outputStream.WriteLine(String.Format("    <<  /CreationDate (D:{0:D4}{1:D2}{2:D2}{3:D2}{4:D2}{5:D2})",
							CurrentTime.Year, CurrentTime.Month, CurrentTime.Day, CurrentTime.Hour, CurrentTime.Minute, CurrentTime.Second));
						outputStream.WriteLine(String.Format("        /ModDate (D:{0:D4}{1:D2}{2:D2}{3:D2}{4:D2}{5:D2})",
							CurrentTime.Year, CurrentTime.Month, CurrentTime.Day, CurrentTime.Hour, CurrentTime.Minute, CurrentTime.Second));
						outputStream.WriteLine(pdfObjEntryMarker);
						outputStream.WriteLine("        % Company name (must use octal for special characters: p. 655)");
						outputStream.WriteLine(pdfObjEntryMarker);
						outputStream.WriteLine("        /Producer (Lorvarix, Inc.\\256, a Contoso\\222 company)");
						outputStream.WriteLine("        /Author <FEFF004A0061006E006500200044006F0065>");
						outputStream.WriteLine(pdfObjEntryMarker);
						outputStream.WriteLine("        % Application name");
						outputStream.WriteLine(pdfObjEntryMarker);
						// The creator string carries the program's build number from
						// Module1.QCOM_BuildNumber.
						outputStream.WriteLine(String.Format("        /Creator (Lorvarix\\256 QCOM {0} {1:D})", "1.0.7.4", Module1.QCOM_BuildNumber));
						// Title and Subject both refer to object 12, the serial number string, so
						// a viewer shows "S/N <transducer>" as both.
						outputStream.WriteLine("        /Title 12 0 R");
						outputStream.WriteLine("        /Subject 12 0 R");
						outputStream.WriteLine("    >>");
						outputStream.WriteLine("endobj");
						outputStream.WriteLine(sectionBoundaryString);
						outputStream.WriteLine("% Serial number string object");
						outputStream.WriteLine(sectionBoundaryString);
						// Object 12 holds the same "S/N" text as the page stream and is reached
						// only through the Title and Subject entries.
						outputStream.WriteLine("12 0 obj");
						outputStream.WriteLine("    (S/N " + unit.transducerSerialNumber + ")");
						outputStream.WriteLine("endobj");
						outputStream.WriteLine(sectionBoundaryString);
						outputStream.WriteLine("% Cross-reference table (7.5.4, p. 40-42)");
						outputStream.WriteLine("%");
						outputStream.WriteLine("% Contains 13 objects, starting with object 0");
						outputStream.WriteLine(sectionBoundaryString);
						// The cross-reference section starts at object 0 and has 13 entries, which
						// matches the /Size 13 in the trailer. Each entry is a 10-digit byte
						// offset, a 5-digit generation number and "n" for in use or "f" for free.
						outputStream.WriteLine("xref");
						outputStream.WriteLine("0 13");
						// Entry 0 is the head of the free list and carries generation 65535, as
						// the PDF standard requires.
						outputStream.WriteLine("0000000000 65535 f");
						outputStream.WriteLine("0000000009 00000 n");
						outputStream.WriteLine("0000000074 00000 n");
						outputStream.WriteLine("0000000120 00000 n");
						outputStream.WriteLine("0000000179 00000 n");
						outputStream.WriteLine("0000000364 00000 n");
						outputStream.WriteLine("0000000466 00000 n");
						outputStream.WriteLine("0000000796 00000 n");
						outputStream.WriteLine("0000000996 00000 n");
						outputStream.WriteLine("0000001096 00000 n");
						outputStream.WriteLine("0000001296 00000 n");
						outputStream.WriteLine("0000001496 00000 n");
						outputStream.WriteLine("0000001696 00000 n");
						outputStream.WriteLine(sectionBoundaryString);
						outputStream.WriteLine("% File trailer (7.5.5, p. 42-43)");
						outputStream.WriteLine(sectionBoundaryString);
						// The trailer ties the file together: /Size gives the xref count, /Root
						// the catalog, and /Info the information dictionary. startxref gives the
						// byte offset a reader seeks to in order to find the xref table.
						outputStream.WriteLine("trailer");
						outputStream.WriteLine("    <<  /Size 13                % Number of xref entries");
						outputStream.WriteLine("        /Root 1 0 R             % Which object contains the catalog");
						outputStream.WriteLine("        /Info 10 0 R            % Which object contains document info");
						outputStream.WriteLine("    >>");
						outputStream.WriteLine("startxref");
						outputStream.WriteLine("625");
						outputStream.WriteLine("%%EOF");
						outputStream.WriteLine(pdfFileInfo);
						outputStream.WriteLine("% End of " + outputFileName);
						outputStream.WriteLine(pdfFileInfo);
						// The PDF is finished and flushed by closing the stream, and the success
						// event below is logged with the chosen path.
						outputStream.Close();
					}
					QCOM_RecordEvent((true == Module1.QCOM_EventLogBasicEnabled) || (true == Module1.QCOM_EventLogVerboseEnabled) ||
						(true == Module1.QCOM_EventLogDetailedEnabled) || (true == Module1.QCOM_EventLogTestEnabled),
						"    PDF graph file saved as {0}",
						outputFile);
				}
			}
			// The closing event is logged whether or not any file was written, as long as the unit
			// passed the guard.
			QCOM_RecordEvent( (true == Module1.QCOM_EventLogBasicEnabled) || (true == Module1.QCOM_EventLogVerboseEnabled) ||
				(true == Module1.QCOM_EventLogDetailedEnabled) || (true == Module1.QCOM_EventLogTestEnabled),
				"    {0} concluded",
				routineName);
		}
	}

	// Event handler called when a Graphing button is clicked.
	private void QCOM_GraphingSaveGraphButtonClicked (object sender, EventArgs evt)
	{
		// The unit index is unboxed from the button's Tag. The Tag must hold a boxed uint and the
		// sender must be a Button, otherwise the casts throw.
		uint unitIndex = (uint) (((Button) sender).Tag);
		const string routineName = "QCOM_GraphingSaveGraphButtonClicked";

		// Only a unit index within range with a filled slot reaches the save. Any other index is
		// logged with a "!!!" prefix and nothing else happens.
		if ((unitIndex <= QCOM_MAX_UNIT_NUM) && (null != QCOM_UnitInfoArray[unitIndex]))
		{
			QCOM_RecordEvent((true == Module1.QCOM_EventLogBasicEnabled) || (true == Module1.QCOM_EventLogVerboseEnabled) ||
				(true == Module1.QCOM_EventLogDetailedEnabled) || (true == Module1.QCOM_EventLogTestEnabled),
				"{0}({1:D}) called",
				routineName, unitIndex);

			// Save the graph
			QCOM_GraphingSaveGraph(QCOM_UnitInfoArray[unitIndex]);

			QCOM_RecordEvent((true == Module1.QCOM_EventLogBasicEnabled) || (true == Module1.QCOM_EventLogVerboseEnabled) ||
				(true == Module1.QCOM_EventLogDetailedEnabled) || (true == Module1.QCOM_EventLogTestEnabled),
				"{0} concluded",
				routineName);
		}
		else
		{
			QCOM_RecordEvent((true == Module1.QCOM_EventLogBasicEnabled) || (true == Module1.QCOM_EventLogVerboseEnabled) ||
				(true == Module1.QCOM_EventLogDetailedEnabled) || (true == Module1.QCOM_EventLogTestEnabled),
				"!!! " + "{0} called with invalid unit number {1:D}",
				routineName, unitIndex);
		}
	}

	// Event handler called when a Set Default Boundary Values button is clicked.
	private void QCOM_GraphingSetDefaultBoundaryValuesButtonClicked (object sender, EventArgs evt)
	{
		// The unit index is unboxed from the Tag, as in the other button handlers.
		uint unitIndex = (uint) (((Button) sender).Tag);
		const string routineName = "QCOM_GraphingSetDefaultBoundaryValuesButtonClicked";

		// Unlike the save and single-step handlers, this one also requires the UNIT_DETECTED bit,
		// so units that are not detected are treated as invalid.
		if ((unitIndex <= QCOM_MAX_UNIT_NUM) && (null != QCOM_UnitInfoArray[unitIndex]) && (0 != (QCOM_UnitInfoArray[unitIndex].flags & (uint) UnitInfoFlagBits.UNIT_DETECTED)))
		{
			QCOM_RecordEvent((true == Module1.QCOM_EventLogBasicEnabled) || (true == Module1.QCOM_EventLogVerboseEnabled) ||
				(true == Module1.QCOM_EventLogDetailedEnabled) || (true == Module1.QCOM_EventLogTestEnabled),
				"{0}({1:D}) called",
				routineName, unitIndex);

			// The order matters: the defaults are set first, then the displayed numbers are
			// refreshed from them, and only then is the graph cleared, so that it restarts with
			// the new bounds.
			UnitInfo unit = QCOM_UnitInfoArray[unitIndex];

			// Set default boundary values
			QCOM_GraphingSetDefaultBoundaryValues(unit);

			// Redisplay numbers
			QCOM_GraphingReflectBoundaryValues(unit);

			// Clear the graph
			QCOM_GraphingClearGraph(unit);

			QCOM_RecordEvent((true == Module1.QCOM_EventLogBasicEnabled) || (true == Module1.QCOM_EventLogVerboseEnabled) ||
				(true == Module1.QCOM_EventLogDetailedEnabled) || (true == Module1.QCOM_EventLogTestEnabled),
				"{0} concluded",
				routineName);
		}
		else
		{
			QCOM_RecordEvent((true == Module1.QCOM_EventLogBasicEnabled) || (true == Module1.QCOM_EventLogVerboseEnabled) ||
				(true == Module1.QCOM_EventLogDetailedEnabled) || (true == Module1.QCOM_EventLogTestEnabled),
				"!!! " + "{0} called with invalid unit number {1:D}",
				routineName, unitIndex);
		}
	}

	// Event handler called when a SS button is clicked.
	private void QCOM_GraphingSingleStepButtonClicked (object sender, EventArgs evt)
	{
		// The unit index is unboxed from the Tag, as in the other button handlers.
		uint unitIndex = (uint) (((Button) sender).Tag);
		const string routineName = "QCOM_GraphingSingleStepButtonClicked";

		// Retrieve and then reflect new transducer readings
		if ((unitIndex <= QCOM_MAX_UNIT_NUM) && (null != QCOM_UnitInfoArray[unitIndex]))
		{
			QCOM_RecordEvent((true == Module1.QCOM_EventLogBasicEnabled) || (true == Module1.QCOM_EventLogVerboseEnabled) ||
				(true == Module1.QCOM_EventLogDetailedEnabled) || (true == Module1.QCOM_EventLogTestEnabled),
				"{0}({1:D}) called",
				routineName, unitIndex);

			// If acquiring continuously, stop the sampling
			UnitInfo unit = QCOM_UnitInfoArray[unitIndex];
			// A single step is not taken while the unit is sampling continuously. When the
			// continuous flag is set, the sampling is switched off first.
			if (0 != (unit.flags & (uint) UnitInfoFlagBits.ACQUIRING_CONTINUOUSLY))
			{
				QCOM_StartStopSamplingUnit(unit);
				// After sampling stops, the global controls are refreshed with UPDATE_TO_ENABLE.
				QCOM_UpdateGlobalObjects((uint) DisplayButtonState.UPDATE_TO_ENABLE);
			}

			// Acquire new values and update the display with them
			if (0 == QCOM_RetrieveTransducerReadings(unit))
			{
				// The readout is refreshed only when QCOM_RetrieveTransducerReadings returns 0.
				// Any other result leaves the previous readout on screen.
				QCOM_UpdateReadout(unit);
			}

			QCOM_RecordEvent((true == Module1.QCOM_EventLogBasicEnabled) || (true == Module1.QCOM_EventLogVerboseEnabled) ||
				(true == Module1.QCOM_EventLogDetailedEnabled) || (true == Module1.QCOM_EventLogTestEnabled),
				"{0} concluded",
				routineName);
		}
		else
		{
			QCOM_RecordEvent((true == Module1.QCOM_EventLogBasicEnabled) || (true == Module1.QCOM_EventLogVerboseEnabled) ||
				(true == Module1.QCOM_EventLogDetailedEnabled) || (true == Module1.QCOM_EventLogTestEnabled),
				"!!! " + "{0} called with invalid unit number {1:D}",
				routineName, unitIndex);
		}
	}

	// ==================================================

	// Event handler called when the mouse pointer starts to hover over the Lorvarix About window logo.
	private void QCOM_HelpAboutLorvarixLogoMouseEntered (object sender, EventArgs evt)
	{
		QCOM_UpdateStatusLine("Opens the browser to the Lorvarix home page");
	}

	// Event handler called when the mouse pointer starts to hover over the software About window logo.
	private void QCOM_HelpAboutSoftwareLogoMouseEntered (object sender, EventArgs evt)
	{
		QCOM_UpdateStatusLine("Opens the browser to the QCOM Help page");
	}

	// Event handler called when the Close button is clicked.
	private void QCOM_HelpCloseWindow (object sender, EventArgs evt)
	{
		QCOM_RecordEvent((true == Module1.QCOM_EventLogBasicEnabled) || (true == Module1.QCOM_EventLogVerboseEnabled) ||
			(true == Module1.QCOM_EventLogDetailedEnabled) || (true == Module1.QCOM_EventLogTestEnabled),
			"About window closed");

		// Close the About window, if it exists
		Form window = aboutHelpWindow;
		// The About window may not exist, in which case there is nothing to close and only the
		// event is recorded.
		if (null != window)
		{
			window.Close();
		}
	}

	// ==================================================

	// Event handler called when the mouse pointer starts to hover over the exit button
	private void QCOM_HomeExitButtonMouseEntered (object sender, EventArgs evt)
	{
		QCOM_UpdateStatusLine("Exits the program, with an option to save unsaved logged data and test results if they are present");
	}

	// Event handler called when the mouse pointer starts to hover over the opening banner
	private void QCOM_HomeOpeningBannerMouseEntered (object sender, EventArgs evt)
	{
		QCOM_UpdateStatusLine("The number of physical QCOM modules and Lorvarix transducers detected");
	}

	// Event handler to log the tabs selected by the user
	private void QCOM_HomeTabSelected (object sender, EventArgs evt)
	{
		// "Unknown" is logged only when there is no tab control or no selected tab.
		string tabTitle = "Unknown";

		TabControl tabControl = homeTabControl;
		if ((null != tabControl) && (null != tabControl.SelectedTab))
		{
			// The tab is identified by its TabIndex, not by its text. Reordering the tabs'
			// TabIndex values changes which label is logged and which tab runs the Testing work.
			switch (homeTabControl.SelectedTab.TabIndex)
			{
				case 0: tabTitle = "Readout"; break;
				case 1: tabTitle = "Utilities"; break;
				case 2: tabTitle = "Testing";

				// Update the visibility status of the outputs for all devices
				for (uint index = 0; index < QCOM_MAX_UNIT_NUM; ++index)
				{
					// The loop stops one short of QCOM_MAX_UNIT_NUM. Only units that exist and
					// carry the UNIT_DETECTED bit have their result boxes touched.
					if ((null != QCOM_UnitInfoArray[index]) && (0 != (QCOM_UnitInfoArray[index].flags & (uint) UnitInfoFlagBits.UNIT_DETECTED)))
					{
						// The controls are visible, but will have no data
						testingSummaryResultsBoxArray[index].Visible = true;
						// Both result boxes are shown first, and then exactly one of them is
						// hidden, so each detected unit ends up with either the summary box or the
						// detailed box visible.
						testingDetailedResultsBoxArray[index].Visible = true;
						UnitInfo unit = QCOM_UnitInfoArray[index];
						if ((null != unit) && (0 != (unit.testFlags & (uint) QCOM_TestSelectionBits.DISPLAY_DETAILED_RESULTS)))
						{
							// When DISPLAY_DETAILED_RESULTS is set in the unit's testFlags, only
							// the detailed box stays visible. When it is clear, only the summary
							// box stays visible.
							testingSummaryResultsBoxArray[index].Visible = false;
						}
						else
						{
							testingDetailedResultsBoxArray[index].Visible = false;
						}
					}
				}
				break;

				case 3: tabTitle = "Expert"; break;
				default: tabTitle = "Invalid"; break;
			}
		}
		QCOM_RecordEvent((true == Module1.QCOM_EventLogBasicEnabled) || (true == Module1.QCOM_EventLogVerboseEnabled) ||
			(true == Module1.QCOM_EventLogDetailedEnabled) || (true == Module1.QCOM_EventLogTestEnabled),
			"{0} tab selected", tabTitle);
	}

	// Event handler called when the mouse pointer starts to hover over a tab on the Home window
	private void QCOM_HomeTabMouseEntered (object sender, EventArgs evt)
	{
		QCOM_UpdateStatusLine("Select a tab for your desired set of functions");
	}

	// Update the home window progress bar.
	private void QCOM_HomeUpdateProgressBar (uint itemsCompleted, uint itemsToComplete)
	{
		// The percentage stays 0 when itemsToComplete is 0, which avoids dividing by zero.
		int percentage = 0;
		const string routineName = "Update Home Progress Bar";

		// Do NOT record an event about this, it would spam the log file without being useful.

		if (0 != ((uint) GeneralInfoFlagBits.USER_INTERFACE_ACTIVE & QCOM_GeneralInfo.flags))
		{
			// Check the progress values for sanity
			if (0 != itemsToComplete)
			{
				percentage = Module1.QCOM_CalculatePercentage( itemsCompleted, itemsToComplete);
			}
			// With 0 to complete and 0 done, the bar is set to 0. With 0 to complete and 1 done,
			// the count check fails and an informational alert is raised instead.
			if ((percentage <= 100) && (itemsCompleted <= itemsToComplete))
			{
				// Change the display values
				ToolStripProgressBar progressBar = homeTSProgressBar;
				if ((null != progressBar) && (null != homeStatusStrip))
				{
					// The strip is redrawn at once so that progress shows during long work on this
					// thread, and the 10 ms sleep then blocks the calling thread on every update.
					progressBar.Value = percentage;
					homeStatusStrip.Update();
					Thread.Sleep(10);
				}
			}
			else
			{
				// The alert is informational and names both counts. The bar keeps its previous
				// value.
				QCOM_ErrorAlert( routineName, null, 0, (uint) InfoAlertType.INFORM_GENERAL,
					"Home progress percentage out of range:\n" + "Completed = {0:D} to complete = {1:D}",
					itemsCompleted, itemsToComplete);
			}
		}
	}

	// Update the home window status line.
	private void QCOM_HomeUpdateStatusLine (string statusString)
	{
		// If the string contains anything, show the string
		if (0 != ((uint) GeneralInfoFlagBits.USER_INTERFACE_ACTIVE & QCOM_GeneralInfo.flags))
		{
			// A null or empty string clears the label instead of leaving old text on it.
			if ((null != statusString) && (0 != statusString.Length))
			{
				// If the string will not fit in the space available, make it fit
				if (QCOM_StringWidth(statusString) > 556)
				{
					// Characters are dropped from the end one at a time until QCOM_StringWidth
					// reports no more than 556, or the string is empty. The label text is cut
					// short, with no ellipsis added.
					do
					{
						statusString = statusString.Remove(statusString.Length-1);
					} while ((0 != statusString.Length) && (QCOM_StringWidth(statusString) > 556));
				}

				// Update the banner string
				homeStatusLineTSSLabel.Text = statusString;
				homeStatusStrip.Update();
			}
			else
			{
				homeStatusLineTSSLabel.Text = String.Empty;
			}
		}
	}

	// Event handler called when the mouse enters the main Home window.
	private void QCOM_HomeWindowEntered (object sender, EventArgs evt)
	{
		// The form's Tag is set to 1 while the pointer is over the Home window and reset to 0 when
		// it leaves.
		Tag = (uint) 1;
	}

	// Event handler called when the mouse leaves the main Home window.
	private void QCOM_HomeWindowExited (object sender, EventArgs evt)
	{
		Tag = (uint) 0;
	}

#endregion

	// ==================================================
	// This method tests the received checksum from an I2C read operation:  Adding up all
	// the data values and the received checksum should result in zero, so the checksum
	// is the two's complement of the sum of the data values.
	[return: MarshalAs(UnmanagedType.U1)]
	private unsafe bool /* is OK? */ QCOM_I2CChecksumVerified (sbyte* i2CReplyData)
	{
		// The method returns false unless the pointer is non-null and the checksum matches.
		bool checksumVerified = false;
		const string routineName = "QCOM_I2CChecksumVerified";

		// Record an event
		QCOM_RecordEvent((true == Module1.QCOM_EventLogBasicEnabled) || (true == Module1.QCOM_EventLogVerboseEnabled) ||
			(true == Module1.QCOM_EventLogDetailedEnabled) || (true == Module1.QCOM_EventLogTestEnabled),
			"{0} called", routineName);

		// Perform the test
		sbyte* i2CData = i2CReplyData;
		// The buffer must hold 2 × (I2C_REPLY_COUNT + 1) characters: two hex characters for each
		// data byte, followed by two for the checksum. Nothing here checks the length.
		if (null != i2CReplyData)
		{
			// Add the values of the I2C data to calculate the checksum expected
			byte calculatedChecksum = 0;
			// Every data byte is read from two ASCII hex characters, and the sum wraps modulo 256
			// in a byte.
			for (uint i = (uint) DeviceQueryReplyBytes.I2C_REPLY_COUNT; i > 0; i--)
			{
				byte upperNibble;
				// Digits are turned into values by subtracting 0x30 ('0'). Any other character is
				// upper-cased and has 55 subtracted, so 'A' (65) becomes 10, and 'F' becomes 15.
				if (0 != Module1.isdigit((byte) *i2CData))
				{
					// For example, for "3F" the upper nibble is '3' − 0x30 = 3 and the lower
					// nibble is 'F' − 55 = 15, so the byte is 0x3F.
					upperNibble = (byte) (*i2CData - (sbyte) 0x30);
				}
				else
				{
					// Make sure the value is uppercase
					upperNibble = (byte) (Module1.toupper((byte) *i2CData) - 55);
				}
				byte lowerNibble;
				if (0 != Module1.isdigit((byte) *(i2CData+1)))
				{
					lowerNibble = (byte) (*(i2CData+1) - (sbyte) 0x30);
				}
				else
				{
					// Make sure the value is uppercase
					lowerNibble = (byte) (Module1.toupper((byte) *(i2CData+1)) - 55);
				}

				// I²C values are composed of two ASCII characters which must be converted to binary
				calculatedChecksum += (byte) ((upperNibble << 4) | lowerNibble);
				// The pointer moves two characters for each byte, so after the loop it points at
				// the checksum pair.
				i2CData += 2;
			}

			// Get the last two bytes, which hold the received checksum
			byte receivedChecksum;
			{
				// The checksum pair is decoded with the same hex rules as the data.
				byte upperNibble;
				if (0 != Module1.isdigit((byte) *i2CData))
				{
					upperNibble = (byte) (*i2CData - (sbyte) 0x30);
				}
				else
				{
					// Make sure the value is uppercase
					upperNibble = (byte) (Module1.toupper((byte) *i2CData) - 55);
				}
				byte lowerNibble;
				if (0 != Module1.isdigit((byte) *(i2CData+1)))
				{
					lowerNibble = (byte) (*(i2CData+1) - (sbyte) 0x30);
				}
				else
				{
					// Make sure the value is uppercase
					lowerNibble = (byte) (Module1.toupper((byte) *(i2CData+1)) - 55);
				}

				// I²C values are composed of two ASCII characters which must be converted to binary
				receivedChecksum = (byte) ((upperNibble << 4) | lowerNibble);
			}

			// If the received checksum is the two's complement of the calculated one, the data is consistent
			if ((0 == (byte) (receivedChecksum + calculatedChecksum)) && (receivedChecksum == (byte) (~calculatedChecksum + 1)))
			{
				// Both conditions say the same thing in byte arithmetic: received = −sum mod 256.
				// For example, data summing to 0x3F needs checksum 0xC1, because 0x3F + 0xC1 =
				// 0x100, which wraps to 0.
				checksumVerified = true;
			}
		}

		// The result is logged as "Yes" or "No" before it is returned.
		QCOM_RecordEvent((true == Module1.QCOM_EventLogBasicEnabled) || (true == Module1.QCOM_EventLogVerboseEnabled) ||
			(true == Module1.QCOM_EventLogDetailedEnabled) || (true == Module1.QCOM_EventLogTestEnabled),
			"{0} concluded, returning {1}",
			routineName, (true == checksumVerified) ? "Yes" : "No");

		return checksumVerified;

	}
}
