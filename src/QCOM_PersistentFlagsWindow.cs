/*
 * Builds the persistent flags window as a fixed-size form that stays hidden until shown elsewhere.
 * It holds seven text labels, two group boxes of check boxes (seven general flags, six unit flags)
 * and a row of four buttons. Every check box and button gets its own Click handler, and the form
 * gets a FormClosing handler. The check boxes are stored in class fields, so other methods can
 * reach them; QCOM_MiscUpdatePersistentChecks is called once both groups are filled. Each position
 * is computed from the Bottom or Right of a control created earlier, so controls must be created
 * in the order they are placed against each other.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

public partial class QCOM_GUIClass : Form
{
    //  SETUP AND TEST CONTROL
    //===============================================================================

    void QCOM_MiscPFSetUpControl()
    {
        // These local arrays exist only to hand controls to AddRange in one call. Their lengths
        // match the number of controls assigned into them below: seven labels, four buttons, two
        // group boxes, and seven and six check boxes.
        Label[] miscPFCLabel =
        new Label[7];

        Button[] miscPFCButton =
        new Button[4];

        GroupBox[] miscPFCGroupBox =
        new GroupBox[2];

        // The check box arrays hold the same objects as the class fields assigned below. Only the
        // fields stay reachable after this method returns.
        CheckBox[] miscPFGeneralFlagCheck =
        new CheckBox[7];

        CheckBox[] miscPFUnitFlagCheck =
        new CheckBox[6];

        //  FORMATTING
        //  -------------------------------------------------------------------------------
        miscPFControlWindow = new Form();
        // Layout is suspended while the controls are created and added, and resumed near the end,
        // so the form lays itself out once rather than after every addition.
        miscPFControlWindow.SuspendLayout();
        miscPFControlWindow.MaximizeBox = false;
        miscPFControlWindow.HelpButton = false;
        miscPFControlWindow.Icon = QCOM_SoftwareIcon;
        miscPFControlWindow.BackgroundImage = (Image)greenMarbleBackground;
        miscPFControlWindow.Text = "Persistent Flags Control";
        // The Fixed3D border stops the user from resizing the window, so this 820 by 640 size
        // stays the base for everything below. Labels and group boxes are 790 wide (Width - 30),
        // and the buttons are placed from the form's Bottom and Right.
        miscPFControlWindow.Size = new Size(820,640);
        miscPFControlWindow.FormBorderStyle = FormBorderStyle.Fixed3D;
        // Children that set no font of their own inherit this 10-point font, which covers labels 0
        // to 2, the group boxes and all check boxes. The caution labels and the buttons override
        // it.
        miscPFControlWindow.Font = new Font(FontFamily.GenericSansSerif, 10, FontStyle.Regular);

       //  PROGRAM DESCRIPTIONS
       //  ------------------------------------------------------------------------------

        miscPFCLabel[0] = new Label()
        {
            Text = "This window allows you to select the program flags that should retain"
            + " their settings after the program exits.  The General Flags",
            Location = new Point(10,10),
            Size = new Size(miscPFControlWindow.Width - 30,20),
            BackColor = Color.Transparent,
            ForeColor = Color.Black
        };

        // Each explanatory label is a fixed 20-pixel row that continues the previous sentence. It
        // takes its Top from the label above, so label 0 at y 10 puts this one at y 30.
        miscPFCLabel[1] = new Label()
        {
            Text = "are those that control or affect the software as a whole, while Unit Flags do so for "
            + "individual instances of attached QCOM",
            Location = new Point(miscPFCLabel[0].Left,miscPFCLabel[0].Bottom),
            Size = miscPFCLabel[0].Size,
            BackColor = Color.Transparent,
            ForeColor = Color.Black
        };

        // Label 2 follows at y 50 and ends at y 70. That bottom edge is what the caution block
        // below is measured from.
        miscPFCLabel[2] = new Label()
        {
            Text = "modules and/or transducers.  Understand that some flags by their nature cannot be made persistent.",
            Location = new Point(miscPFCLabel[0].Left,miscPFCLabel[1].Bottom),
            Size = miscPFCLabel[0].Size,
            BackColor = Color.Transparent,
            ForeColor = Color.Black
        };

        // The caution block starts 10 pixels below label 2, at y 80, in bold dark blue. The bold
        // font replaces the inherited regular one for this label only.
        miscPFCLabel[3] = new Label()
        {
            Text = "Caution: The QCOM software uses these internal flags to control"
            + " program behavior, and their persistence allows the",
            Font = new Font(FontFamily.GenericSansSerif, 10, FontStyle.Bold),
            Location = new Point(miscPFCLabel[0].Left,miscPFCLabel[2].Bottom + 10),
            Size = miscPFCLabel[0].Size,
            BackColor = Color.Transparent,
            ForeColor = Color.DarkBlue
        };

        miscPFCLabel[4] = new Label()
        {
            Text = "software to retain their settings between one run of"
            + " the program and the next.  Indiscriminate setting of these",
            Font = new Font(FontFamily.GenericSansSerif, 10, FontStyle.Bold),
            Location = new Point(miscPFCLabel[0].Left + 60,miscPFCLabel[3].Bottom),
            Size = new Size(miscPFCLabel[3].Width - 60,20),
            BackColor = Color.Transparent,
            ForeColor = Color.DarkBlue
        };

        // Takes its Left and Size from label 4, not label 3, so it keeps the indent; with label 4
        // ending at y 120, it sits at y 120.
        miscPFCLabel[5] = new Label()
        {
            Text = "flags can result in unexpected program behavior, and retaining the"
            + " settings in this case might require the",
            Font = new Font(FontFamily.GenericSansSerif, 10, FontStyle.Bold),
            Location = new Point(miscPFCLabel[4].Left,miscPFCLabel[4].Bottom),
            Size = miscPFCLabel[4].Size,
            BackColor = Color.Transparent,
            ForeColor = Color.DarkBlue
        };

        // The last caution line sits at y 140 and ends at y 160. That Bottom places the general
        // group box at y 170. The unit group box then follows 15 pixels below the general box's
        // 160-pixel height, at y 345.
        miscPFCLabel[6] = new Label()
        {
            Text = "deletion of the config file and a program restart to"
            + " restore proper software functionality.",
            Font = new Font(FontFamily.GenericSansSerif, 10, FontStyle.Bold),
            Location = new Point(miscPFCLabel[4].Left,miscPFCLabel[5].Bottom),
            Size = miscPFCLabel[4].Size,
            BackColor = Color.Transparent,
            ForeColor = Color.DarkBlue
        };
        
        //  GENERAL FLAG PANEL
        //  ------------------------------------------------------------------------------

        miscPFCGroupBox[0] = new GroupBox()
        {
            Text = "Persistent General Flags",
            Location = new Point(miscPFCLabel[0].Left,miscPFCLabel[6].Bottom + 10),
            BackColor = Color.Transparent,
            Size = new Size(miscPFControlWindow.Width - 30,160)
        };

        //  GENERAL FLAGS
        //  -------------------------------------------------------------------------------

        miscPFGeneralSoundsEnabledCheck =
            new CheckBox
            {
                Text = "Sounds enabled",
                Location = new Point(10,20),
                Size = new Size(250,20)
            };
        if (miscPFGeneralSoundsEnabledCheck != null)
        {
            // A transparent back color lets the form's background image show through behind the
            // text, and the hand cursor marks the box as clickable. Every check box and button
            // below gets the same pair.
            miscPFGeneralSoundsEnabledCheck.BackColor = Color.Transparent;
            miscPFGeneralSoundsEnabledCheck.Cursor = Cursors.Hand;
        }
        // Handlers are tied to Click rather than CheckedChanged. They run when the user toggles
        // the box, but not when code assigns Checked.
        miscPFGeneralSoundsEnabledCheck.Click += new EventHandler(QCOM_MiscPFGeneralSoundsEnabledChecked);

        // Check box positions are relative to their group box. The sounds box sits at (10,20) and
        // is 250 wide, so this box starts at its Right plus 10, x 270, and opens a second column
        // on the same row.
        miscPFGeneralLogPrependEntryNumbersCheck =
            new CheckBox
            {
                Text = "Prepend all data log entries",
                Location = new Point(miscPFGeneralSoundsEnabledCheck.Right + 10,miscPFGeneralSoundsEnabledCheck.Top),
                Size = miscPFGeneralSoundsEnabledCheck.Size
            };
        if (miscPFGeneralLogPrependEntryNumbersCheck != null)
        {
            miscPFGeneralLogPrependEntryNumbersCheck.BackColor = Color.Transparent;
            miscPFGeneralLogPrependEntryNumbersCheck.Cursor = Cursors.Hand;
        }
        miscPFGeneralLogPrependEntryNumbersCheck.Click += new EventHandler(QCOM_MiscPFGeneralLogPrependEntryNumbersChecked);

        // Each further box in the second column takes the previous box's Bottom plus 2, giving
        // rows at y 42, 64, 86 and 108. The last ends at y 128, inside the 160-pixel group box.
        miscPFGeneralLogDisplayAllSummariesCheck =
            new CheckBox
            {
                Text = "Display all data log summaries",
                Location = 
                    new Point(miscPFGeneralLogPrependEntryNumbersCheck.Left,miscPFGeneralLogPrependEntryNumbersCheck.Bottom + 2),
                Size = miscPFGeneralLogPrependEntryNumbersCheck.Size
            };
        if (miscPFGeneralLogDisplayAllSummariesCheck != null)
        {
            miscPFGeneralLogDisplayAllSummariesCheck.BackColor = Color.Transparent;
            miscPFGeneralLogDisplayAllSummariesCheck.Cursor = Cursors.Hand;
        }
        miscPFGeneralLogDisplayAllSummariesCheck.Click += new EventHandler(QCOM_MiscPFGeneralLogDisplayAllSummariesChecked);

        miscPFGeneralLogDisplayAllWrappedCheck =
            new CheckBox
            {
                Text = "Wrap text in all display boxes",
                Location = 
                    new Point(miscPFGeneralLogPrependEntryNumbersCheck.Left,miscPFGeneralLogDisplayAllSummariesCheck.Bottom + 2),
                Size = miscPFGeneralLogPrependEntryNumbersCheck.Size
            };
        if (miscPFGeneralLogDisplayAllWrappedCheck != null)
        {
            miscPFGeneralLogDisplayAllWrappedCheck.BackColor = Color.Transparent;
            miscPFGeneralLogDisplayAllWrappedCheck.Cursor = Cursors.Hand;
        }
        miscPFGeneralLogDisplayAllWrappedCheck.Click += new EventHandler(QCOM_MiscPFGeneralLogDisplayAllWrappedChecked);

        miscPFGeneralLogBothFileFormatsCheck =
            new CheckBox
            {
                Text = "Log both CSV and Text formats",
                Location = 
                    new Point(miscPFGeneralLogDisplayAllWrappedCheck.Left,miscPFGeneralLogDisplayAllWrappedCheck.Bottom + 2),
                Size = miscPFGeneralLogDisplayAllWrappedCheck.Size
            };
        if (miscPFGeneralLogBothFileFormatsCheck != null)
        {
            miscPFGeneralLogBothFileFormatsCheck.BackColor = Color.Transparent;
            miscPFGeneralLogBothFileFormatsCheck.Cursor = Cursors.Hand;
        }
        miscPFGeneralLogBothFileFormatsCheck.Click += new EventHandler(QCOM_MiscPFGeneralLogBothFileFormatsChecked);

        miscPFGeneralLogDataSaveImmediatelyCheck =
            new CheckBox
            {
                Text = "Save all logged data immediately",
                Location = 
                    new Point(miscPFGeneralLogBothFileFormatsCheck.Left,miscPFGeneralLogBothFileFormatsCheck.Bottom + 2),
                Size = miscPFGeneralLogBothFileFormatsCheck.Size
            };
        if (miscPFGeneralLogDataSaveImmediatelyCheck != null)
        {
            miscPFGeneralLogDataSaveImmediatelyCheck.BackColor = Color.Transparent;
            miscPFGeneralLogDataSaveImmediatelyCheck.Cursor = Cursors.Hand;
        }
        miscPFGeneralLogDataSaveImmediatelyCheck.Click += new EventHandler(QCOM_MiscPFGeneralLogDataSaveImmediatelyChecked);

        // Placed at the prepend box's Right plus 10, which puts it at x 530 on the first row and
        // starts a third column. It depends only on the prepend box, even though it is created
        // after the rest of column two.
        miscPFGeneralTestDisplayXDTestsCheck =
            new CheckBox
            {
                Text = "Display transducer tests",
                Location = 
                    new Point(miscPFGeneralLogPrependEntryNumbersCheck.Right + 10,miscPFGeneralLogPrependEntryNumbersCheck.Top),
                Size = miscPFGeneralLogPrependEntryNumbersCheck.Size
            };
        if (miscPFGeneralTestDisplayXDTestsCheck != null)
        {
            miscPFGeneralTestDisplayXDTestsCheck.BackColor = Color.Transparent;
            miscPFGeneralTestDisplayXDTestsCheck.Cursor = Cursors.Hand;
        }
        miscPFGeneralTestDisplayXDTestsCheck.Click += new EventHandler(QCOM_MiscPFGeneralTestDisplayXDTestsChecked);

        // The array order only decides the order in which AddRange adds the boxes to the group
        // box. Where each box appears comes solely from its own Location.
        miscPFGeneralFlagCheck[0] = miscPFGeneralSoundsEnabledCheck;
        miscPFGeneralFlagCheck[1] = miscPFGeneralLogPrependEntryNumbersCheck;
        miscPFGeneralFlagCheck[2] = miscPFGeneralLogDisplayAllSummariesCheck;
        miscPFGeneralFlagCheck[3] = miscPFGeneralLogDisplayAllWrappedCheck;
        miscPFGeneralFlagCheck[4] = miscPFGeneralLogBothFileFormatsCheck;
        miscPFGeneralFlagCheck[5] = miscPFGeneralLogDataSaveImmediatelyCheck;
        miscPFGeneralFlagCheck[6] = miscPFGeneralTestDisplayXDTestsCheck;
        miscPFCGroupBox[0].Controls.AddRange(miscPFGeneralFlagCheck);

       //  UNIT FLAG PANEL
        //  ------------------------------------------------------------------------------

        miscPFCGroupBox[1] = new GroupBox()
        {
            Text = "Persistent Unit Flags",
            Location = new Point(miscPFCGroupBox[0].Left,miscPFCGroupBox[0].Bottom + 15),
            BackColor = Color.Transparent,
            Size = new Size(miscPFCGroupBox[0].Width,160)
        };

       //  UNIT FLAGS
        //  ------------------------------------------------------------------------------

        miscPFUnitHexCountsCheck =
            new CheckBox
            {
                Text = "Display counts in hex",
                Location = new Point(10,20),
                Size = new Size(250,20)
            };
        if (miscPFUnitHexCountsCheck != null)
        {
            miscPFUnitHexCountsCheck.BackColor = Color.Transparent;
            miscPFUnitHexCountsCheck.Cursor = Cursors.Hand;
        }
        miscPFUnitHexCountsCheck.Click += new EventHandler(QCOM_MiscPFUnitDisplayHexCountsChecked);

        // The first unit column stacks the hex counts, send, text and email boxes at x 10, at y
        // 20, 42, 64 and 86.
        miscPFUnitSendXDReadingsCheck =
            new CheckBox
            {
                Text = "Send transducer readings",
                Location = 
                    new Point(miscPFUnitHexCountsCheck.Left,miscPFUnitHexCountsCheck.Bottom + 2),
                Size = miscPFUnitHexCountsCheck.Size
            };
        if (miscPFUnitSendXDReadingsCheck != null)
        {
            miscPFUnitSendXDReadingsCheck.BackColor = Color.Transparent;
            miscPFUnitSendXDReadingsCheck.Cursor = Cursors.Hand;
        }
        miscPFUnitSendXDReadingsCheck.Click += new EventHandler(QCOM_MiscPFUnitSendXDReadingsChecked);

        miscPFUnitTextXDReadingsCheck =
            new CheckBox
            {
                Text = "Text transducer readings",
                Location = 
                    new Point(miscPFUnitSendXDReadingsCheck.Left,miscPFUnitSendXDReadingsCheck.Bottom + 2),
                Size = miscPFUnitSendXDReadingsCheck.Size
            };
        if (miscPFUnitTextXDReadingsCheck != null)
        {
            miscPFUnitTextXDReadingsCheck.BackColor = Color.Transparent;
            miscPFUnitTextXDReadingsCheck.Cursor = Cursors.Hand;
        }
        miscPFUnitTextXDReadingsCheck.Click += new EventHandler(QCOM_MiscPFUnitTextXDReadingsChecked);

        miscPFUnitEmailXDReadingsCheck =
            new CheckBox
            {
                Text = "Email transducer readings",
                Location = 
                    new Point(miscPFUnitTextXDReadingsCheck.Left,miscPFUnitTextXDReadingsCheck.Bottom + 2),
                Size = miscPFUnitTextXDReadingsCheck.Size
            };
        if (miscPFUnitEmailXDReadingsCheck != null)
        {
            miscPFUnitEmailXDReadingsCheck.BackColor = Color.Transparent;
            miscPFUnitEmailXDReadingsCheck.Cursor = Cursors.Hand;
        }
        miscPFUnitEmailXDReadingsCheck.Click += new EventHandler(QCOM_MiscPFUnitEmailXDReadingsChecked);

        // The save and test-results boxes fill the first row at x 270 and x 530, the same grid as
        // the general panel.
        miscPFUnitLogDataSaveImmediatelyCheck =
            new CheckBox
            {
                Text = "Save logged data immediately",
                Location = 
                    new Point(miscPFUnitHexCountsCheck.Right + 10,miscPFUnitHexCountsCheck.Top),
                Size = miscPFUnitHexCountsCheck.Size
            };
        if (miscPFUnitLogDataSaveImmediatelyCheck != null)
        {
            miscPFUnitLogDataSaveImmediatelyCheck.BackColor = Color.Transparent;
            miscPFUnitLogDataSaveImmediatelyCheck.Cursor = Cursors.Hand;
        }
        miscPFUnitLogDataSaveImmediatelyCheck.Click += new EventHandler(QCOM_MiscPFUnitLogDataSaveImmediatelyChecked);

        miscPFUnitTestResultsDisplayCheck =
            new CheckBox
            {
                Text = "Display test results",
                Location = 
                    new Point(miscPFUnitLogDataSaveImmediatelyCheck.Right + 10,miscPFUnitLogDataSaveImmediatelyCheck.Top),
                Size = miscPFUnitLogDataSaveImmediatelyCheck.Size
            };
        if (miscPFUnitTestResultsDisplayCheck != null)
        {
            miscPFUnitTestResultsDisplayCheck.BackColor = Color.Transparent;
            miscPFUnitTestResultsDisplayCheck.Cursor = Cursors.Hand;
        }
        miscPFUnitTestResultsDisplayCheck.Click += new EventHandler(QCOM_MiscPFUnitTestResultsDisplayChecked);

        // Index order here differs from creation order, with test results at index 1. Only the
        // order in which the boxes are added to the group box depends on it.
        miscPFUnitFlagCheck[0] = miscPFUnitHexCountsCheck;
        miscPFUnitFlagCheck[1] = miscPFUnitTestResultsDisplayCheck;
        miscPFUnitFlagCheck[2] = miscPFUnitLogDataSaveImmediatelyCheck;
        miscPFUnitFlagCheck[3] = miscPFUnitSendXDReadingsCheck;
        miscPFUnitFlagCheck[4] = miscPFUnitTextXDReadingsCheck;
        miscPFUnitFlagCheck[5] = miscPFUnitEmailXDReadingsCheck;
        miscPFCGroupBox[1].Controls.AddRange(miscPFUnitFlagCheck);
        // Called after both groups are filled, so every check box field it may reach already holds
        // this window's boxes. Any Checked values it assigns do not run the Click handlers wired
        // above.
        QCOM_MiscUpdatePersistentChecks();

        //  BUTTONS
        //  -------------------------------------------------------------------------------
        miscPFCButton[0] = new Button();
        miscPFCButton[0].Text = "Set All Flags To Defaults";
        // The form has not been moved from its initial origin, so its Bottom equals its height of
        // 640 and the button row sits at y 570.
        miscPFCButton[0].Location = new Point(20,miscPFControlWindow.Bottom - 70);
        miscPFCButton[0].Size = new Size(160,25);
        miscPFCButton[0].Font = new Font(FontFamily.GenericSansSerif, 8, FontStyle.Regular);
        if (miscPFCButton[0] != null)
        {
            miscPFCButton[0].BackgroundImage = (Image)sandBackground;
            miscPFCButton[0].BackColor = Color.Transparent;
            miscPFCButton[0].Cursor = Cursors.Hand;
        }
        miscPFCButton[0].Click += new EventHandler(QCOM_MiscPFSetAllDefaultsButtonClicked);

        miscPFCButton[1] = new Button();
        miscPFCButton[1].Text = "Set General Flags To Defaults";
        // Each default button starts 25 pixels past the previous one's Right. The 160-wide buttons
        // therefore sit at x 20, 205 and 390, and the last ends at x 550.
        miscPFCButton[1].Location = new Point(miscPFCButton[0].Right + 25,miscPFCButton[0].Top);
        miscPFCButton[1].Size = new Size(160,25);
        miscPFCButton[1].Font = new Font(FontFamily.GenericSansSerif, 8, FontStyle.Regular);
        if (miscPFCButton[1] != null)
        {
            miscPFCButton[1].BackgroundImage = (Image)sandBackground;
            miscPFCButton[1].BackColor = Color.Transparent;
            miscPFCButton[1].Cursor = Cursors.Hand;
        }
        miscPFCButton[1].Click += new EventHandler(QCOM_MiscPFSetGeneralDefaultsButtonClicked);

        miscPFCButton[2] = new Button();
        miscPFCButton[2].Text = "Set Unit Flags To Defaults";
        miscPFCButton[2].Location = new Point(miscPFCButton[1].Right + 25,miscPFCButton[1].Top);
        miscPFCButton[2].Size = new Size(160,25);
        miscPFCButton[2].Font = new Font(FontFamily.GenericSansSerif, 8, FontStyle.Regular);
        if (miscPFCButton[2] != null)
        {
            miscPFCButton[2].BackgroundImage = (Image)sandBackground;
            miscPFCButton[2].BackColor = Color.Transparent;
            miscPFCButton[2].Cursor = Cursors.Hand;
        }
        miscPFCButton[2].Click += new EventHandler(QCOM_MiscPFSetUnitDefaultsButtonClicked);

        miscPFCButton[3] = new Button();
        miscPFCButton[3].Text = "Close";
        miscPFCButton[3].Location =
            new Point(miscPFControlWindow.Right - 100,miscPFControlWindow.Bottom - 70);
        // The Right - 100 offset gives x 720 while the form is at the origin, so the 75-wide Close
        // button ends at x 795, on the same row as the default buttons.
        miscPFCButton[3].Size = new Size(75,25);
        miscPFCButton[3].Font = new Font(FontFamily.GenericSansSerif, 8, FontStyle.Regular);
        // When the form is shown with ShowDialog, a click sets the form's result to OK and closes
        // it. The Click handler wired below runs as well.
        miscPFCButton[3].DialogResult = System.Windows.Forms.DialogResult.OK;
        if (miscPFCButton[3] != null)
        {
            miscPFCButton[3].BackgroundImage = (Image)sandBackground;
            miscPFCButton[3].BackColor = Color.Transparent;
            miscPFCButton[3].Cursor = Cursors.Hand;
        }
        miscPFCButton[3].Click += new EventHandler(QCOM_MiscPFCloseWindow);

    //  FORM CLOSED BUTTON AND EVENT HANDLER
    //  -------------------------------------------------------------------------------

        miscPFControlWindow.FormClosing +=
            new FormClosingEventHandler(QCOM_MiscClosingPFCWindow);

        //  LAYOUT
        //  ------------------------------------------------------------------------------
        miscPFControlWindow.Controls.Add(miscPFCGroupBox[0]);
        miscPFControlWindow.Controls.Add(miscPFCGroupBox[1]);
        // Labels and group boxes are added in separate calls. They do not overlap, since the text
        // ends at y 160 and the first group starts at y 170, so the add order does not change what
        // is visible.
        miscPFControlWindow.Controls.AddRange(miscPFCLabel);
        miscPFControlWindow.Controls.AddRange(miscPFCButton);

  		//  WINDOW SETTINGS
  		//  ------------------------------------------------------------------------------

        miscPFControlWindow.AcceptButton = miscPFCButton[3];
        // Close is both the AcceptButton and the CancelButton, so Escape, and Enter when focus is
        // not on another button, act like clicking it.
        miscPFControlWindow.CancelButton = miscPFCButton[3];
        // Applies the layout suspended at the start, now that every control has been added to the
        // form.
        miscPFControlWindow.ResumeLayout();
        // The window ends fully built but not visible. Hide only clears Visible, so this same form
        // and its controls remain available to be shown later.
        miscPFControlWindow.Hide();
    }
}
