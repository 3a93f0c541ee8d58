public partial class QCOM_GUIClass : System.Windows.Forms.Form {

      // The QCOM_ConstructGeneralTestingGroupBox(TabPage) method constructs
      //   the General TESTING tab page "Test Controls" group box.

   private void QCOM_ConstructGeneralTestingGroupBox(
      System.Windows.Forms.TabPage tabPage)
   {
      // controlButton, clearButton and controlLabel are locals, so the Add button, Clear button
      // and comment label can be reached afterward only through the Controls collection of the
      // Insert Comment group box; the other controls are stored in fields of the form.
      System.Windows.Forms.Button controlButton;
      System.Windows.Forms.Button clearButton;
      System.Windows.Forms.Label controlLabel;

      // The same name is used in the entry and exit log records, so the two records bracket the
      // building of this group box.
      const string THIS_METHOD_NAME = "QCOM_ConstructGeneralTestingGroupBox";

      // The verbose and detailed flags are combined with a bitwise OR and passed as the entry's
      // category. Whether the entry is written is decided inside QCOM_RecordEvent.
      QCOM_RecordEvent(Module1.QCOM_EventLogVerboseEnabled |
                       Module1.QCOM_EventLogDetailedEnabled,
                       "{0} called", THIS_METHOD_NAME);

   // Construct the General Testing group box control.

      testingGeneralGroupBox = new System.Windows.Forms.GroupBox();
      // Every call makes a new group box and new child controls and overwrites the form's fields,
      // so a second call adds a second box to the tab page while the fields refer only to the
      // newest controls.
      testingGeneralGroupBox.Text = "General Test Controls";

   // Set the group box control's position, size and colors.

      testingGeneralGroupBox.Location = new System.Drawing.Point(25, 6);
      // This 850 by 170 size is read back later. The Display Results check box is placed 250
      // pixels in from the right edge (850 - 250 = 600), and the Insert Comment box 58 pixels up
      // from the bottom (170 - 58 = 112), so changing the size moves both.
      testingGeneralGroupBox.Size = new System.Drawing.Size(850, 170);
      testingGeneralGroupBox.ForeColor = System.Drawing.Color.Black;
      testingGeneralGroupBox.BackColor = System.Drawing.Color.Transparent;

   // Add the group box to the tab page's collection of child (contained)
   //   controls.
      
      tabPage.Controls.Add(testingGeneralGroupBox);
      
   // Construct the Start/Stop All Tests button and place it in the upper-left
   //   hand corner of the testing tab page's general group box area.
   
      testingStartStopAllButton = new System.Windows.Forms.Button();
      // This button anchors the left column. At (10, 20) with a size of 122 by 25, its Right is
      // 132 and its Bottom is 45. The later buttons and check boxes derive their positions from
      // these values, so this Location and Size must be set before those reads.
      testingStartStopAllButton.Location = new System.Drawing.Point(10, 20);
      testingStartStopAllButton.Size = new System.Drawing.Size(122, 25);
      if (testingStartStopAllButton != null) {
         testingStartStopAllButton.BackgroundImage = sandBackground;
         testingStartStopAllButton.BackColor = System.Drawing.Color.Transparent;
         testingStartStopAllButton.Cursor = System.Windows.Forms.Cursors.Hand;
      }
      // sandBackground is a form member that every button built in this method uses as its
      // background image.
      testingStartStopAllButton.Click +=
         new System.EventHandler(
             QCOM_TestAllStartStopTestingButtonClicked);
      // Each control gets its own MouseEnter handler. Every MouseLeave in this method goes to the
      // shared QCOM_AnyObjectMouseExited, so leaving any of these controls runs the same code.
      testingStartStopAllButton.MouseEnter +=
         new System.EventHandler(
             QCOM_TestAllStartStopTestingButtonMouseEntered);
      testingStartStopAllButton.MouseLeave +=
         new System.EventHandler(QCOM_AnyObjectMouseExited);

   // Construct the Save All Results button below the Start/Stop All Tests
   //   button.

      testingSaveAllResultsButton = new System.Windows.Forms.Button();

      testingSaveAllResultsButton.Text = "Save All Results";
      if (testingSaveAllResultsButton != null) {
         if (testingStartStopAllButton != null) {
            // Placed 6 pixels under the Start/Stop button: its Left of 10 and Bottom of 45 give
            // (10, 51). Copying the Size keeps the column the same width.
            testingSaveAllResultsButton.Location =
               new System.Drawing.Point(testingStartStopAllButton.Left,
                                        (testingStartStopAllButton.Bottom + 6));
            testingSaveAllResultsButton.BackColor =
               System.Drawing.Color.Transparent;
            // Size is copied after Location, so once this runs Bottom is 51 + 25 = 76. The
            // Pause/Resume button reads that value next.
            testingSaveAllResultsButton.Size = testingStartStopAllButton.Size;
         }
      }
      if (testingSaveAllResultsButton != null) {
         testingSaveAllResultsButton.BackgroundImage = sandBackground;
         testingSaveAllResultsButton.BackColor = System.Drawing.Color.Transparent;
         testingSaveAllResultsButton.Cursor = System.Windows.Forms.Cursors.Hand;
      }
      testingSaveAllResultsButton.Click +=
         new System.EventHandler(QCOM_TestAllSaveResultsButtonClicked);
      testingSaveAllResultsButton.MouseEnter +=
         new System.EventHandler(QCOM_TestAllSaveResultsButtonMouseEntered);
      testingSaveAllResultsButton.MouseLeave +=
         new System.EventHandler(QCOM_AnyObjectMouseExited);

   // Construct the Pause/Resume button below the Save All Results button.

      testingPauseResumeButton = new System.Windows.Forms.Button();

      // The caption is set only to "Pause All" in this method; any change to it happens in code
      // outside this method.
      testingPauseResumeButton.Text = "Pause All";
      if (testingPauseResumeButton != null) {
         if (testingSaveAllResultsButton != null) {
            // Save All's Bottom of 76 plus 6 puts this button at (10, 82), ending at 107, which is
            // the bottom of the left column.
            testingPauseResumeButton.Location =
               new System.Drawing.Point(testingSaveAllResultsButton.Left,
                                        (testingSaveAllResultsButton.Bottom +
                                         6));
            testingPauseResumeButton.BackColor =
               System.Drawing.Color.Transparent;
            testingPauseResumeButton.Size = testingSaveAllResultsButton.Size;
         }
      }
      if (testingPauseResumeButton != null) {
         testingPauseResumeButton.BackgroundImage = sandBackground;
         testingPauseResumeButton.BackColor = System.Drawing.Color.Transparent;
         testingPauseResumeButton.Cursor = System.Windows.Forms.Cursors.Hand;
      }
      testingPauseResumeButton.Click +=
         new System.EventHandler(QCOM_PauseResumeButtonClicked);
      testingPauseResumeButton.MouseEnter +=
         new System.EventHandler(QCOM_PauseResumeButtonMouseEntered);
      testingPauseResumeButton.MouseLeave +=
        new System.EventHandler(QCOM_AnyObjectMouseExited);

   // Construct the Reset All Tests button to the right of the Start/Stop All
   //   Tests button and at the same height.

      testingResetAllTestsButton = new System.Windows.Forms.Button();

      testingResetAllTestsButton.Text = "Reset All Tests";
      // Starts a second column on the same row, 15 pixels right of the Start/Stop button: its
      // Right of 132 plus 15 gives (147, 20). With the copied width of 122, this button's Right
      // becomes 269.
      testingResetAllTestsButton.Location =
         new System.Drawing.Point((testingStartStopAllButton.Right + 15),
                                  testingStartStopAllButton.Top);
      testingResetAllTestsButton.Size = testingStartStopAllButton.Size;
      if (testingResetAllTestsButton != null) {
         testingResetAllTestsButton.BackgroundImage = sandBackground;
         testingResetAllTestsButton.BackColor = System.Drawing.Color.Transparent;
         testingResetAllTestsButton.Cursor = System.Windows.Forms.Cursors.Hand;
      }
      testingResetAllTestsButton.Click +=
         new System.EventHandler(QCOM_TestAllResetButtonClicked);
      testingResetAllTestsButton.MouseEnter +=
         new System.EventHandler(QCOM_TestAllResetTestsButtonMouseEntered);
      testingResetAllTestsButton.MouseLeave +=
         new System.EventHandler(QCOM_AnyObjectMouseExited);

   // Construct the Clear All Results button to the right of the Save All
   //   Results button and at the same height.

      testingClearAllResultsButton = new System.Windows.Forms.Button();

      testingClearAllResultsButton.Text = "Clear All Results";
      // Second row of the second column: Save All's Right of 132 plus 15, and its Top of 51, give
      // (147, 51).
      testingClearAllResultsButton.Location =
         new System.Drawing.Point((testingSaveAllResultsButton.Right + 15),
                                  testingSaveAllResultsButton.Top);
      // The size is taken from the Start/Stop button rather than from Save All. Both are 122 by 25
      // at this point, so the result is the same.
      testingClearAllResultsButton.Size = testingStartStopAllButton.Size;
      if (testingClearAllResultsButton != null) {
         testingClearAllResultsButton.BackgroundImage = sandBackground;
         testingClearAllResultsButton.BackColor = System.Drawing.Color.Transparent;
         testingClearAllResultsButton.Cursor = System.Windows.Forms.Cursors.Hand;
      }
      testingClearAllResultsButton.Click +=
         new System.EventHandler(QCOM_TestAllClearResultsButtonClicked);
      testingClearAllResultsButton.MouseEnter +=
         new System.EventHandler(QCOM_TestAllClearResultsButtonMouseEntered);
      testingClearAllResultsButton.MouseLeave +=
         new System.EventHandler(QCOM_AnyObjectMouseExited);

   // Construct the Loop check box to the right of the Reset All Tests button
   //   and at the same height as the Start/Stop all Tests button.

      testingLoopCheck = new System.Windows.Forms.CheckBox();

      testingLoopCheck.Text = "Run the tests in a loop";
      // Opens a third column 15 pixels right of Reset All: 269 + 15 gives (284, 20). With a size
      // of 135 by 16, its Right is 419 and its Bottom is 36.
      testingLoopCheck.Location =
         new System.Drawing.Point((testingResetAllTestsButton.Right + 15),
                                  testingStartStopAllButton.Top);
      testingLoopCheck.Size = new System.Drawing.Size(135, 16);
      if (testingLoopCheck != null) {
         testingLoopCheck.BackColor = System.Drawing.Color.Transparent;
         testingLoopCheck.Cursor = System.Windows.Forms.Cursors.Hand;
      }
      // A check box's Click handler runs when the user toggles it. Setting Checked in code does
      // not raise Click, so programmatic changes do not reach QCOM_TestAllLoopChecked or the other
      // Click handlers below.
      testingLoopCheck.Click +=
         new System.EventHandler(QCOM_TestAllLoopChecked);
      // The loop check box, count box, limits label and Loop Forever box all share
      // QCOM_TestAllLoopAreaMouseEntered, so they act as one hover area.
      testingLoopCheck.MouseEnter +=
         new System.EventHandler(QCOM_TestAllLoopAreaMouseEntered);
      testingLoopCheck.MouseLeave +=
         new System.EventHandler(QCOM_AnyObjectMouseExited);

      // The loop count box and the limits label are added to the group box at once. The buttons
      // and the remaining check boxes are added in bulk at the end of the method.
      testingLoopCountBox = new System.Windows.Forms.TextBox();
      // Concatenating with an empty string turns the current Module1.QCOM_TestLoopCount into text.
      // This is a one-time copy, so later changes to that value are not shown unless the text is
      // rewritten.
      testingLoopCountBox.Text = ("" + Module1.QCOM_TestLoopCount);
      // The box is single-line and does not accept Enter or Tab, so Tab moves focus out of it, and
      // leaving the box raises Validating.
      testingLoopCountBox.Multiline = false;
      testingLoopCountBox.AcceptsReturn = false;
      testingLoopCountBox.AcceptsTab = false;
      testingLoopCountBox.WordWrap = false;
      testingLoopCountBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      // Placed flush against the loop check box's right edge (x 419) and 2 pixels higher (y 18),
      // so the 20-pixel-tall box lines up with the 16-pixel check box. It ends at 457.
      testingLoopCountBox.Location =
         new System.Drawing.Point(testingLoopCheck.Right,
                                  (testingLoopCheck.Top - 2));
      testingLoopCountBox.Size = new System.Drawing.Size(38, 20);
      testingLoopCountBox.BackColor = System.Drawing.Color.White;
      // Validating passes a CancelEventArgs. Setting Cancel in QCOM_ValidateTestLoopCountValue
      // keeps focus in the box until its text is accepted.
      testingLoopCountBox.Validating +=
         new System.ComponentModel.CancelEventHandler(QCOM_ValidateTestLoopCountValue);
      testingLoopCountBox.MouseEnter +=
         new System.EventHandler(QCOM_TestAllLoopAreaMouseEntered);
      testingLoopCountBox.MouseLeave +=
         new System.EventHandler(QCOM_AnyObjectMouseExited);
      testingGeneralGroupBox.Controls.Add(testingLoopCountBox);

      testingLoopLimitsLabel = new System.Windows.Forms.Label();
      // The limits shown, 1 and 9999, are literals formatted into the text and are not read from
      // any variable. If the allowed range changes, this label must be edited to match.
      testingLoopLimitsLabel.Text =
         System.String.Format("times ({0:D} to {1:D})", 1, 9999);
      testingLoopLimitsLabel.BackColor = System.Drawing.Color.Transparent;
      // One pixel right of the count box (x 458) and level with the loop check box (y 20).
      testingLoopLimitsLabel.Location =
         new System.Drawing.Point((testingLoopCountBox.Right + 1),
                                  testingLoopCheck.Top);
      testingLoopLimitsLabel.Size = new System.Drawing.Size(90, 14);
      testingLoopLimitsLabel.MouseEnter +=
         new System.EventHandler(QCOM_TestAllLoopAreaMouseEntered);
      testingLoopLimitsLabel.MouseLeave +=
         new System.EventHandler(QCOM_AnyObjectMouseExited);
      testingGeneralGroupBox.Controls.Add(testingLoopLimitsLabel);

   // Construct the Loop Forever check box to the right of the Reset All Tests
   //   button and at the same height below the Start/Stop Tests button.

      testingLoopForeverCheck = new System.Windows.Forms.CheckBox();

      testingLoopForeverCheck.Text = "Loop forever";
      // Second row of the loop area. The x is Reset All's Right plus 120 (389), and the y is the
      // loop box's Bottom plus 4 (40). This leaves room at x 284 for the 102-wide Stop on Errors
      // box, which ends at 386.
      testingLoopForeverCheck.Location =
         new System.Drawing.Point((testingResetAllTestsButton.Right + 120),
                                  (testingLoopCheck.Bottom + 4));
      testingLoopForeverCheck.Size = new System.Drawing.Size(90, 16);
      if (testingLoopForeverCheck != null) {
         testingLoopForeverCheck.BackColor = System.Drawing.Color.Transparent;
         testingLoopForeverCheck.Cursor = System.Windows.Forms.Cursors.Hand;
      }
      testingLoopForeverCheck.Click +=
         new System.EventHandler(QCOM_TestAllLoopForeverChecked);
      testingLoopForeverCheck.MouseEnter +=
         new System.EventHandler(QCOM_TestAllLoopAreaMouseEntered);
      testingLoopForeverCheck.MouseLeave +=
         new System.EventHandler(QCOM_AnyObjectMouseExited);

   // Construct the Stop on Errors check box below the Loop Mode check box.

      testingStopOnErrorsCheck = new System.Windows.Forms.CheckBox();

      testingStopOnErrorsCheck.Text = "Stop on errors";
      if (testingStopOnErrorsCheck != null) {
         if (testingLoopCheck != null) {
            // Stop on Errors goes under the loop check box at (284, 40), on the same row as Loop
            // Forever.
            testingStopOnErrorsCheck.Location =
               new System.Drawing.Point(testingLoopCheck.Left,
                                        (testingLoopCheck.Bottom + 4));
            testingStopOnErrorsCheck.BackColor = System.Drawing.Color.Transparent;
         }
      }
      // The Detailed Results box later copies this 102 by 16 size, so it must be set before that
      // copy.
      testingStopOnErrorsCheck.Size = new System.Drawing.Size(102, 16);
      if (testingStopOnErrorsCheck != null) {
         testingStopOnErrorsCheck.BackColor = System.Drawing.Color.Transparent;
         testingStopOnErrorsCheck.Cursor = System.Windows.Forms.Cursors.Hand;
      }
      testingStopOnErrorsCheck.Click +=
         new System.EventHandler(QCOM_TestAllStopOnErrorsChecked);
      testingStopOnErrorsCheck.MouseEnter +=
         new System.EventHandler(QCOM_TestAllStopOnErrorsCheckMouseEntered);
      testingStopOnErrorsCheck.MouseLeave +=
         new System.EventHandler(QCOM_AnyObjectMouseExited);

   // Construct the Detailed Results check box below the Stop on Errors check
   //   box.

      testingDetailAllCheck = new System.Windows.Forms.CheckBox();

      testingDetailAllCheck.Text = "Detailed results";
      // Takes its x from the loop check box (284) and its y from Loop Forever's Bottom (56 + 4 =
      // 60). Stop on Errors and Loop Forever share a row and both end at 56, so either would give
      // the same y.
      testingDetailAllCheck.Location =
         new System.Drawing.Point(testingLoopCheck.Left,
                                  (testingLoopForeverCheck.Bottom + 4));
      testingDetailAllCheck.Size = testingStopOnErrorsCheck.Size;
      if (testingDetailAllCheck != null) {
         testingDetailAllCheck.BackColor = System.Drawing.Color.Transparent;
         testingDetailAllCheck.Cursor = System.Windows.Forms.Cursors.Hand;
      }
      testingDetailAllCheck.Click +=
         new System.EventHandler(QCOM_TestAllDetailedResultsChecked);
      testingDetailAllCheck.MouseEnter +=
         new System.EventHandler(
             QCOM_TestAllDetailedResultsCheckMouseEntered);
      testingDetailAllCheck.MouseLeave +=
         new System.EventHandler(QCOM_AnyObjectMouseExited);

   // Construct the Display Transducer Tests check box below the Loop Forever
   //   check box.

      testingDisplayTransducerTestsCheck = new System.Windows.Forms.CheckBox();

      testingDisplayTransducerTestsCheck.Text = "Display transducer tests";
      if (testingDisplayTransducerTestsCheck != null) {
         if (testingLoopForeverCheck != null) {
            // Placed under Loop Forever at (389, 60), on the same row as Detailed Results. At 150
            // wide it ends at 539.
            testingDisplayTransducerTestsCheck.Location =
               new System.Drawing.Point(testingLoopForeverCheck.Left,
                                        (testingLoopForeverCheck.Bottom + 4));
            testingDisplayTransducerTestsCheck.BackColor =
               System.Drawing.Color.Transparent;
         }
      }
      testingDisplayTransducerTestsCheck.Size = new System.Drawing.Size(150, 16);
      if (testingDisplayTransducerTestsCheck != null) {
         testingDisplayTransducerTestsCheck.BackColor = System.Drawing.Color.Transparent;
         testingDisplayTransducerTestsCheck.Cursor =
            System.Windows.Forms.Cursors.Hand;
      }
      testingDisplayTransducerTestsCheck.Click +=
         new System.EventHandler(QCOM_TestAllDisplayTransducerTestsChecked);
      testingDisplayTransducerTestsCheck.MouseEnter +=
         new System.EventHandler(
             QCOM_TestAllDisplayTransducerTestsCheckMouseEntered);
      testingDisplayTransducerTestsCheck.MouseLeave +=
         new System.EventHandler(QCOM_AnyObjectMouseExited);

   // Construct the Display Results check box at the far right of the general
   //   area and at the same height as the Loop check box.

      testingDisplayTestResultsCheck = new System.Windows.Forms.CheckBox();

      testingDisplayTestResultsCheck.Text = "Display test results";
      // Placed by an offset from the group box's right edge rather than from the other controls:
      // 850 - 250 = 600, with y 20 taken from the loop check box. At 240 wide it reaches 840, 10
      // pixels inside the box.
      testingDisplayTestResultsCheck.Location =
         new System.Drawing.Point((testingGeneralGroupBox.Width - 250),
                                  testingLoopCheck.Top);
      testingDisplayTestResultsCheck.Size = new System.Drawing.Size(240, 16);
      if (testingDisplayTestResultsCheck != null) {
         testingDisplayTestResultsCheck.BackColor = System.Drawing.Color.Transparent;
         testingDisplayTestResultsCheck.Cursor = System.Windows.Forms.Cursors.Hand;
      }
      testingDisplayTestResultsCheck.Click +=
         new System.EventHandler(QCOM_TestAllDisplayResultsChecked);
      testingDisplayTestResultsCheck.MouseEnter +=
         new System.EventHandler(
             QCOM_TestAllDisplayResultsCheckMouseEntered);
      testingDisplayTestResultsCheck.MouseLeave +=
         new System.EventHandler(QCOM_AnyObjectMouseExited);

   // Construct the Append Test Results check box below the Display Test
   //   Results check box.

      testingAppendCheck = new System.Windows.Forms.CheckBox();

      testingAppendCheck.Text = "Append new test results to current results";
      if (testingAppendCheck != null) {
         if (testingDisplayTestResultsCheck != null) {
            // Stacked under Display Results at the same x and 4 pixels below its Bottom, giving
            // (600, 40), with its 240 by 16 size copied.
            testingAppendCheck.Location =
               new System.Drawing.Point(testingDisplayTestResultsCheck.Left,
                                        (testingDisplayTestResultsCheck.Bottom + 4));
            testingAppendCheck.BackColor = System.Drawing.Color.Transparent;
            testingAppendCheck.Size = testingDisplayTestResultsCheck.Size;
         }
      }
      if (testingAppendCheck != null) {
         testingAppendCheck.BackColor = System.Drawing.Color.Transparent;
         testingAppendCheck.Cursor = System.Windows.Forms.Cursors.Hand;
      }
      testingAppendCheck.Click +=
         new System.EventHandler(QCOM_TestAllAppendResultsChecked);
      testingAppendCheck.MouseEnter +=
         new System.EventHandler(QCOM_TestAllAppendResultsCheckMouseEntered);
      testingAppendCheck.MouseLeave +=
         new System.EventHandler(QCOM_AnyObjectMouseExited);

   // Construct the Auto-Save Test Results check box below the Append Test
   //   Results check box.

      testingAutoSaveCheck = new System.Windows.Forms.CheckBox();

      testingAutoSaveCheck.Text = "Auto-save the test results to file";
      if (testingAutoSaveCheck != null) {
         if (testingAppendCheck != null) {
            // Continues the right-hand stack at (600, 60), copying the same size.
            testingAutoSaveCheck.Location =
               new System.Drawing.Point(testingAppendCheck.Left,
                                        (testingAppendCheck.Bottom + 4));
            testingAutoSaveCheck.BackColor = System.Drawing.Color.Transparent;
            testingAutoSaveCheck.Size = testingAppendCheck.Size;
         }
      }
      if (testingAutoSaveCheck != null) {
         testingAutoSaveCheck.BackColor = System.Drawing.Color.Transparent;
         testingAutoSaveCheck.Cursor = System.Windows.Forms.Cursors.Hand;
      }
      testingAutoSaveCheck.Click +=
         new System.EventHandler(QCOM_TestAllAutoSaveResultsChecked);
      testingAutoSaveCheck.MouseEnter +=
         new System.EventHandler(
             QCOM_TestAllAutoSaveResultsCheckMouseEntered);
      testingAutoSaveCheck.MouseLeave +=
         new System.EventHandler(QCOM_AnyObjectMouseExited);

   // Construct the Wrap Test Results check box below the Auto-Save Test
   //   Results check box.

      testingWrapCheck = new System.Windows.Forms.CheckBox();

      testingWrapCheck.Text = "Wrap text in all test results display boxes";
      if (testingWrapCheck != null) {
         if (testingAutoSaveCheck != null) {
            // Ends the right-hand stack at (600, 80). All four boxes in that stack share the 240
            // by 16 size first set on Display Results.
            testingWrapCheck.Location =
               new System.Drawing.Point(testingAutoSaveCheck.Left,
                                        (testingAutoSaveCheck.Bottom + 4));
            testingWrapCheck.BackColor = System.Drawing.Color.Transparent;
            testingWrapCheck.Size = testingAutoSaveCheck.Size;
         }
      }
      if (testingWrapCheck != null) {
         testingWrapCheck.BackColor = System.Drawing.Color.Transparent;
         testingWrapCheck.Cursor = System.Windows.Forms.Cursors.Hand;
      }
      testingWrapCheck.Click +=
         new System.EventHandler(QCOM_TestAllWrapResultsChecked);
      testingWrapCheck.MouseEnter +=
         new System.EventHandler(QCOM_TestAllWrapResultsCheckMouseEntered);
      testingWrapCheck.MouseLeave +=
         new System.EventHandler(QCOM_AnyObjectMouseExited);

   // Construct the Insert Comment group box.

      testingInsertCommentGroupBox = new System.Windows.Forms.GroupBox();
      // Anchored 58 pixels above the group box's bottom: 170 - 58 gives y 112, and at 50 tall it
      // ends at 162, inside the 170 height. An x of 170 keeps it right of the left button column,
      // which ends at x 132 and y 107.
      testingInsertCommentGroupBox.Location =
         new System.Drawing.Point(170, (testingGeneralGroupBox.Height - 58));
      testingInsertCommentGroupBox.Size = new System.Drawing.Size(570, 50);
      testingInsertCommentGroupBox.BackColor = System.Drawing.Color.Transparent;
      // The group box, its label and the comment text box share
      // QCOM_TestInsertCommentAreaMouseEntered. The Add button, Clear button and time stamp box
      // each use their own handler.
      testingInsertCommentGroupBox.MouseEnter +=
         new System.EventHandler(QCOM_TestInsertCommentAreaMouseEntered);
      testingInsertCommentGroupBox.MouseLeave +=
         new System.EventHandler(QCOM_AnyObjectMouseExited);
      // The children built below are placed in this group box's coordinates, not in those of the
      // outer General group box.
      testingGeneralGroupBox.Controls.Add(testingInsertCommentGroupBox);

   // Construct the Insert Comment label.
   
      controlLabel = new System.Windows.Forms.Label();

      controlLabel.Text = "Add a comment to all results:";
      // The label spans x 4 to 160 and y 10 to 24 inside the Insert Comment group box. The next
      // two controls are positioned from these edges.
      controlLabel.Location = new System.Drawing.Point(4, 10);
      controlLabel.Size = new System.Drawing.Size(156, 14);
      controlLabel.BackColor = System.Drawing.Color.Transparent;
      controlLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      controlLabel.MouseEnter +=
         new System.EventHandler(QCOM_TestInsertCommentAreaMouseEntered);
      controlLabel.MouseLeave +=
         new System.EventHandler(QCOM_AnyObjectMouseExited);
      testingInsertCommentGroupBox.Controls.Add(controlLabel);

   // Construct the time stamp check box at the left just below the label.
   
      testingInsertCommentTimeStampCheck = new System.Windows.Forms.CheckBox();

      testingInsertCommentTimeStampCheck.Text = "Time stamp all comments";
      // Indented 4 pixels from the label (x 8) and placed 4 pixels under it (y 28). It is 4 pixels
      // narrower (152), so its right edge matches the label's at 160.
      testingInsertCommentTimeStampCheck.Location =
         new System.Drawing.Point((controlLabel.Left + 4),
                                  (controlLabel.Bottom + 4));
      testingInsertCommentTimeStampCheck.Size =
         new System.Drawing.Size((controlLabel.Width - 4), 16);
      if (testingInsertCommentTimeStampCheck != null) {
         testingInsertCommentTimeStampCheck.BackColor =
            System.Drawing.Color.Transparent;
         testingInsertCommentTimeStampCheck.Cursor =
            System.Windows.Forms.Cursors.Hand;
      }
      testingInsertCommentTimeStampCheck.Click +=
         new System.EventHandler(QCOM_TestCommentTimeStampChecked);
      testingInsertCommentTimeStampCheck.MouseEnter +=
         new System.EventHandler(
             QCOM_TestCommentTimeStampCheckMouseEntered);
      testingInsertCommentTimeStampCheck.MouseLeave +=
         new System.EventHandler(QCOM_AnyObjectMouseExited);
      testingInsertCommentGroupBox.Controls.Add(
         testingInsertCommentTimeStampCheck);
   
   // Construct the insert comment text box at the center next to the label.

      testingInsertCommentBox = new System.Windows.Forms.TextBox();

      // Starts 2 pixels right of the label (x 162) at the label's top. Its width is the group box
      // width minus 256 (570 - 256 = 314), so it ends at 476 and leaves room for the two buttons.
      testingInsertCommentBox.Location =
         new System.Drawing.Point((controlLabel.Right + 2), 10);
      testingInsertCommentBox.Size =
         new System.Drawing.Size((testingInsertCommentGroupBox.Width - 256),
                                 35);
      // MaxLength limits what the user can type or paste to 1024 characters. Text assigned in code
      // is not limited by it.
      testingInsertCommentBox.MaxLength = 1024;
      testingInsertCommentBox.Multiline = true;
      // AcceptsReturn and AcceptsTab make Enter start a new line and Tab insert a tab character,
      // instead of pressing a default button or moving focus out of the box.
      testingInsertCommentBox.AcceptsReturn = true;
      testingInsertCommentBox.AcceptsTab = true;
      testingInsertCommentBox.WordWrap = true;
      testingInsertCommentBox.ReadOnly = false;
      testingInsertCommentBox.ScrollBars =
         System.Windows.Forms.ScrollBars.Vertical;
      testingInsertCommentBox.BackColor = System.Drawing.Color.White;
      testingInsertCommentBox.MouseEnter +=
         new System.EventHandler(QCOM_TestInsertCommentAreaMouseEntered);
      testingInsertCommentBox.MouseLeave +=
         new System.EventHandler(QCOM_AnyObjectMouseExited);
      testingInsertCommentGroupBox.Controls.Add(testingInsertCommentBox);

   // Construct the Add comment button to the right of the insert comment text
   //   box.
   
      controlButton = new System.Windows.Forms.Button();
      controlButton.Text = "Add";
      // Placed 6 pixels right of the comment box (x 482) and 5 pixels below its top (y 15). This
      // centres the 25-tall button on the 35-tall box, since both have a midpoint of 27.5.
      controlButton.Location =
         new System.Drawing.Point((testingInsertCommentBox.Right + 6),
                                  (testingInsertCommentBox.Top + 5));
      controlButton.Size = new System.Drawing.Size(32, 25);
      if (controlButton != null) {
         controlButton.BackgroundImage = sandBackground;
         controlButton.BackColor = System.Drawing.Color.Transparent;
         controlButton.Cursor = System.Windows.Forms.Cursors.Hand;
      }
      controlButton.Click +=
         new System.EventHandler(QCOM_TestInsertCommentButtonClicked);
      controlButton.MouseEnter +=
         new System.EventHandler(QCOM_TestInsertCommentButtonMouseEntered);
      controlButton.MouseLeave +=
         new System.EventHandler(QCOM_AnyObjectMouseExited);
      testingInsertCommentGroupBox.Controls.Add(controlButton);
      
   // Construct the clear comment button to the right of the Add comment
   //   button and at the same height.

      clearButton = new System.Windows.Forms.Button();

      clearButton.Text = "Clear";
      // Placed right of Add at (520, 15). At 40 wide it ends at 560, 10 pixels inside the 570-wide
      // group box.
      clearButton.Location =
         new System.Drawing.Point((controlButton.Right + 6),
                                  controlButton.Top);
      clearButton.Size = new System.Drawing.Size(40, 25);
      if (clearButton != null) {
         clearButton.BackgroundImage = sandBackground;
         clearButton.BackColor = System.Drawing.Color.Transparent;
         clearButton.Cursor = System.Windows.Forms.Cursors.Hand;
      }
      clearButton.Click +=
         new System.EventHandler(QCOM_TestClearCommentButtonClicked);
      clearButton.MouseEnter +=
         new System.EventHandler(QCOM_TestClearCommentButtonMouseEntered);
      clearButton.MouseLeave +=
         new System.EventHandler(QCOM_AnyObjectMouseExited);
      testingInsertCommentGroupBox.Controls.Add(clearButton);

   // Add the buttons to the group box's collection of child (contained)
   //   controls.

      System.Windows.Forms.Button[] buttonArray =
         new System.Windows.Forms.Button[5];
      // The five buttons are added in array order with one AddRange. The array length must equal
      // the number of slots filled here; every slot reads a field assigned earlier in this method.
      buttonArray[0] = testingStartStopAllButton;
      buttonArray[1] = testingSaveAllResultsButton;
      buttonArray[2] = testingPauseResumeButton;
      buttonArray[3] = testingResetAllTestsButton;
      buttonArray[4] = testingClearAllResultsButton;
      testingGeneralGroupBox.Controls.AddRange(buttonArray);

   // Add the checkboxes to the group box's collection of child (contained)
   //   controls.

      System.Windows.Forms.CheckBox[] checkBoxArray =
         new System.Windows.Forms.CheckBox[9];
      // The nine check boxes are added together. The loop count box, limits label and Insert
      // Comment group box were added individually and are not in this array, so a new check box
      // needs both a slot here and a larger array size.
      checkBoxArray[0] = testingLoopCheck;
      checkBoxArray[1] = testingLoopForeverCheck;
      checkBoxArray[2] = testingStopOnErrorsCheck;
      checkBoxArray[3] = testingDetailAllCheck;
      checkBoxArray[4] = testingDisplayTransducerTestsCheck;
      checkBoxArray[5] = testingDisplayTestResultsCheck;
      checkBoxArray[6] = testingAppendCheck;
      checkBoxArray[7] = testingAutoSaveCheck;
      checkBoxArray[8] = testingWrapCheck;
      testingGeneralGroupBox.Controls.AddRange(checkBoxArray);
      
      // Logged only under the detailed flag, marking the point where every control of the group
      // box has been built and added.
      QCOM_RecordEvent(Module1.QCOM_EventLogDetailedEnabled,
                       "    General Testing group box created");
      // The exit record uses the same combined flags as the entry record, so the two always appear
      // as a pair under the same settings.
      QCOM_RecordEvent(Module1.QCOM_EventLogVerboseEnabled |
                       Module1.QCOM_EventLogDetailedEnabled,
                       "{0} concluded", THIS_METHOD_NAME);
   } // QCOM_ConstructGeneralTestingGroupBox

} // end of QCOM_GUIClass
