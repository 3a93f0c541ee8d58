/*
 * Builds the General Controls group on a tab page passed in by the caller. The group has three
 * parts: a left column of six modal-message check boxes with a reset button under them, a middle
 * column holding a poller interval field and error-handling and experiment options, and a right
 * column of To and CC fields for text-message numbers and email addresses, with three buttons at
 * the far right. Almost every control is placed relative to one built just before it, so the
 * construction order is also the layout order. The controls are stored in form fields that event
 * handlers elsewhere in the class share, and many of those handlers serve several controls. One
 * extra button goes onto the form itself rather than into the group, and an update call runs once
 * all the check boxes exist.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

public partial class QCOM_GUIClass : System.Windows.Forms.Form
{
    /// <summary>
    /// homeTestingStatusLabel must already be assigned when this runs, because its Left and Width
    /// are read without a check; sandBackground is only ever assigned as a background image. Each
    /// call creates a new set of controls and points the fields at the new ones.
    /// </summary>
    private void QCOM_ConstructGeneralExpertGroupBox(TabPage tabPage)
    // *******************************************************************************************************************
    //
    // This function builds the general controls group box in the expert-use tab in the main window.
    //
    // *******************************************************************************************************************
    {
        //----------------
        //Local variables
        //----------------
        GroupBox generalExpertGroupBox;
        // This one local serves three separate labels in turn: the interval units, the text-number
        // heading and the email heading. Each label is added to the group before the next
        // assignment, so the group keeps all three, while the local always refers to the latest
        // one, which later lines use as a position anchor.
        Label    generalExpertLabel;
        Label    generalExpertPollerLabel;
        // Despite its name, this local refers to three different buttons in turn: first a second
        // reference to expertResetMessagesButton, then the Program Info button, then the Run
        // Experiments button.
        Button   generalExpertResetMessagesButton;
        //------------------
        //Begin main program
        //------------------
        QCOM_RecordEvent(((Module1.QCOM_EventLogVerboseEnabled) || (Module1.QCOM_EventLogDetailedEnabled)), "{0} called", "QCOM_ConstructGeneralExpertGroupBox");
        // Location is in tab-page coordinates, so the group spans x 25 to 875 and y 6 to 176.
        // Every control below except the Experimental button is added to this group, so their
        // locations are measured from the group's top-left corner.
        generalExpertGroupBox = new GroupBox();
        generalExpertGroupBox.Text = "General Controls";
        generalExpertGroupBox.Location = new System.Drawing.Point(25, 6);
        generalExpertGroupBox.Size = new Size(850, 170);
        generalExpertGroupBox.ForeColor = Color.Black;
        generalExpertGroupBox.BackColor = Color.Transparent;
        tabPage.Controls.Add(generalExpertGroupBox);
        // Anchor of the left column, at (10, 20) with height 16, so its Bottom is 36. Each of the
        // next five check boxes copies its Left and Size from the one above and sits 4 pixels
        // below it, giving tops of 40, 60, 80, 100 and 120.
        expertBasicMessagesCheck = new CheckBox();
            expertBasicMessagesCheck.Text = "Enable basic modal messages";
            expertBasicMessagesCheck.Location = new System.Drawing.Point(10, 20);
            expertBasicMessagesCheck.Size = new Size(200, 16);
            if (expertBasicMessagesCheck != null)
            {
                expertBasicMessagesCheck.BackColor = Color.Transparent;
                expertBasicMessagesCheck.Cursor = Cursors.Hand;
            }
            // Click is wired here rather than CheckedChanged, so setting Checked from code does
            // not raise this handler; every check box in this group is wired the same way.
            expertBasicMessagesCheck.Click += new EventHandler(QCOM_ExpertBasicMessagesChecked);
            expertBasicMessagesCheck.MouseEnter += new EventHandler(QCOM_ExpertBasicMessagesCheckMouseEntered);
            // Every mouse-aware control in this group shares this one exit handler, while entry
            // handlers are per control or per small area.
            expertBasicMessagesCheck.MouseLeave += new EventHandler(QCOM_AnyObjectMouseExited);
            generalExpertGroupBox.Controls.Add(expertBasicMessagesCheck);
        expertErrorMessagesCheck = new CheckBox();
            expertErrorMessagesCheck.Text = "Enable error modal messages";
            if (expertErrorMessagesCheck != null)
            {
                if (expertBasicMessagesCheck != null)
                {
                    // The position comes from the previous check box's Bottom, which is right only
                    // after that box's Location and Size are set, so reordering these blocks
                    // shifts the whole column; here the result is (10, 40).
                    expertErrorMessagesCheck.Location = new System.Drawing.Point(expertBasicMessagesCheck.Left, expertBasicMessagesCheck.Bottom + 4);
                    expertErrorMessagesCheck.BackColor = Color.Transparent;
                    expertErrorMessagesCheck.Size = expertBasicMessagesCheck.Size;
                }
            }
            if (expertErrorMessagesCheck != null)
            {
                expertErrorMessagesCheck.BackColor = Color.Transparent;
                expertErrorMessagesCheck.Cursor = Cursors.Hand;
            }
            expertErrorMessagesCheck.Click += new EventHandler(QCOM_ExpertErrorMessagesChecked);
            expertErrorMessagesCheck.MouseEnter += new EventHandler(QCOM_ExpertErrorMessagesCheckMouseEntered);
            expertErrorMessagesCheck.MouseLeave += new EventHandler(QCOM_AnyObjectMouseExited);
            generalExpertGroupBox.Controls.Add(expertErrorMessagesCheck);
        expertVerboseMessagesCheck = new CheckBox();
            expertVerboseMessagesCheck.Text = "Enable verbose modal messages";
            if (expertVerboseMessagesCheck != null)
            {
                if (expertErrorMessagesCheck != null)
                {
                    // 40 + 16 + 4 puts this box at (10, 60).
                    expertVerboseMessagesCheck.Location = new System.Drawing.Point(expertErrorMessagesCheck.Left, expertErrorMessagesCheck.Bottom + 4);
                    expertVerboseMessagesCheck.BackColor = Color.Transparent;
                    expertVerboseMessagesCheck.Size = expertErrorMessagesCheck.Size;
                }
            }
            if (expertVerboseMessagesCheck != null)
            {
                expertVerboseMessagesCheck.BackColor = Color.Transparent;
                expertVerboseMessagesCheck.Cursor = Cursors.Hand;
            }
            expertVerboseMessagesCheck.Click += new EventHandler(QCOM_ExpertVerboseMessagesChecked);
            expertVerboseMessagesCheck.MouseEnter += new EventHandler(QCOM_ExpertVerboseMessagesCheckMouseEntered);
            expertVerboseMessagesCheck.MouseLeave += new EventHandler(QCOM_AnyObjectMouseExited);
            generalExpertGroupBox.Controls.Add(expertVerboseMessagesCheck);
        expertDetailedMessagesCheck = new CheckBox();
            expertDetailedMessagesCheck.Text = "Enable detailed modal messages";
            if (expertDetailedMessagesCheck != null)
            {
                if (expertVerboseMessagesCheck != null)
                {
                    // At (10, 80), 4 pixels below the verbose box's Bottom of 76.
                    expertDetailedMessagesCheck.Location = new System.Drawing.Point(expertVerboseMessagesCheck.Left, expertVerboseMessagesCheck.Bottom + 4);
                    expertDetailedMessagesCheck.BackColor = Color.Transparent;
                    expertDetailedMessagesCheck.Size = expertVerboseMessagesCheck.Size;
                }
            }
            if (expertDetailedMessagesCheck != null)
            {
                expertDetailedMessagesCheck.BackColor = Color.Transparent;
                expertDetailedMessagesCheck.Cursor = Cursors.Hand;
            }
            expertDetailedMessagesCheck.Click += new EventHandler(QCOM_ExpertDetailedMessagesChecked);
            expertDetailedMessagesCheck.MouseEnter += new EventHandler(QCOM_ExpertDetailedMessagesCheckMouseEntered);
            expertDetailedMessagesCheck.MouseLeave += new EventHandler(QCOM_AnyObjectMouseExited);
            generalExpertGroupBox.Controls.Add(expertDetailedMessagesCheck);
        expertExpMessagesCheck = new CheckBox();
            expertExpMessagesCheck.Text = "Enable experimental messages";
            if (expertExpMessagesCheck != null)
            {
                if (expertDetailedMessagesCheck != null)
                {
                    // At (10, 100); the Size copied down the chain is still the 200 by 16 set on
                    // the first box.
                    expertExpMessagesCheck.Location = new System.Drawing.Point(expertDetailedMessagesCheck.Left, expertDetailedMessagesCheck.Bottom + 4);
                    expertExpMessagesCheck.BackColor = Color.Transparent;
                    expertExpMessagesCheck.Size = expertDetailedMessagesCheck.Size;
                }
            }
            if (expertExpMessagesCheck != null)
            {
                expertExpMessagesCheck.BackColor = Color.Transparent;
                expertExpMessagesCheck.Cursor = Cursors.Hand;
            }
            expertExpMessagesCheck.Click += new EventHandler(QCOM_ExpertExpMessagesChecked);
            expertExpMessagesCheck.MouseEnter += new EventHandler(QCOM_ExpertExpMessagesCheckMouseEntered);
            expertExpMessagesCheck.MouseLeave += new EventHandler(QCOM_AnyObjectMouseExited);
            generalExpertGroupBox.Controls.Add(expertExpMessagesCheck);
        expertDLLMessagesCheck = new CheckBox();
            expertDLLMessagesCheck.Text = "Enable DLL modal messages";
            if (expertDLLMessagesCheck != null)
            {
                if (expertExpMessagesCheck != null)
                {
                    // At (10, 120), the last box in the column; its Bottom of 136 anchors the
                    // reset button below it.
                    expertDLLMessagesCheck.Location = new System.Drawing.Point(expertExpMessagesCheck.Left, expertExpMessagesCheck.Bottom + 4);
                    expertDLLMessagesCheck.BackColor = Color.Transparent;
                    expertDLLMessagesCheck.Size = expertExpMessagesCheck.Size;
                }
            }
            if (expertDLLMessagesCheck != null)
            {
                expertDLLMessagesCheck.BackColor = Color.Transparent;
                expertDLLMessagesCheck.Cursor = Cursors.Hand;
            }
            expertDLLMessagesCheck.Click += new EventHandler(QCOM_ExpertDLLMessagesChecked);
            expertDLLMessagesCheck.MouseEnter += new EventHandler(QCOM_ExpertDLLMessagesCheckMouseEntered);
            expertDLLMessagesCheck.MouseLeave += new EventHandler(QCOM_AnyObjectMouseExited);
            generalExpertGroupBox.Controls.Add(expertDLLMessagesCheck);
        expertResetMessagesButton = new Button();
            expertResetMessagesButton.Text = "Reset All Modal Messages";
            if (expertResetMessagesButton != null)
            {
                if (expertDLLMessagesCheck != null)
                {
                    // The gap here is 2 pixels rather than 4: at (10, 138) with height 25, the
                    // button's Bottom is 163, which fits inside the group's height of 170.
                    expertResetMessagesButton.Location = new System.Drawing.Point(expertDLLMessagesCheck.Left, expertDLLMessagesCheck.Bottom + 2);
                    expertResetMessagesButton.BackColor = Color.Transparent;
                }
            }
            expertResetMessagesButton.Size = new Size(180, 25);
            // From here the local is a second reference to the same button, so the BackgroundImage
            // set through it on the next lines lands on expertResetMessagesButton itself.
            generalExpertResetMessagesButton = expertResetMessagesButton;
            if (generalExpertResetMessagesButton != null)
            {
                generalExpertResetMessagesButton.BackgroundImage = sandBackground;
                expertResetMessagesButton.BackColor = Color.Transparent;
                expertResetMessagesButton.Cursor = Cursors.Hand;
            }
            expertResetMessagesButton.Click += new EventHandler(QCOM_ExpertResetAllMessagesButtonClicked);
            expertResetMessagesButton.MouseEnter += new EventHandler(QCOM_ExpertResetAllMessagesButtonMouseEntered);
            expertResetMessagesButton.MouseLeave += new EventHandler(QCOM_AnyObjectMouseExited);
            generalExpertGroupBox.Controls.Add(expertResetMessagesButton);
        expertProgramIntervalCheck = new CheckBox();
            expertProgramIntervalCheck.Text = "Enable the program poller";
            // The middle column starts level with the error box, not the basic one, because the
            // poller label and interval box take the top row. x is 10 + 200 + 15 = 225 and y is
            // 40, and this box's 220-pixel width is copied to the three boxes stacked under it.
            expertProgramIntervalCheck.Location = new System.Drawing.Point(expertErrorMessagesCheck.Right + 15, expertErrorMessagesCheck.Top);
            expertProgramIntervalCheck.Size = new Size(220, 16);
            if (expertProgramIntervalCheck != null)
            {
                expertProgramIntervalCheck.BackColor = Color.Transparent;
                expertProgramIntervalCheck.Cursor = Cursors.Hand;
            }
            // Each check box in this column has its own Click and MouseEnter handler; only the
            // exit handler is shared.
            expertProgramIntervalCheck.Click += new EventHandler(QCOM_ExpertProgramIntervalChecked);
            expertProgramIntervalCheck.MouseEnter += new EventHandler(QCOM_ExpertProgramIntervalCheckMouseEntered);
            expertProgramIntervalCheck.MouseLeave += new EventHandler(QCOM_AnyObjectMouseExited);
            generalExpertGroupBox.Controls.Add(expertProgramIntervalCheck);
        expertStackTraceCheck = new CheckBox();
            expertStackTraceCheck.Text = "Display stack traces for errors";
            if (expertStackTraceCheck != null)
            {
                if (expertProgramIntervalCheck != null)
                {
                    // At (225, 60), keeping the 4-pixel spacing; the text, email and halt boxes
                    // follow at 80, 100 and 120.
                    expertStackTraceCheck.Location = new System.Drawing.Point(expertProgramIntervalCheck.Left, expertProgramIntervalCheck.Bottom + 4);
                    expertStackTraceCheck.BackColor = Color.Transparent;
                    expertStackTraceCheck.Size = expertProgramIntervalCheck.Size;
                }
            }
            if (expertStackTraceCheck != null)
            {
                expertStackTraceCheck.BackColor = Color.Transparent;
                expertStackTraceCheck.Cursor = Cursors.Hand;
            }
            expertStackTraceCheck.Click += new EventHandler(QCOM_ExpertStackTraceChecked);
            expertStackTraceCheck.MouseEnter += new EventHandler(QCOM_ExpertStackTraceCheckMouseEntered);
            expertStackTraceCheck.MouseLeave += new EventHandler(QCOM_AnyObjectMouseExited);
            generalExpertGroupBox.Controls.Add(expertStackTraceCheck);
        expertSendTextErrorMessageCheck = new CheckBox();
            expertSendTextErrorMessageCheck.Text = "Send text messages when errors occur";
            if (expertSendTextErrorMessageCheck != null)
            {
                if (expertStackTraceCheck != null)
                {
                    // At (225, 80); this option sits beside the right column's text-number fields
                    // but is wired to its own handler, separate from their validator.
                    expertSendTextErrorMessageCheck.Location = new System.Drawing.Point(expertStackTraceCheck.Left, expertStackTraceCheck.Bottom + 4);
                    expertSendTextErrorMessageCheck.BackColor = Color.Transparent;
                    expertSendTextErrorMessageCheck.Size = expertStackTraceCheck.Size;
                }
            }
            if (expertSendTextErrorMessageCheck != null)
            {
                expertSendTextErrorMessageCheck.BackColor = Color.Transparent;
                expertSendTextErrorMessageCheck.Cursor = Cursors.Hand;
            }
            expertSendTextErrorMessageCheck.Click += new EventHandler(QCOM_ExpertSendTextErrorMessageChecked);
            expertSendTextErrorMessageCheck.MouseEnter += new EventHandler(QCOM_ExpertSendTextErrorMessageCheckMouseEntered);
            expertSendTextErrorMessageCheck.MouseLeave += new EventHandler(QCOM_AnyObjectMouseExited);
            generalExpertGroupBox.Controls.Add(expertSendTextErrorMessageCheck);
        expertSendEmailErrorMessageCheck = new CheckBox();
            expertSendEmailErrorMessageCheck.Text = "Send emails when errors occur";
            if (expertSendEmailErrorMessageCheck != null)
            {
                if (expertSendTextErrorMessageCheck != null)
                {
                    expertSendEmailErrorMessageCheck.Location = new System.Drawing.Point(expertSendTextErrorMessageCheck.Left, expertSendTextErrorMessageCheck.Bottom + 4);
                    expertSendEmailErrorMessageCheck.BackColor = Color.Transparent;
                    expertSendEmailErrorMessageCheck.Size = expertSendTextErrorMessageCheck.Size;
                }
            }
            if (expertSendEmailErrorMessageCheck != null)
            {
                expertSendEmailErrorMessageCheck.BackColor = Color.Transparent;
                expertSendEmailErrorMessageCheck.Cursor = Cursors.Hand;
            }
            expertSendEmailErrorMessageCheck.Click += new EventHandler(QCOM_ExpertSendEmailErrorMessageChecked);
            expertSendEmailErrorMessageCheck.MouseEnter += new EventHandler(QCOM_ExpertSendEmailErrorMessageCheckMouseEntered);
            expertSendEmailErrorMessageCheck.MouseLeave += new EventHandler(QCOM_AnyObjectMouseExited);
            generalExpertGroupBox.Controls.Add(expertSendEmailErrorMessageCheck);
        expertHaltOperationsOnErrorsCheck = new CheckBox();
            expertHaltOperationsOnErrorsCheck.Text = "Halt operations when errors occur";
            if (expertHaltOperationsOnErrorsCheck != null)
            {
                if (expertSendEmailErrorMessageCheck != null)
                {
                    // At (225, 120), 4 below the email box's Bottom of 116; its Bottom of 136 sets
                    // the row for the experiments controls.
                    expertHaltOperationsOnErrorsCheck.Location = new System.Drawing.Point(expertSendEmailErrorMessageCheck.Left, expertSendEmailErrorMessageCheck.Bottom + 4);
                    expertHaltOperationsOnErrorsCheck.BackColor = Color.Transparent;
                    expertHaltOperationsOnErrorsCheck.Size = expertSendEmailErrorMessageCheck.Size;
                }
            }
            if (expertHaltOperationsOnErrorsCheck != null)
            {
                expertHaltOperationsOnErrorsCheck.BackColor = Color.Transparent;
                expertHaltOperationsOnErrorsCheck.Cursor = Cursors.Hand;
            }
            expertHaltOperationsOnErrorsCheck.Click += new EventHandler(QCOM_ExpertHaltOperationsOnErrorsChecked);
            expertHaltOperationsOnErrorsCheck.MouseEnter += new EventHandler(QCOM_ExpertHaltOperationsOnErrorsCheckMouseEntered);
            expertHaltOperationsOnErrorsCheck.MouseLeave += new EventHandler(QCOM_AnyObjectMouseExited);
            generalExpertGroupBox.Controls.Add(expertHaltOperationsOnErrorsCheck);
        expertExperimentsCheck = new CheckBox();
            expertExperimentsCheck.Text = "Enable experiments";
            if (expertExperimentsCheck != null)
            {
                if (expertHaltOperationsOnErrorsCheck != null)
                {
                    // Placed at (225, 140) like the others, but the width is set separately below.
                    expertExperimentsCheck.Location = new System.Drawing.Point(expertHaltOperationsOnErrorsCheck.Left, expertHaltOperationsOnErrorsCheck.Bottom + 4);
                    expertExperimentsCheck.BackColor = Color.Transparent;
                }
            }
            // The width is 124 instead of the 220 used above it, which ends the box at x 349 and
            // leaves room on the same row for the experiment number box.
            expertExperimentsCheck.Size = new Size(124, 16);
            if (expertExperimentsCheck != null)
            {
                expertExperimentsCheck.BackColor = Color.Transparent;
                expertExperimentsCheck.Cursor = Cursors.Hand;
            }
            expertExperimentsCheck.Click += new EventHandler(QCOM_ExpertExperimentsChecked);
            // This box and the number box beside it share one mouse-entry handler, so hovering
            // either reports the same area.
            expertExperimentsCheck.MouseEnter += new EventHandler(QCOM_ExpertExperimentsAreaMouseEntered);
            expertExperimentsCheck.MouseLeave += new EventHandler(QCOM_AnyObjectMouseExited);
            generalExpertGroupBox.Controls.Add(expertExperimentsCheck);
        expertExperimentNumberBox          = new TextBox();
            // x is 349 + 2 = 351 and y is 140 - 2 = 138, so the 20-pixel box spans 138 to 158 and
            // is centred on the 16-pixel check box (140 to 156).
            expertExperimentNumberBox.Location       = new System.Drawing.Point(expertExperimentsCheck.Right + 2, expertExperimentsCheck.Top - 2);
            expertExperimentNumberBox.Size           = new Size(30, 20);
            expertExperimentNumberBox.Multiline      = false;
            expertExperimentNumberBox.AcceptsReturn  = false;
            expertExperimentNumberBox.AcceptsTab     = false;
            expertExperimentNumberBox.WordWrap       = false;
            expertExperimentNumberBox.TextAlign      = HorizontalAlignment.Center;
            expertExperimentNumberBox.BackColor      = Color.White;
            // Validating is raised when focus leaves the box, and the handler gets the standard
            // CancelEventArgs, through which it can hold focus in the box. No initial Text is set
            // here.
            expertExperimentNumberBox.Validating += new CancelEventHandler(QCOM_ValidateExperimentNumberValue);
            expertExperimentNumberBox.MouseEnter += new EventHandler(QCOM_ExpertExperimentsAreaMouseEntered);
            expertExperimentNumberBox.MouseLeave += new EventHandler(QCOM_AnyObjectMouseExited);
            generalExpertGroupBox.Controls.Add(expertExperimentNumberBox);
        expertExperimentalButton = new Button();
            expertExperimentalButton.Text = "Experimental";
            // Unlike every other control, this button is added to the form rather than the group,
            // so its location is in form coordinates. It lines up with homeTestingStatusLabel's
            // Left and Width at a fixed y of 447, and reading that label throws a
            // NullReferenceException if it is not yet built.
            expertExperimentalButton.Location = new System.Drawing.Point(homeTestingStatusLabel.Left, 447);
            expertExperimentalButton.Size = new Size(homeTestingStatusLabel.Width, 25);
            if (expertExperimentalButton != null)
            {
                expertExperimentalButton.BackgroundImage = sandBackground;
                expertExperimentalButton.BackColor = Color.Transparent;
                expertExperimentalButton.Cursor = Cursors.Hand;
            }
            expertExperimentalButton.Click += new EventHandler(QCOM_ExpertExperimentalButtonClicked);
            expertExperimentalButton.MouseEnter += new EventHandler(QCOM_ExpertExperimentalButtonMouseEntered);
            expertExperimentalButton.MouseLeave += new EventHandler(QCOM_AnyObjectMouseExited);
            this.Controls.Add(expertExperimentalButton);
        generalExpertPollerLabel = new Label();
            generalExpertPollerLabel.Text = "Poller";
            // This is the top row of the middle column: x is the basic box's Right (10 + 200) plus
            // 15, which is 225, the same column as the poller check box, at y 20.
            generalExpertPollerLabel.Location = new System.Drawing.Point(expertBasicMessagesCheck.Right + 15, expertBasicMessagesCheck.Top);
            generalExpertPollerLabel.Size = new Size(34, 14);
            generalExpertPollerLabel.BackColor = Color.Transparent;
            // The label, the interval box and the units label all share this entry handler, which
            // differs from the one on the poller check box below them.
            generalExpertPollerLabel.MouseEnter += new EventHandler(QCOM_ExpertProgramIntervalMouseEntered);
            generalExpertPollerLabel.MouseLeave += new EventHandler(QCOM_AnyObjectMouseExited);
            generalExpertGroupBox.Controls.Add(generalExpertPollerLabel);
        expertProgramIntervalBox = new TextBox();
            // At (261, 18): 2 pixels right of the label's Right of 259, and 2 pixels higher so the
            // 20-pixel box lines up with the 14-pixel label.
            expertProgramIntervalBox.Location = new System.Drawing.Point(generalExpertPollerLabel.Right + 2, generalExpertPollerLabel.Top - 2);
            expertProgramIntervalBox.Size = new Size(38, 20);
            expertProgramIntervalBox.Multiline = false;
            expertProgramIntervalBox.AcceptsReturn = false;
            expertProgramIntervalBox.AcceptsTab = false;
            expertProgramIntervalBox.WordWrap = false;
            expertProgramIntervalBox.TextAlign = HorizontalAlignment.Right;
            expertProgramIntervalBox.BackColor = Color.White;
            // The box starts with no Text here, and QCOM_ValidateProgramIntervalValue runs when
            // focus leaves it.
            expertProgramIntervalBox.Validating += new CancelEventHandler(QCOM_ValidateProgramIntervalValue);
            expertProgramIntervalBox.MouseEnter += new EventHandler(QCOM_ExpertProgramIntervalMouseEntered);
            expertProgramIntervalBox.MouseLeave += new EventHandler(QCOM_AnyObjectMouseExited);
            generalExpertGroupBox.Controls.Add(expertProgramIntervalBox);
        generalExpertLabel = new Label();
            // The figures exist here only as display text: {0:D} writes each int as plain digits,
            // giving "ms (500 to 10000)". Editing these literals changes the label alone. The
            // label sits at (300, 20), 1 pixel right of the interval box's Right of 299.
            generalExpertLabel.Text = String.Format("ms ({0:D} to {1:D})", 500, 10000);
            generalExpertLabel.BackColor = Color.Transparent;
            generalExpertLabel.Location = new System.Drawing.Point(expertProgramIntervalBox.Right + 1, generalExpertPollerLabel.Top);
            generalExpertLabel.Size = new Size(126, 14);
            generalExpertLabel.MouseEnter += new EventHandler(QCOM_ExpertProgramIntervalMouseEntered);
            generalExpertLabel.MouseLeave += new EventHandler(QCOM_AnyObjectMouseExited);
            generalExpertGroupBox.Controls.Add(generalExpertLabel);
        generalExpertLabel = new Label();
            generalExpertLabel.Text = "Numbers for sending text messages";
            // This is the right-column heading, at x = 225 + 220 + 15 = 460 and the interval box's
            // top of 18. Its Bottom of 34 anchors the To label. The units label was added before
            // this reassignment, so it stays in the group.
            generalExpertLabel.Location = new System.Drawing.Point(expertProgramIntervalCheck.Right + 15, expertProgramIntervalBox.Top);
            generalExpertLabel.Size = new Size(220, 16);
            generalExpertLabel.BackColor = Color.Transparent;
            generalExpertGroupBox.Controls.Add(generalExpertLabel);
        expertTextMessageToNumberLabel = new Label();
            expertTextMessageToNumberLabel.Text = "To:";
            if ((expertTextMessageToNumberLabel != null) && (generalExpertLabel != null))
            {
                // The position is read from the heading just built: (460, 34 + 6 = 40). The height
                // of 14 set below gives this label a Bottom of 54.
                expertTextMessageToNumberLabel.Location = new System.Drawing.Point(generalExpertLabel.Left, generalExpertLabel.Bottom + 6);
                expertTextMessageToNumberLabel.BackColor = Color.Transparent;
            }
            expertTextMessageToNumberLabel.Size = new Size(24, 14);
            generalExpertGroupBox.Controls.Add(expertTextMessageToNumberLabel);
        expertTextMessageToNumberBox = new TextBox();
            // The box starts from the value stored in QCOM_GeneralInfo; this method does not copy
            // edits back.
            expertTextMessageToNumberBox.Text = QCOM_GeneralInfo.textMessageToNumber;
            // At (486, 38): 2 right of the label's Right of 484 and 2 higher. The 194-pixel width
            // ends the box at x 680.
            expertTextMessageToNumberBox.Location = new System.Drawing.Point(expertTextMessageToNumberLabel.Right + 2, expertTextMessageToNumberLabel.Top - 2);
            expertTextMessageToNumberBox.Size = new Size(194, 20);
            expertTextMessageToNumberBox.Multiline = false;
            expertTextMessageToNumberBox.AcceptsReturn = false;
            expertTextMessageToNumberBox.AcceptsTab = false;
            expertTextMessageToNumberBox.WordWrap = false;
            expertTextMessageToNumberBox.TextAlign = HorizontalAlignment.Left;
            expertTextMessageToNumberBox.BackColor = Color.White;
            // The To and CC boxes share QCOM_ValidateTextMessageNumbers, so the box being checked
            // reaches the handler as its sender.
            expertTextMessageToNumberBox.Validating += new CancelEventHandler(QCOM_ValidateTextMessageNumbers);
            expertTextMessageToNumberBox.MouseEnter += new EventHandler(QCOM_ExpertTextMessageToNumberBoxMouseEntered);
            expertTextMessageToNumberBox.MouseLeave += new EventHandler(QCOM_AnyObjectMouseExited);
            generalExpertGroupBox.Controls.Add(expertTextMessageToNumberBox);
        expertTextMessageCCNumberLabel = new Label();
            expertTextMessageCCNumberLabel.Text = "CC:";
            if (expertTextMessageCCNumberLabel != null)
            {
                if (expertTextMessageToNumberLabel != null)
                {
                    // 12 pixels below the To label's Bottom of 54, so (460, 66). The gap is wider
                    // than the 6 above to clear the To box, whose Bottom is 58.
                    expertTextMessageCCNumberLabel.Location = new System.Drawing.Point(expertTextMessageToNumberLabel.Left, expertTextMessageToNumberLabel.Bottom + 12);
                    expertTextMessageCCNumberLabel.BackColor = Color.Transparent;
                }
            }
            expertTextMessageCCNumberLabel.Size = new Size(24, 14);
            generalExpertGroupBox.Controls.Add(expertTextMessageCCNumberLabel);
        expertTextMessageCCNumberBox = new TextBox();
            expertTextMessageCCNumberBox.Text = QCOM_GeneralInfo.textMessageCCNumber;
            // At (486, 64); the Size is copied from the To box so both boxes keep the same width.
            expertTextMessageCCNumberBox.Location = new System.Drawing.Point(expertTextMessageCCNumberLabel.Right + 2, expertTextMessageCCNumberLabel.Top - 2);
            expertTextMessageCCNumberBox.Size = expertTextMessageToNumberBox.Size;
            expertTextMessageCCNumberBox.Multiline = false;
            expertTextMessageCCNumberBox.AcceptsReturn = false;
            expertTextMessageCCNumberBox.AcceptsTab = false;
            expertTextMessageCCNumberBox.WordWrap = false;
            expertTextMessageCCNumberBox.TextAlign = HorizontalAlignment.Left;
            expertTextMessageCCNumberBox.BackColor = Color.White;
            expertTextMessageCCNumberBox.Validating += new CancelEventHandler(QCOM_ValidateTextMessageNumbers);
            expertTextMessageCCNumberBox.MouseEnter += new EventHandler(QCOM_ExpertTextMessageCCNumberBoxMouseEntered);
            expertTextMessageCCNumberBox.MouseLeave += new EventHandler(QCOM_AnyObjectMouseExited);
            generalExpertGroupBox.Controls.Add(expertTextMessageCCNumberBox);
        generalExpertLabel = new Label();
            generalExpertLabel.Text = "Addresses for sending email messages";
            if (generalExpertLabel != null)
            {
                if (expertTextMessageCCNumberLabel != null)
                {
                    // This is the third use of the local: the email heading sits 8 below the CC
                    // label's Bottom of 80, at (460, 88). From here on, lines that read
                    // generalExpertLabel get this heading, not the text-number one.
                    generalExpertLabel.Location = new System.Drawing.Point(expertTextMessageCCNumberLabel.Left, expertTextMessageCCNumberLabel.Bottom + 8);
                    generalExpertLabel.BackColor = Color.Transparent;
                }
            }
            generalExpertLabel.Size = new Size(220, 16);
            generalExpertLabel.BackColor = Color.Transparent;
            generalExpertGroupBox.Controls.Add(generalExpertLabel);
        expertEmailMessageToAddressLabel = new Label();
            expertEmailMessageToAddressLabel.Text = "To:";
            if ((expertEmailMessageToAddressLabel != null) && (generalExpertLabel != null))
            {
                // At (460, 110), 6 below the email heading's Bottom of 104. The size on the line
                // after is copied from the text CC label, 24 by 14.
                expertEmailMessageToAddressLabel.Location = new System.Drawing.Point(generalExpertLabel.Left, generalExpertLabel.Bottom + 6);
                expertEmailMessageToAddressLabel.BackColor = Color.Transparent;
            }
            expertEmailMessageToAddressLabel.Size = expertTextMessageCCNumberLabel.Size;
            generalExpertGroupBox.Controls.Add(expertEmailMessageToAddressLabel);
        expertEmailMessageToAddressBox = new TextBox();
            expertEmailMessageToAddressBox.Text = QCOM_GeneralInfo.emailMessageToAddress;
            // At (486, 108), in the same column as the text-number boxes, with the same literal
            // 194 by 20 size.
            expertEmailMessageToAddressBox.Location = new System.Drawing.Point(expertEmailMessageToAddressLabel.Right + 2, expertEmailMessageToAddressLabel.Top - 2);
            expertEmailMessageToAddressBox.Size = new Size(194, 20);
            expertEmailMessageToAddressBox.Multiline = false;
            expertEmailMessageToAddressBox.AcceptsReturn = false;
            expertEmailMessageToAddressBox.AcceptsTab = false;
            expertEmailMessageToAddressBox.WordWrap = false;
            expertEmailMessageToAddressBox.TextAlign = HorizontalAlignment.Left;
            expertEmailMessageToAddressBox.BackColor = Color.White;
            // The To and CC address boxes share QCOM_ValidateEmailMessageAddresses, which receives
            // the box being checked as its sender, as the number boxes do with theirs.
            expertEmailMessageToAddressBox.Validating += new CancelEventHandler(QCOM_ValidateEmailMessageAddresses);
            expertEmailMessageToAddressBox.MouseEnter += new EventHandler(QCOM_ExpertEmailMessageToAddressBoxMouseEntered);
            expertEmailMessageToAddressBox.MouseLeave += new EventHandler(QCOM_AnyObjectMouseExited);
            generalExpertGroupBox.Controls.Add(expertEmailMessageToAddressBox);
        expertEmailMessageCCAddressLabel = new Label();
            expertEmailMessageCCAddressLabel.Text = "CC:";
            if (expertEmailMessageCCAddressLabel != null)
            {
                if (expertEmailMessageToAddressLabel != null)
                {
                    // At (460, 136), 12 below the email To label's Bottom of 124. The CC box
                    // beside it, at y 134, ends at 154, inside the 170-pixel group.
                    expertEmailMessageCCAddressLabel.Location = new System.Drawing.Point(expertEmailMessageToAddressLabel.Left, expertEmailMessageToAddressLabel.Bottom + 12);
                    expertEmailMessageCCAddressLabel.BackColor = Color.Transparent;
                }
            }
            expertEmailMessageCCAddressLabel.Size = expertTextMessageCCNumberLabel.Size;
            generalExpertGroupBox.Controls.Add(expertEmailMessageCCAddressLabel);
        expertEmailMessageCCAddressBox = new TextBox();
            expertEmailMessageCCAddressBox.Text = QCOM_GeneralInfo.emailMessageCCAddress;
            expertEmailMessageCCAddressBox.Location = new System.Drawing.Point(expertEmailMessageCCAddressLabel.Right + 2, expertEmailMessageCCAddressLabel.Top - 2);
            // The size is copied from the email To box rather than repeated as a literal, so
            // resizing that box resizes this one too.
            expertEmailMessageCCAddressBox.Size = expertEmailMessageToAddressBox.Size;
            expertEmailMessageCCAddressBox.Multiline = false;
            expertEmailMessageCCAddressBox.AcceptsReturn = false;
            expertEmailMessageCCAddressBox.AcceptsTab = false;
            expertEmailMessageCCAddressBox.WordWrap = false;
            expertEmailMessageCCAddressBox.TextAlign = HorizontalAlignment.Left;
            expertEmailMessageCCAddressBox.BackColor = Color.White;
            expertEmailMessageCCAddressBox.Validating += new CancelEventHandler(QCOM_ValidateEmailMessageAddresses);
            expertEmailMessageCCAddressBox.MouseEnter += new EventHandler(QCOM_ExpertEmailMessageCCAddressBoxMouseEntered);
            expertEmailMessageCCAddressBox.MouseLeave += new EventHandler(QCOM_AnyObjectMouseExited);
            generalExpertGroupBox.Controls.Add(expertEmailMessageCCAddressBox);
        generalExpertResetMessagesButton = new Button();
            generalExpertResetMessagesButton.Text = "Program Info";
            // The local is pointed at a new button here; the expertResetMessagesButton field still
            // holds the reset button. x uses the group's Right in tab-page coordinates (25 + 850 =
            // 875) minus 136, which gives 739 inside the group, at y 20. The button spans 739 to
            // 839 of the group's 850-pixel width. Moving the group sideways on the tab therefore
            // also moves this button within it.
            generalExpertResetMessagesButton.Location = new System.Drawing.Point(generalExpertGroupBox.Right - 136, expertBasicMessagesCheck.Top);
            generalExpertResetMessagesButton.Size = new Size(100, 25);
            if (generalExpertResetMessagesButton != null)
            {
                generalExpertResetMessagesButton.BackgroundImage = sandBackground;
                generalExpertResetMessagesButton.BackColor = Color.Transparent;
                generalExpertResetMessagesButton.Cursor = Cursors.Hand;
            }
            generalExpertResetMessagesButton.Click += new EventHandler(QCOM_ExpertProgramInfoButtonClicked);
            generalExpertResetMessagesButton.MouseEnter += new EventHandler(QCOM_ExpertProgramInfoButtonMouseEntered);
            generalExpertResetMessagesButton.MouseLeave += new EventHandler(QCOM_AnyObjectMouseExited);
            generalExpertGroupBox.Controls.Add(generalExpertResetMessagesButton);
        // Only this local holds the Misc Controls button, so afterwards it can be reached only
        // through the group's Controls collection.
        Button generalExpertExperimentsAccessButton = new Button();
            generalExpertExperimentsAccessButton.Text = "Misc Controls";
            if (generalExpertExperimentsAccessButton != null)
            {
                if (generalExpertResetMessagesButton != null)
                {
                    // At (739, 55), 10 below the Program Info button's Bottom of 45, with the same
                    // 100 by 25 size.
                    generalExpertExperimentsAccessButton.Location = new System.Drawing.Point(generalExpertResetMessagesButton.Left, generalExpertResetMessagesButton.Bottom + 10);
                    generalExpertExperimentsAccessButton.BackColor = Color.Transparent;
                    generalExpertExperimentsAccessButton.Size = generalExpertResetMessagesButton.Size;
                }
                generalExpertExperimentsAccessButton.BackgroundImage = sandBackground;
                generalExpertExperimentsAccessButton.BackColor = Color.Transparent;
                generalExpertExperimentsAccessButton.Cursor = Cursors.Hand;
            }
            generalExpertExperimentsAccessButton.Click += new EventHandler(QCOM_MiscControlsButtonClicked);
            generalExpertExperimentsAccessButton.MouseEnter += new EventHandler(QCOM_ExpertMiscButtonMouseEntered);
            generalExpertExperimentsAccessButton.MouseLeave += new EventHandler(QCOM_AnyObjectMouseExited);
            generalExpertGroupBox.Controls.Add(generalExpertExperimentsAccessButton);
        generalExpertResetMessagesButton = new Button();
            // This is the third use of the local. The expertExperimentsButton field gets the same
            // new button, so code elsewhere reaches Run Experiments through that field.
            expertExperimentsButton = generalExpertResetMessagesButton;
            generalExpertResetMessagesButton.Text = "Run Experiments";
            if ((generalExpertResetMessagesButton != null) && (generalExpertExperimentsAccessButton != null))
            {
                // A 45-pixel gap below Misc Controls' Bottom of 80 puts this button at (739, 125),
                // ending at y 150.
                generalExpertResetMessagesButton.Location = new System.Drawing.Point(generalExpertExperimentsAccessButton.Left, generalExpertExperimentsAccessButton.Bottom + 45);
                generalExpertResetMessagesButton.BackColor = Color.Transparent;
                generalExpertResetMessagesButton.Size = generalExpertExperimentsAccessButton.Size;
            }
            if (generalExpertResetMessagesButton != null)
            {
                generalExpertResetMessagesButton.BackgroundImage = sandBackground;
                generalExpertResetMessagesButton.BackColor = Color.Transparent;
                generalExpertResetMessagesButton.Cursor = Cursors.Hand;
            }
            generalExpertResetMessagesButton.Click += new EventHandler(QCOM_ExpertPerformExperimentsButtonClicked);
            generalExpertResetMessagesButton.MouseEnter += new EventHandler(QCOM_ExpertPerformExperimentsButtonMouseEntered);
            generalExpertResetMessagesButton.MouseLeave += new EventHandler(QCOM_AnyObjectMouseExited);
            generalExpertGroupBox.Controls.Add(generalExpertResetMessagesButton);
        // This runs only after every check box field above has been assigned, so each one it
        // reaches is the new control. Called earlier, it would find some fields still null or left
        // over from a previous call.
        QCOM_UpdateMessageChecks();
        // The flag passed here is the detailed flag alone, while the entry and exit calls pass
        // detailed or verbose.
        QCOM_RecordEvent(Module1.QCOM_EventLogDetailedEnabled, "    General Expert group box created");
        QCOM_RecordEvent(((Module1.QCOM_EventLogVerboseEnabled) || (Module1.QCOM_EventLogDetailedEnabled)), "{0} concluded", "QCOM_ConstructGeneralExpertGroupBox");
    }
}
