/**************************************************************
 * 
 * QCOM_GraphingWindowSetUp.cs
 *
 * This file contains code for loading components of the Windows GUI.
 *
**************************************************************/

using System;
using System.IO;

using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

public partial class QCOM_GUIClass : System.Windows.Forms.Form
{
    
    /// <summary>
    /// Builds one unit's graphing window and leaves it hidden. The window is a fixed-size form
    /// holding a row of command buttons, a picture box for the plot, text boxes for low and high
    /// pressure, temperature and current boundaries, large live-value labels, unit and option
    /// controls, and identification labels. Each control is stored in a per-unit array slot indexed
    /// by unitNumber, tagged with that number, and wired to a handler method that every unit
    /// shares. Positions are chained from the Right, Bottom, Left and Top of controls made earlier,
    /// so the order of construction sets the layout. Initial check and visibility states come from
    /// bits of the unit's graphingFlags and dataLogFlags.
    /// </summary>
    private void QCOM_SetUpUnitGraphingWindow(UnitInfo unit)
    {
        // These locals hold layout helpers. Several are pointed at fresh labels later on, but each
        // earlier label stays on the form because it was added to the window's Controls before the
        // variable moved on.
        Label graphingWindowXHRLabel;
        Label graphingWindowYHRLabel;
        Label graphingWindowXVRLabel;
        Label graphingWindowYVRLabel;
        Label graphingWindowXYGridLabel;
        Label graphingWindowXVTRLabel;
        Label graphingWindowYVTRLabel;
        Label graphingWindowXHTRLabel;
        Label graphingWindowYHTRLabel;
        Label graphingWindowGridLabel;
        // Neither button is kept in a per-unit array. After this method returns, they are
        // reachable only through the window's Controls collection and through the sender passed to
        // their handlers.
        Button setDefaultBoundaryValuesButton;
        Button closeWindowButton;
        // Reused as the text of every tooltip. Strings are immutable, so pointing this local at
        // new text does not change a tooltip that was given the earlier text.
        String windowStringToDisplay;
        // Index into every per-unit control array below. A value outside an array's bounds throws
        // IndexOutOfRangeException at the first array write, before the window is populated.
        UInt32 unitNumber;
        // Passed to QCOM_RecordEvent in both the entry and the exit log lines, so the two lines
        // carry the same method name.
        String traceInfo = "QCOM_SetUpUnitGraphingWindow";

        // With a null unit nothing is built: control goes straight to the closing log call, and no
        // array slot is touched.
        if( unit != null )
        {
            // Serial numbers, part number and flag bits are all read through this alias while the
            // window is built. Tooltip text and initial states therefore reflect the unit as it is
            // now, not later changes to it.
            UnitInfo unitInfo = unit;
            unitNumber = unitInfo.unitNumber;
            // Logs only when verbose or detailed logging is on. For unit 3, the format "{0}({1:D})
            // called" gives "QCOM_SetUpUnitGraphingWindow(3) called".
            QCOM_RecordEvent(Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled, "{0}({1:D}) called", new Object[] { traceInfo, unitNumber });
            
            // A new Form replaces whatever this slot held. Calling the method again for the same
            // unit builds a second full set of controls, and nothing here closes or disposes the
            // earlier window.
            graphingWindowArray[unitNumber] = new Form();
            // The unit number is stored as a boxed UInt32. Code handed this form as sender, such
            // as the FormClosing handler wired near the end, must unbox it as UInt32 to recover
            // the unit.
            graphingWindowArray[unitNumber].Tag = unitNumber;

			// With no maximize box and, below, a Fixed3D border, the window stays at 1000 by 598.
			// The absolute positions used later (694 for the time label, 958 for the value-panel
			// width) assume that size.
			graphingWindowArray[unitNumber].MaximizeBox = false;
			graphingWindowArray[unitNumber].HelpButton = false;
            // The icon and the two background images are shared fields of the main form, so every
            // unit's window uses the same image objects.
            graphingWindowArray[unitNumber].Icon = QCOM_SoftwareIcon;
            graphingWindowArray[unitNumber].BackgroundImage = whiteSandBackground;
            graphingWindowArray[unitNumber].Size = new System.Drawing.Size(1000, 598);
            graphingWindowArray[unitNumber].FormBorderStyle = FormBorderStyle.Fixed3D;

            // First button of the top row, at (10, 10) and 90 by 25. Every later top-row button
            // copies the previous button's Top and Size and sits 15 pixels to the right of it.
            graphingStartStopSamplingButtonArray[unitNumber] = new Button();
            graphingStartStopSamplingButtonArray[unitNumber].Location = new System.Drawing.Point(10, 10);
            graphingStartStopSamplingButtonArray[unitNumber].Size = new System.Drawing.Size(90, 25);
            if( graphingStartStopSamplingButtonArray[unitNumber] != null )
            {
                // The same four settings recur for each clickable control: the unit number in Tag,
                // the shared sand image behind a transparent BackColor, and a hand cursor.
                graphingStartStopSamplingButtonArray[unitNumber].Tag = unitNumber;
                graphingStartStopSamplingButtonArray[unitNumber].BackgroundImage = sandBackground;
                graphingStartStopSamplingButtonArray[unitNumber].BackColor = Color.Transparent;
                graphingStartStopSamplingButtonArray[unitNumber].Cursor = Cursors.Hand;
            }
            // Every unit's sampling button uses this one handler. The button arrives as sender,
            // and its Tag is the only thing that tells the units apart.
            graphingStartStopSamplingButtonArray[unitNumber].Click += new System.EventHandler( this.QCOM_ReadoutUnitStartStopSamplingButtonClicked );
            // Adding the button to the window's Controls makes the form its parent, so it is
            // disposed along with the form.
            graphingWindowArray[unitNumber].Controls.Add( graphingStartStopSamplingButtonArray[unitNumber] );
            
            // Each control group gets its own ToolTip component. ShowAlways lets the tip appear
            // even when the graphing window is not the active form, and an AutoPopDelay of 10000
            // milliseconds keeps it visible for ten seconds.
            ToolTip startStopSamplingToolTip = new ToolTip();
            startStopSamplingToolTip.ShowAlways = true;
            startStopSamplingToolTip.AutoPopDelay = 10000;
            startStopSamplingToolTip.ToolTipTitle = "Start / Stop Sampling";
            // The tooltip text is concatenated once, with Environment.NewLine breaks and the
            // unit's transducer and module serial numbers as they are at build time.
            windowStringToDisplay =
                "Starts or stops sampling pressure and temperature for"
                + System.Environment.NewLine
                + "transducer " + unitInfo.transducerSerialNumber
                + " on module " + unitInfo.moduleSerialNumber
                + ". Starting sampling" + System.Environment.NewLine
                + "does not automatically start logging, but stopping"
                + System.Environment.NewLine
                + "sampling will stop logging if this unit is already logging."
                ;
            startStopSamplingToolTip.SetToolTip(
                                   graphingStartStopSamplingButtonArray[unitNumber], windowStringToDisplay );

            // Placed from the sampling button: its Right of 100 plus 15 gives x 115 at y 10, with
            // the same 90 by 25 size. Neither start/stop button gets Text here, so both start with
            // an empty caption.
            graphingStartStopLoggingButtonArray[unitNumber] = new Button();
            graphingStartStopLoggingButtonArray[unitNumber].Location =
                new System.Drawing.Point(
                graphingStartStopSamplingButtonArray[unitNumber].Right + 15,
                graphingStartStopSamplingButtonArray[unitNumber].Top
                );
            // Size is a struct, so this copies the value once. Later resizing of the sampling
            // button does not carry over to this button.
            graphingStartStopLoggingButtonArray[unitNumber].Size =
                graphingStartStopSamplingButtonArray[unitNumber].Size;
            if( graphingStartStopLoggingButtonArray[unitNumber] != null )
            {
                graphingStartStopLoggingButtonArray[unitNumber].Tag = unitNumber;
                graphingStartStopLoggingButtonArray[unitNumber].BackgroundImage = sandBackground;
                graphingStartStopLoggingButtonArray[unitNumber].BackColor = Color.Transparent;
                graphingStartStopLoggingButtonArray[unitNumber].Cursor = Cursors.Hand;
            }
            // Logging start/stop goes to its own handler, separate from the readout sampling
            // handler used by the button to its left.
            graphingStartStopLoggingButtonArray[unitNumber].Click += new System.EventHandler( this.QCOM_LogUnitStartStopButtonClicked );
            graphingWindowArray[unitNumber].Controls.Add( graphingStartStopLoggingButtonArray[unitNumber] );
            
            // Per its text, this tooltip tells the user that starting or stopping logging also
            // starts or stops sampling, which links this button to the sampling button.
            ToolTip startStopLoggingToolTip = new ToolTip();
            startStopLoggingToolTip.ShowAlways = true;
            startStopLoggingToolTip.AutoPopDelay = 10000;
            startStopLoggingToolTip.ToolTipTitle = "Start / Stop Logging";
            windowStringToDisplay =
                "Starts or stops logging pre-selected data points for"
                + System.Environment.NewLine
                + "transducer " + unitInfo.transducerSerialNumber
                + " on module " + unitInfo.moduleSerialNumber
                + ". Starting and" + System.Environment.NewLine
                + "stopping logging will also start and stop sampling."
                ;
            startStopLoggingToolTip.SetToolTip(
                                   graphingStartStopLoggingButtonArray[unitNumber], windowStringToDisplay );

            // Third button. Its x is the logging button's Right of 205 plus 15, so 220.
            graphingClearLogButtonArray[unitNumber] = new Button();
            graphingClearLogButtonArray[unitNumber].Text = "Clear Data Log";

            graphingClearLogButtonArray[unitNumber].Location =
                    new System.Drawing.Point(
                    graphingStartStopLoggingButtonArray[unitNumber].Right + 15,
                    graphingStartStopLoggingButtonArray[unitNumber].Top
                    );
            graphingClearLogButtonArray[unitNumber].Size =
                    graphingStartStopLoggingButtonArray[unitNumber].Size;
            if( graphingClearLogButtonArray[unitNumber] != null )
            {
                graphingClearLogButtonArray[unitNumber].Tag = unitNumber;
                graphingClearLogButtonArray[unitNumber].BackgroundImage = sandBackground;
                graphingClearLogButtonArray[unitNumber].BackColor = Color.Transparent;
                graphingClearLogButtonArray[unitNumber].Cursor = Cursors.Hand;
            }
            // Clearing the data log is a logging action, so it is wired to a logging handler, not
            // a graphing one.
            graphingClearLogButtonArray[unitNumber].Click += new System.EventHandler( this.QCOM_LogUnitClearDataButtonClicked );
            graphingWindowArray[unitNumber].Controls.Add( graphingClearLogButtonArray[unitNumber] );

            ToolTip clearLogToolTip = new ToolTip();
            clearLogToolTip.ShowAlways = true;
            clearLogToolTip.AutoPopDelay = 10000;
            clearLogToolTip.ToolTipTitle = "Clear Data Log";
            windowStringToDisplay =
                "Erases all data from the data log for"
                + System.Environment.NewLine
                + "transducer " + unitInfo.transducerSerialNumber
                + " on module " + unitInfo.moduleSerialNumber
                + "."
                ;
            clearLogToolTip.SetToolTip(
                                   graphingClearLogButtonArray[unitNumber], windowStringToDisplay );
                                  
                // Fourth button, at x 325 (310 plus 15). Because each button copies the previous
                // Size, changing the Size given to the sampling button resizes all six buttons in
                // the top row.
                graphingClearGraphButtonArray[unitNumber] = new Button();
                graphingClearGraphButtonArray[unitNumber].Text = "Clear Graph";

                graphingClearGraphButtonArray[unitNumber].Location =
                        new System.Drawing.Point(
                        graphingClearLogButtonArray[unitNumber].Right + 15,
                        graphingClearLogButtonArray[unitNumber].Top
                        );
                graphingClearGraphButtonArray[unitNumber].Size =
                        graphingClearLogButtonArray[unitNumber].Size;
                if( graphingClearGraphButtonArray[unitNumber] != null )
                {
                    graphingClearGraphButtonArray[unitNumber].Tag = unitNumber;
                    graphingClearGraphButtonArray[unitNumber].BackgroundImage = sandBackground;
                    graphingClearGraphButtonArray[unitNumber].BackColor = Color.Transparent;
                    graphingClearGraphButtonArray[unitNumber].Cursor = Cursors.Hand;
                }
                // Clear Graph gets the same shared handler for every unit. It starts disabled, so
                // the user cannot click it until something enables it.
                graphingClearGraphButtonArray[unitNumber].Click += new System.EventHandler( this.QCOM_GraphingClearGraphButtonClicked );
                // Always begin with Clear Graph button disabled.
                graphingClearGraphButtonArray[unitNumber].Enabled = false;
                graphingWindowArray[unitNumber].Controls.Add( graphingClearGraphButtonArray[unitNumber] );

                ToolTip clearGraphToolTip = new ToolTip();
                clearGraphToolTip.ShowAlways = true;
                clearGraphToolTip.AutoPopDelay = 10000;
                clearGraphToolTip.ToolTipTitle = "Clear Graph";
                windowStringToDisplay =
                    "Clears the plotting areas of the graph for"
                    + System.Environment.NewLine
                    + "transducer " + unitInfo.transducerSerialNumber
                    + " on module " + unitInfo.moduleSerialNumber
                    + ", but" + System.Environment.NewLine
                    + "does not affect logged data."
                    ;
                clearGraphToolTip.SetToolTip(
                                       graphingClearGraphButtonArray[unitNumber], windowStringToDisplay );

                // Fifth button, at x 430 (415 plus 15). Its caption starts as "Pause All", and its
                // tooltip says it acts on every unit, not just this one.
                graphingPauseResumeButtonArray[unitNumber] = new Button();
                graphingPauseResumeButtonArray[unitNumber].Text = "Pause All";

                graphingPauseResumeButtonArray[unitNumber].Location =
                        new System.Drawing.Point(
                        graphingClearGraphButtonArray[unitNumber].Right + 15,
                        graphingClearGraphButtonArray[unitNumber].Top
                        );
                graphingPauseResumeButtonArray[unitNumber].Size =
                        graphingClearGraphButtonArray[unitNumber].Size;
                if( graphingPauseResumeButtonArray[unitNumber] != null )
                {
                    graphingPauseResumeButtonArray[unitNumber].Tag = unitNumber;
                    graphingPauseResumeButtonArray[unitNumber].BackgroundImage = sandBackground;
                    graphingPauseResumeButtonArray[unitNumber].BackColor = Color.Transparent;
                    graphingPauseResumeButtonArray[unitNumber].Cursor = Cursors.Hand;
                }
                graphingPauseResumeButtonArray[unitNumber].Click += new System.EventHandler( this.QCOM_PauseResumeButtonClicked );
                graphingWindowArray[unitNumber].Controls.Add( graphingPauseResumeButtonArray[unitNumber] );

                ToolTip pauseResumeToolTip = new ToolTip();
                pauseResumeToolTip.ShowAlways = true;
                pauseResumeToolTip.AutoPopDelay = 10000;
                pauseResumeToolTip.ToolTipTitle = "Pause / Resume";
                // This tooltip text, unlike the others, names no serial number because the
                // button's stated scope is all units.
                windowStringToDisplay =
                    "Pauses or resumes all active sampling, logging," 
                    + System.Environment.NewLine + "graphing, and testing for all units."
                    ;
                pauseResumeToolTip.SetToolTip(
                                       graphingPauseResumeButtonArray[unitNumber], windowStringToDisplay );

                // Save Graph lands at x 535 with a Right of 625, leaving a gap before the time
                // label fixed at x 694.
                graphingSaveGraphButtonArray[unitNumber] = new Button();
                graphingSaveGraphButtonArray[unitNumber].Text = "Save Graph";

                graphingSaveGraphButtonArray[unitNumber].Location =
                        new System.Drawing.Point(
                        graphingPauseResumeButtonArray[unitNumber].Right + 15,
                        graphingPauseResumeButtonArray[unitNumber].Top
                        );
                graphingSaveGraphButtonArray[unitNumber].Size =
                        graphingPauseResumeButtonArray[unitNumber].Size;
                if( graphingSaveGraphButtonArray[unitNumber] != null )
                {
                    graphingSaveGraphButtonArray[unitNumber].Tag = unitNumber;
                    graphingSaveGraphButtonArray[unitNumber].BackgroundImage = sandBackground;
                    graphingSaveGraphButtonArray[unitNumber].BackColor = Color.Transparent;
                    graphingSaveGraphButtonArray[unitNumber].Cursor = Cursors.Hand;
                }
                // Like Clear Graph, this button is wired up but starts disabled.
                graphingSaveGraphButtonArray[unitNumber].Click += new System.EventHandler( this.QCOM_GraphingSaveGraphButtonClicked );
                // Always begin with Save Graph button disabled.
                graphingSaveGraphButtonArray[unitNumber].Enabled = false;
                graphingWindowArray[unitNumber].Controls.Add( graphingSaveGraphButtonArray[unitNumber] );

                ToolTip saveGraphToolTip = new ToolTip();
                saveGraphToolTip.ShowAlways = true;
                saveGraphToolTip.AutoPopDelay = 10000;
                saveGraphToolTip.ToolTipTitle = "Save Graph";
                windowStringToDisplay =
                    "Saves or prints the graph for transducer " + unitInfo.transducerSerialNumber
                    + System.Environment.NewLine
                    + "on module " + unitInfo.moduleSerialNumber
                    + ", including its parameters,"
                    + System.Environment.NewLine
                    + "limits, and other pertinent information."
                    ;
                saveGraphToolTip.SetToolTip(
                                       graphingSaveGraphButtonArray[unitNumber], windowStringToDisplay );

                // Fixed at (694, 10) and 292 wide, so its right edge is 986 inside the 1000-wide
                // window. No Text is assigned here, so the label is blank until a value is written
                // to it through this array slot.
                graphingTimeBetweenSamplesLabelArray[unitNumber] = new Label();
                graphingTimeBetweenSamplesLabelArray[unitNumber].Location = new System.Drawing.Point(694, 10);
                graphingTimeBetweenSamplesLabelArray[unitNumber].Size = new System.Drawing.Size(292, 26);
                // A 12-point bold sans-serif font, vertically centered in a 26-pixel label that
                // matches the buttons' top row.
                graphingTimeBetweenSamplesLabelArray[unitNumber].Font = new Font(FontFamily.GenericSansSerif, 12f, FontStyle.Bold);
                graphingTimeBetweenSamplesLabelArray[unitNumber].BackColor = Color.Transparent;
                graphingTimeBetweenSamplesLabelArray[unitNumber].TextAlign = ContentAlignment.MiddleCenter;
                graphingWindowArray[unitNumber].Controls.Add( graphingTimeBetweenSamplesLabelArray[unitNumber] );

                ToolTip timeBetweenSamplesToolTip = new ToolTip();
                timeBetweenSamplesToolTip.ShowAlways = true;
                timeBetweenSamplesToolTip.AutoPopDelay = 10000;
                timeBetweenSamplesToolTip.ToolTipTitle = "Time Between Samples";
                // The tooltip says the interval shown here is set in the Readout tab, so this
                // label only displays it.
                windowStringToDisplay =
                    "The amount of time between each sample displayed"
                    + System.Environment.NewLine
                    + "on the graphs, and is set in the Readout tab."
                    ;
                timeBetweenSamplesToolTip.SetToolTip(
                                   graphingTimeBetweenSamplesLabelArray[unitNumber], windowStringToDisplay );

                // The plot area sits 10 pixels below the sampling button: Bottom 35 plus 10 puts
                // it at (10, 45). At 680 by 362 it ends at Right 690 and Bottom 407, and those
                // edges anchor both the boundary rows beneath it and the value panel to its right.
                graphingPictureBoxArray[unitNumber] = new PictureBox();
                graphingPictureBoxArray[unitNumber].Tag = unitNumber;
                graphingPictureBoxArray[unitNumber].Location =
                        new System.Drawing.Point(
                        graphingStartStopSamplingButtonArray[unitNumber].Left, graphingStartStopSamplingButtonArray[unitNumber].Bottom + 10
                        );
                graphingPictureBoxArray[unitNumber].Size = new System.Drawing.Size(680, 362);
                graphingPictureBoxArray[unitNumber].BorderStyle = BorderStyle.None;
                graphingPictureBoxArray[unitNumber].Cursor = Cursors.Hand;
                // Clicks on the plot go to a shared handler, and the hand cursor marks the plot as
                // clickable.
                graphingPictureBoxArray[unitNumber].Click += new System.EventHandler( this.QCOM_GraphingPictureBoxClicked );
                graphingWindowArray[unitNumber].Controls.Add( graphingPictureBoxArray[unitNumber] );


                // The first boundary row starts 6 pixels under the plot, at (10, 413), 148 by 14.
                // Its text box is placed at Right 158 plus 2, and 2 pixels higher, so the taller
                // 20-pixel box straddles the 14-pixel caption.
                graphingWindowXHRLabel = new Label();
                graphingWindowXHRLabel.Text = "Pressure low boundary:";
                graphingWindowXHRLabel.Location = new System.Drawing.Point(
                                                    graphingPictureBoxArray[unitNumber].Left,
                                                    graphingPictureBoxArray[unitNumber].Bottom + 6
                                                    );
                graphingWindowXHRLabel.Size = new System.Drawing.Size(148, 14);
                graphingWindowXHRLabel.BackColor = Color.Transparent;
                graphingWindowXHRLabel.TextAlign = ContentAlignment.MiddleLeft;
                graphingWindowArray[unitNumber].Controls.Add( graphingWindowXHRLabel );

                // The low pressure boundary box lands at (160, 411), 60 by 20. It is single-line,
                // rejects Enter and Tab as input, and right-aligns the number.
                graphingPressureLowBoundaryBoxArray[unitNumber] = new TextBox();
                graphingPressureLowBoundaryBoxArray[unitNumber].Tag = unitNumber;
                graphingPressureLowBoundaryBoxArray[unitNumber].Location = new System.Drawing.Point(
                                                        graphingWindowXHRLabel.Right + 2,
                                                        graphingWindowXHRLabel.Top - 2
                                                        );
                graphingPressureLowBoundaryBoxArray[unitNumber].Size = new System.Drawing.Size(60, 20);
                graphingPressureLowBoundaryBoxArray[unitNumber].Multiline = false;
                graphingPressureLowBoundaryBoxArray[unitNumber].AcceptsReturn = false;
                graphingPressureLowBoundaryBoxArray[unitNumber].AcceptsTab = false;
                graphingPressureLowBoundaryBoxArray[unitNumber].WordWrap = false;
                graphingPressureLowBoundaryBoxArray[unitNumber].TextAlign = HorizontalAlignment.Right;
                graphingPressureLowBoundaryBoxArray[unitNumber].BackColor = Color.White;
                // Validating fires when focus leaves the box. Its CancelEventArgs lets the handler
                // keep focus in the box by setting Cancel, so a bad value can be held back before
                // the user moves on.
                graphingPressureLowBoundaryBoxArray[unitNumber].Validating += 
                        new System.ComponentModel.CancelEventHandler( this.QCOM_GraphingValidatePressureLowBoundaryValue );

                graphingWindowArray[unitNumber].Controls.Add( graphingPressureLowBoundaryBoxArray[unitNumber] );

                // The units label sits at x 222 (box Right 220 plus 2) at the caption's y, 58 by
                // 14. It is created without Text.
                graphingPressureLowBoundaryUnitsLabelArray[unitNumber] = new Label();
                graphingPressureLowBoundaryUnitsLabelArray[unitNumber].Location = new System.Drawing.Point(
                                                                      graphingPressureLowBoundaryBoxArray[unitNumber].Right + 2,
                                                                      graphingWindowXHRLabel.Top
                                                                       );
                graphingPressureLowBoundaryUnitsLabelArray[unitNumber].Size = new System.Drawing.Size(58, 14);
                graphingPressureLowBoundaryUnitsLabelArray[unitNumber].BackColor = Color.Transparent;
                graphingPressureLowBoundaryUnitsLabelArray[unitNumber].TextAlign = ContentAlignment.MiddleLeft;
                graphingWindowArray[unitNumber].Controls.Add( graphingPressureLowBoundaryUnitsLabelArray[unitNumber] );

                // The same text is attached to the caption, the box and the units label, so
                // hovering anywhere in the group shows the tip. The other boundary groups follow
                // this pattern.
                ToolTip graphingWindowXHRToolTip = new ToolTip();
                graphingWindowXHRToolTip.ShowAlways = true;
                graphingWindowXHRToolTip.AutoPopDelay = 10000;
                graphingWindowXHRToolTip.ToolTipTitle = "Pressure Low Boundary";
                windowStringToDisplay =
                    "The value of the lower dotted line on the"
                    + System.Environment.NewLine + "pressure graph."
                    ;
                graphingWindowXHRToolTip.SetToolTip(
                                       graphingWindowXHRLabel, windowStringToDisplay );
                graphingWindowXHRToolTip.SetToolTip(
                                       graphingPressureLowBoundaryBoxArray[unitNumber], windowStringToDisplay );
                graphingWindowXHRToolTip.SetToolTip(
                                       graphingPressureLowBoundaryUnitsLabelArray[unitNumber], windowStringToDisplay );

                // The high pressure group starts 30 pixels past the low group's units label: Right
                // 280 plus 30 gives x 310. Its box then falls at 460 and its units label at 522.
                graphingWindowXVRLabel = new Label();
                graphingWindowXVRLabel.Text = "Pressure high boundary:";
                graphingWindowXVRLabel.Location = new System.Drawing.Point(
                                                    graphingPressureLowBoundaryUnitsLabelArray[unitNumber].Right + 30,
                                                    graphingPressureLowBoundaryUnitsLabelArray[unitNumber].Top
                                                    );
                // It copies the low caption's 148 by 14 size, so both captions in the row have the
                // same width.
                graphingWindowXVRLabel.Size = graphingWindowXHRLabel.Size;
                graphingWindowXVRLabel.BackColor = Color.Transparent;
                graphingWindowXVRLabel.TextAlign = ContentAlignment.MiddleLeft;
                graphingWindowArray[unitNumber].Controls.Add( graphingWindowXVRLabel );

                graphingPressureHighBoundaryBoxArray[unitNumber] = new TextBox();
                graphingPressureHighBoundaryBoxArray[unitNumber].Tag = unitNumber;
                graphingPressureHighBoundaryBoxArray[unitNumber].Location = new System.Drawing.Point(
                                                              graphingWindowXVRLabel.Right + 2,
                                                              graphingWindowXVRLabel.Top - 2
                                                              );
                // Size is copied from the low box, so all the boundary boxes end up 60 by 20.
                graphingPressureHighBoundaryBoxArray[unitNumber].Size = graphingPressureLowBoundaryBoxArray[unitNumber].Size;
                graphingPressureHighBoundaryBoxArray[unitNumber].Multiline = false;
                graphingPressureHighBoundaryBoxArray[unitNumber].AcceptsReturn = false;
                graphingPressureHighBoundaryBoxArray[unitNumber].AcceptsTab = false;
                graphingPressureHighBoundaryBoxArray[unitNumber].WordWrap = false;
                graphingPressureHighBoundaryBoxArray[unitNumber].TextAlign = HorizontalAlignment.Right;
                graphingPressureHighBoundaryBoxArray[unitNumber].BackColor = Color.White;
                graphingPressureHighBoundaryBoxArray[unitNumber].Validating += 
                        new System.ComponentModel.CancelEventHandler( this.QCOM_GraphingValidatePressureHighBoundaryValue );
                graphingWindowArray[unitNumber].Controls.Add( graphingPressureHighBoundaryBoxArray[unitNumber] );

                // A units label for the high pressure box at (522, 413), sized like the low units
                // label and created without Text.
                graphingWindowYHRLabel = new Label();
                graphingWindowYHRLabel.Location = new System.Drawing.Point(
                                                    graphingPressureHighBoundaryBoxArray[unitNumber].Right + 2,
                                                    graphingWindowXVRLabel.Top
                                                    );
                graphingWindowYHRLabel.Size = graphingPressureLowBoundaryUnitsLabelArray[unitNumber].Size;
                graphingWindowYHRLabel.BackColor = Color.Transparent;
                graphingWindowYHRLabel.TextAlign = ContentAlignment.MiddleLeft;
                graphingWindowArray[unitNumber].Controls.Add( graphingWindowYHRLabel );

                // This units label is kept only through this array slot, because the local
                // graphingWindowYHRLabel is reused for the Temperature heading further down.
                graphingPressureHighBoundaryUnitsLabelArray[unitNumber] = graphingWindowYHRLabel;

                ToolTip graphingWindowXVRToolTip = new ToolTip();
                graphingWindowXVRToolTip.ShowAlways = true;
                graphingWindowXVRToolTip.AutoPopDelay = 10000;
                graphingWindowXVRToolTip.ToolTipTitle = "Pressure High Boundary";
                windowStringToDisplay =
                    "The value of the upper dotted line on the"
                    + System.Environment.NewLine + "pressure graph."
                    ;
                graphingWindowXVRToolTip.SetToolTip(
                                       graphingWindowXVRLabel, windowStringToDisplay );
                graphingWindowXVRToolTip.SetToolTip(
                                       graphingPressureHighBoundaryBoxArray[unitNumber], windowStringToDisplay );
                graphingWindowXVRToolTip.SetToolTip(
                                       graphingWindowYHRLabel, windowStringToDisplay );

                // The second row sits 6 pixels below the first caption's Bottom of 427, so at y
                // 433. Its columns match the pressure row because the x comes from the pressure
                // caption's Left of 10 and each later control chains off the previous one's Right.
                graphingWindowXVTRLabel = new Label();
                graphingWindowXVTRLabel.Text = "Temperature low boundary:";
                graphingWindowXVTRLabel.Location = new System.Drawing.Point(
                                                    graphingWindowXHRLabel.Left,
                                                    graphingWindowXHRLabel.Bottom + 6
                                                    );
                graphingWindowXVTRLabel.BackColor = Color.Transparent;
                graphingWindowXVTRLabel.Size = graphingWindowXHRLabel.Size;
                graphingWindowXVTRLabel.BackColor = Color.Transparent;
                graphingWindowXVTRLabel.TextAlign = ContentAlignment.MiddleLeft;
                graphingWindowArray[unitNumber].Controls.Add( graphingWindowXVTRLabel );

                // The low temperature box lands at (160, 431).
                graphingTemperatureLowBoundaryBoxArray[unitNumber] = new TextBox();
                graphingTemperatureLowBoundaryBoxArray[unitNumber].Tag = unitNumber;
                graphingTemperatureLowBoundaryBoxArray[unitNumber].Location = new System.Drawing.Point(
                                                                graphingWindowXVTRLabel.Right + 2,
                                                                graphingWindowXVTRLabel.Top - 2
                                                                );
                graphingTemperatureLowBoundaryBoxArray[unitNumber].Size = graphingPressureLowBoundaryBoxArray[unitNumber].Size;
                graphingTemperatureLowBoundaryBoxArray[unitNumber].Multiline = false;
                graphingTemperatureLowBoundaryBoxArray[unitNumber].AcceptsReturn = false;
                graphingTemperatureLowBoundaryBoxArray[unitNumber].AcceptsTab = false;
                graphingTemperatureLowBoundaryBoxArray[unitNumber].WordWrap = false;
                graphingTemperatureLowBoundaryBoxArray[unitNumber].TextAlign = HorizontalAlignment.Right;
                graphingTemperatureLowBoundaryBoxArray[unitNumber].BackColor = Color.White;
                graphingTemperatureLowBoundaryBoxArray[unitNumber].Validating += 
                        new System.ComponentModel.CancelEventHandler( this.QCOM_GraphingValidateTemperatureLowBoundaryValue );
                graphingWindowArray[unitNumber].Controls.Add( graphingTemperatureLowBoundaryBoxArray[unitNumber] );

                // A units label for the low temperature box at (222, 433), created without Text.
                // It is stored in graphingTemperatureLowBoundaryUnitsLabelArray just below.
                graphingWindowYVRLabel = new Label();
                graphingWindowYVRLabel.Location = new System.Drawing.Point(
                                                    graphingTemperatureLowBoundaryBoxArray[unitNumber].Right + 2,
                                                    graphingWindowXVTRLabel.Top
                                                    );
                graphingWindowYVRLabel.Size = graphingPressureLowBoundaryUnitsLabelArray[unitNumber].Size;
                graphingWindowYVRLabel.BackColor = Color.Transparent;
                graphingWindowYVRLabel.TextAlign = ContentAlignment.MiddleLeft;
                graphingWindowArray[unitNumber].Controls.Add( graphingWindowYVRLabel );

                graphingTemperatureLowBoundaryUnitsLabelArray[unitNumber] = graphingWindowYVRLabel;

                ToolTip graphingWindowXHTRToolTip = new ToolTip();
                graphingWindowXHTRToolTip.ShowAlways = true;
                graphingWindowXHTRToolTip.AutoPopDelay = 10000;
                graphingWindowXHTRToolTip.ToolTipTitle = "Temperature Low Boundary";
                windowStringToDisplay =
                    "The value of the lower dotted line on the"
                    + System.Environment.NewLine + "temperature graph."
                    ;
                graphingWindowXHTRToolTip.SetToolTip(
                                       graphingWindowXVTRLabel, windowStringToDisplay );
                graphingWindowXHTRToolTip.SetToolTip(
                                       graphingTemperatureLowBoundaryBoxArray[unitNumber], windowStringToDisplay );
                graphingWindowXHTRToolTip.SetToolTip(
                                       graphingTemperatureLowBoundaryUnitsLabelArray[unitNumber], windowStringToDisplay );

                // Positioned from the low temperature units label: Right 280 plus 30 gives x 310,
                // the same as the pressure high caption above it.
                graphingWindowXHTRLabel = new Label();
                graphingWindowXHTRLabel.Text = "Temperature high boundary:";
                graphingWindowXHTRLabel.Location = new System.Drawing.Point(
                                                    graphingWindowYVRLabel.Right + 30,
                                                    graphingWindowYVRLabel.Top
                                                    );
                graphingWindowXHTRLabel.Size = graphingWindowXHRLabel.Size;
                graphingWindowXHTRLabel.BackColor = Color.Transparent;
                graphingWindowXHTRLabel.TextAlign = ContentAlignment.MiddleLeft;
                graphingWindowArray[unitNumber].Controls.Add( graphingWindowXHTRLabel );

                // The high temperature box lands at (460, 431) and copies the high pressure box's
                // size.
                graphingTemperatureHighBoundaryBoxArray[unitNumber] = new TextBox();
                graphingTemperatureHighBoundaryBoxArray[unitNumber].Tag = unitNumber;
                graphingTemperatureHighBoundaryBoxArray[unitNumber].Location = new System.Drawing.Point(
                                                                graphingWindowXHTRLabel.Right + 2,
                                                                graphingWindowXHTRLabel.Top - 2
                                                                );
                graphingTemperatureHighBoundaryBoxArray[unitNumber].Size = graphingPressureHighBoundaryBoxArray[unitNumber].Size;
                graphingTemperatureHighBoundaryBoxArray[unitNumber].Multiline = false;
                graphingTemperatureHighBoundaryBoxArray[unitNumber].AcceptsReturn = false;
                graphingTemperatureHighBoundaryBoxArray[unitNumber].AcceptsTab = false;
                graphingTemperatureHighBoundaryBoxArray[unitNumber].WordWrap = false;
                graphingTemperatureHighBoundaryBoxArray[unitNumber].TextAlign = HorizontalAlignment.Right;
                graphingTemperatureHighBoundaryBoxArray[unitNumber].BackColor = Color.White;
                graphingTemperatureHighBoundaryBoxArray[unitNumber].Validating += 
                        new System.ComponentModel.CancelEventHandler( this.QCOM_GraphingValidateTemperatureHighBoundaryValue );
                graphingWindowArray[unitNumber].Controls.Add( graphingTemperatureHighBoundaryBoxArray[unitNumber] );

                // graphingWindowGridLabel becomes the high temperature units label at (522, 433).
                // The local is pointed at a different label in the current row later, and this one
                // stays reachable through graphingTemperatureHighBoundaryUnitsLabelArray.
                graphingWindowGridLabel = new Label();
                graphingWindowGridLabel.Location = new System.Drawing.Point(
                                                    graphingTemperatureHighBoundaryBoxArray[unitNumber].Right + 2,
                                                    graphingWindowXHTRLabel.Top
                                                    );
                graphingWindowGridLabel.Size = graphingWindowYHRLabel.Size;
                graphingWindowGridLabel.BackColor = Color.Transparent;
                graphingWindowGridLabel.TextAlign = ContentAlignment.MiddleLeft;
                graphingWindowArray[unitNumber].Controls.Add( graphingWindowGridLabel );

                graphingTemperatureHighBoundaryUnitsLabelArray[unitNumber] = graphingWindowGridLabel;

                ToolTip graphingWindowXHBToolTip = new ToolTip();
                graphingWindowXHBToolTip.ShowAlways = true;
                graphingWindowXHBToolTip.AutoPopDelay = 10000;
                graphingWindowXHBToolTip.ToolTipTitle = "Temperature High Boundary";
                windowStringToDisplay =
                    "The value of the upper dotted line on the"
                    + System.Environment.NewLine + "temperature graph."
                    ;
                graphingWindowXHBToolTip.SetToolTip(
                                       graphingWindowXHTRLabel, windowStringToDisplay );
                graphingWindowXHBToolTip.SetToolTip(
                                       graphingTemperatureHighBoundaryBoxArray[unitNumber], windowStringToDisplay );
                graphingWindowXHBToolTip.SetToolTip(
                                       graphingTemperatureHighBoundaryUnitsLabelArray[unitNumber], windowStringToDisplay );

                // The third row, for current, goes 6 pixels below the temperature caption. At this
                // point graphingWindowXVTRLabel still refers to the "Temperature low boundary:"
                // label, so its Bottom of 447 gives y 453. Moving the later reassignment of that
                // local above this block would anchor the row to the wrong label.
                graphingWindowXYGridLabel = new Label();
                graphingWindowXYGridLabel.Text = "Current low boundary:";
                if(
                   graphingWindowXYGridLabel != null
                   && graphingWindowXVTRLabel != null
                   )
                {
                    graphingWindowXYGridLabel.Location = new System.Drawing.Point(
                                                        graphingWindowXVTRLabel.Left,
                                                        graphingWindowXVTRLabel.Bottom + 6
                                                        );
                    graphingWindowXYGridLabel.BackColor = Color.Transparent;
                    graphingWindowXYGridLabel.Size = graphingWindowXVTRLabel.Size;
                }
                graphingWindowXYGridLabel.BackColor = Color.Transparent;
                graphingWindowXYGridLabel.TextAlign = ContentAlignment.MiddleLeft;
                graphingWindowArray[unitNumber].Controls.Add( graphingWindowXYGridLabel );

                // Unlike the pressure and temperature captions, the current captions are kept in
                // arrays, because they are shown or hidden together with the other current
                // controls.
                graphingAmperageLowBoundaryLabelArray[unitNumber] = graphingWindowXYGridLabel;

                // The low current box lands at (160, 451), with the same 60 by 20 size and
                // validation pattern as the other boundary boxes.
                graphingAmperageLowBoundaryBoxArray[unitNumber] = new TextBox();
                graphingAmperageLowBoundaryBoxArray[unitNumber].Tag = unitNumber;
                graphingAmperageLowBoundaryBoxArray[unitNumber].Location = new System.Drawing.Point(
                                                                graphingWindowXYGridLabel.Right + 2,
                                                                graphingWindowXYGridLabel.Top - 2
                                                                );
                graphingAmperageLowBoundaryBoxArray[unitNumber].Size = graphingPressureLowBoundaryBoxArray[unitNumber].Size;
                graphingAmperageLowBoundaryBoxArray[unitNumber].Multiline = false;
                graphingAmperageLowBoundaryBoxArray[unitNumber].AcceptsReturn = false;
                graphingAmperageLowBoundaryBoxArray[unitNumber].AcceptsTab = false;
                graphingAmperageLowBoundaryBoxArray[unitNumber].WordWrap = false;
                graphingAmperageLowBoundaryBoxArray[unitNumber].TextAlign = HorizontalAlignment.Right;
                graphingAmperageLowBoundaryBoxArray[unitNumber].BackColor = Color.White;
                graphingAmperageLowBoundaryBoxArray[unitNumber].Validating += 
                        new System.ComponentModel.CancelEventHandler( this.QCOM_GraphingValidateAmperageLowBoundaryValue );
                graphingWindowArray[unitNumber].Controls.Add( graphingAmperageLowBoundaryBoxArray[unitNumber] );

                // The current units labels get their Text from QCOM_AmperageUnitsStringArray[0],
                // unlike the pressure and temperature units labels, which are left empty here.
                // That array needs at least one element.
                graphingWindowYHTRLabel = new Label();
                graphingWindowYHTRLabel.Text = QCOM_AmperageUnitsStringArray[0];
                graphingWindowYHTRLabel.Location = new System.Drawing.Point(
                                                    graphingAmperageLowBoundaryBoxArray[unitNumber].Right + 2,
                                                    graphingWindowXYGridLabel.Top
                                                    );
               graphingWindowYHTRLabel.Size = graphingPressureLowBoundaryUnitsLabelArray[unitNumber].Size;
               graphingWindowYHTRLabel.BackColor = Color.Transparent;
                graphingWindowYHTRLabel.TextAlign = ContentAlignment.MiddleLeft;
                graphingWindowArray[unitNumber].Controls.Add( graphingWindowYHTRLabel );

                graphingAmperageLowBoundaryUnitsLabelArray[unitNumber] = graphingWindowYHTRLabel;

                ToolTip graphingWindowXYGridToolTip = new ToolTip();
                graphingWindowXYGridToolTip.ShowAlways = true;
                graphingWindowXYGridToolTip.AutoPopDelay = 10000;
                graphingWindowXYGridToolTip.ToolTipTitle = "Current Low Boundary";
                windowStringToDisplay =
                    "The value of the lower dotted line on the"
                    + System.Environment.NewLine + "current graph."
                    ;
                graphingWindowXYGridToolTip.SetToolTip(
                                       graphingWindowXYGridLabel, windowStringToDisplay );
                graphingWindowXYGridToolTip.SetToolTip(
                                       graphingAmperageLowBoundaryBoxArray[unitNumber], windowStringToDisplay );
                graphingWindowXYGridToolTip.SetToolTip(
                                       graphingAmperageLowBoundaryUnitsLabelArray[unitNumber], windowStringToDisplay );

                // The local now moves to a new "Current high boundary:" caption; the temperature
                // caption it held is already on the form. Its position is Right 280 plus 30,
                // giving (310, 453).
                graphingWindowXVTRLabel = new Label();
                graphingWindowXVTRLabel.Text = "Current high boundary:";
                graphingWindowXVTRLabel.Location = new System.Drawing.Point(
                                                    graphingWindowYHTRLabel.Right + 30,
                                                    graphingWindowYHTRLabel.Top
                                                    );
                graphingWindowXVTRLabel.Size = graphingWindowXYGridLabel.Size;
                graphingWindowXVTRLabel.BackColor = Color.Transparent;
                graphingWindowXVTRLabel.TextAlign = ContentAlignment.MiddleLeft;
                graphingWindowArray[unitNumber].Controls.Add( graphingWindowXVTRLabel );

                graphingAmperageHighBoundaryLabelArray[unitNumber] = graphingWindowXVTRLabel;

                // The high current box lands at (460, 451).
                graphingAmperageHighBoundaryBoxArray[unitNumber] = new TextBox();
                graphingAmperageHighBoundaryBoxArray[unitNumber].Tag = unitNumber;
                graphingAmperageHighBoundaryBoxArray[unitNumber].Location = new System.Drawing.Point(
                                                                graphingWindowXVTRLabel.Right + 2,
                                                                graphingWindowXVTRLabel.Top - 2
                                                                );
                graphingAmperageHighBoundaryBoxArray[unitNumber].Size = graphingPressureHighBoundaryBoxArray[unitNumber].Size;
                graphingAmperageHighBoundaryBoxArray[unitNumber].Multiline = false;
                graphingAmperageHighBoundaryBoxArray[unitNumber].AcceptsReturn = false;
                graphingAmperageHighBoundaryBoxArray[unitNumber].AcceptsTab = false;
                graphingAmperageHighBoundaryBoxArray[unitNumber].WordWrap = false;
                graphingAmperageHighBoundaryBoxArray[unitNumber].TextAlign = HorizontalAlignment.Right;
                graphingAmperageHighBoundaryBoxArray[unitNumber].BackColor = Color.White;
                graphingAmperageHighBoundaryBoxArray[unitNumber].Validating += 
                        new System.ComponentModel.CancelEventHandler( this.QCOM_GraphingValidateAmperageHighBoundaryValue );
                graphingWindowArray[unitNumber].Controls.Add( graphingAmperageHighBoundaryBoxArray[unitNumber] );

                // The units label for the high current box sits at (522, 453) and gets the same
                // amperage units text.
                graphingWindowGridLabel = new Label();
                graphingWindowGridLabel.Text = QCOM_AmperageUnitsStringArray[0];
                graphingWindowGridLabel.Location = new System.Drawing.Point(
                                                    graphingAmperageHighBoundaryBoxArray[unitNumber].Right + 2,
                                                    graphingWindowXVTRLabel.Top
                                                    );
                graphingWindowGridLabel.Size = graphingWindowYHTRLabel.Size;
                graphingWindowGridLabel.BackColor = Color.Transparent;
                graphingWindowGridLabel.TextAlign = ContentAlignment.MiddleLeft;
                graphingWindowArray[unitNumber].Controls.Add( graphingWindowGridLabel );

                // All six current boundary controls are now in arrays and can be toggled by the
                // visibility switch below.
                graphingAmperageHighBoundaryUnitsLabelArray[unitNumber] = graphingWindowGridLabel;

                ToolTip graphingWindowXVTRToolTip = new ToolTip();
                graphingWindowXVTRToolTip.ShowAlways = true;
                graphingWindowXVTRToolTip.AutoPopDelay = 10000;
                graphingWindowXVTRToolTip.ToolTipTitle = "Current High Boundary";
                windowStringToDisplay =
                    "The value of the upper dotted line on the"
                    + System.Environment.NewLine + "current graph."
                    ;
                graphingWindowXVTRToolTip.SetToolTip(
                                       graphingWindowXVTRLabel, windowStringToDisplay );
                graphingWindowXVTRToolTip.SetToolTip(
                                       graphingAmperageHighBoundaryBoxArray[unitNumber], windowStringToDisplay );
                graphingWindowXVTRToolTip.SetToolTip(
                                       graphingAmperageHighBoundaryUnitsLabelArray[unitNumber], windowStringToDisplay );

                // The reset button sits under the plot's right edge: 690 minus its width of 104
                // gives x 586, and Bottom 407 plus 6 gives y 413. That places it just right of the
                // boundary rows, which end at x 580.
                setDefaultBoundaryValuesButton = new Button();
                // The "\n" splits the caption onto two lines, and the 32-pixel height leaves room
                // for both.
                setDefaultBoundaryValuesButton.Text = "Reset Boundary\nValues to Defaults";
                setDefaultBoundaryValuesButton.Size = new System.Drawing.Size(104, 32);

                setDefaultBoundaryValuesButton.Location =
                        new System.Drawing.Point(
                        graphingPictureBoxArray[unitNumber].Right - setDefaultBoundaryValuesButton.Width,
                        graphingPictureBoxArray[unitNumber].Bottom + 6
                        );
                // This button is not kept in an array. Its handler can identify the unit only
                // through the Tag set here.
                if( setDefaultBoundaryValuesButton != null )
                {
                    setDefaultBoundaryValuesButton.Tag = unitNumber;
                    setDefaultBoundaryValuesButton.BackgroundImage = sandBackground;
                    setDefaultBoundaryValuesButton.BackColor = Color.Transparent;
                    setDefaultBoundaryValuesButton.Cursor = Cursors.Hand;
                }
                setDefaultBoundaryValuesButton.Click += new System.EventHandler( this.QCOM_GraphingSetDefaultBoundaryValuesButtonClicked );
                graphingWindowArray[unitNumber].Controls.Add( setDefaultBoundaryValuesButton );

                ToolTip setDefaultBoundaryValuesToolTip = new ToolTip();
                setDefaultBoundaryValuesToolTip.ShowAlways = true;
                setDefaultBoundaryValuesToolTip.AutoPopDelay = 10000;
                setDefaultBoundaryValuesToolTip.ToolTipTitle = "Reset Boundary Values";
                windowStringToDisplay =
                    "Resets the high and low graphing boundary values for"
                    + System.Environment.NewLine
                    + "transducer " + unitInfo.transducerSerialNumber
                    + " on module " + unitInfo.moduleSerialNumber + " to their defaults."
                    ;
                setDefaultBoundaryValuesToolTip.SetToolTip(
                                       setDefaultBoundaryValuesButton, windowStringToDisplay );

                // Single Step goes 3 pixels below the reset button (Bottom 445, so y 448), sharing
                // its Left of 586 and its 104-pixel width at 25 pixels high.
                graphingSingleStepButtonArray[unitNumber] = new Button();
                graphingSingleStepButtonArray[unitNumber].Text = "Single Step";
                if(
                   graphingSingleStepButtonArray[unitNumber] != null
                   && setDefaultBoundaryValuesButton != null
                   )
                {
                    graphingSingleStepButtonArray[unitNumber].Location = new System.Drawing.Point(
                                                                        setDefaultBoundaryValuesButton.Left,
                                                                        setDefaultBoundaryValuesButton.Bottom + 3
                                                                        );
                    graphingSingleStepButtonArray[unitNumber].BackColor = Color.Transparent;
                }
                graphingSingleStepButtonArray[unitNumber].Size = new System.Drawing.Size(
                                                                    setDefaultBoundaryValuesButton.Width, 25
                                                                    );
                if( graphingSingleStepButtonArray[unitNumber] != null )
                {
                    graphingSingleStepButtonArray[unitNumber].Tag = unitNumber;
                    graphingSingleStepButtonArray[unitNumber].BackgroundImage = sandBackground;
                    graphingSingleStepButtonArray[unitNumber].BackColor = Color.Transparent;
                    graphingSingleStepButtonArray[unitNumber].Cursor = Cursors.Hand;
                }
                graphingSingleStepButtonArray[unitNumber].Click += new System.EventHandler( this.QCOM_GraphingSingleStepButtonClicked );
                graphingWindowArray[unitNumber].Controls.Add( graphingSingleStepButtonArray[unitNumber] );

                ToolTip singleStepToolTip = new ToolTip();
                singleStepToolTip.ShowAlways = true;
                singleStepToolTip.AutoPopDelay = 10000;
                singleStepToolTip.ToolTipTitle = "Single Step";
                // Per this text, a single step stops sampling if it is running, so this button
                // affects the same state that the start/stop sampling button controls.
                windowStringToDisplay =
                    "Plots a single snapshot of the set of data currently"
                    + System.Environment.NewLine + "selected to display on both the values and the graphs"
                    + System.Environment.NewLine + "for transducer " + unitInfo.transducerSerialNumber
                    + " on module " + unitInfo.moduleSerialNumber + ". This will"
                    + System.Environment.NewLine + "stop the sampling if it is currently running."
                    ;
                singleStepToolTip.SetToolTip(
                                       graphingSingleStepButtonArray[unitNumber], windowStringToDisplay );

                // The value panel starts 10 pixels right of the plot, at (700, 45). From here on
                // this local is reused for a series of new labels; the boundary caption it held
                // before stays on the form.
                graphingWindowXHRLabel = new Label();
                graphingWindowXHRLabel.Text = "Pressure";
                graphingWindowXHRLabel.Location = new System.Drawing.Point(
                                                    graphingPictureBoxArray[unitNumber].Right + 10,
                                                    graphingPictureBoxArray[unitNumber].Top
                                                    );
                graphingWindowXHRLabel.Size = new System.Drawing.Size(110, 26);
                graphingWindowXHRLabel.Font = new Font(FontFamily.GenericSansSerif, 12f, FontStyle.Bold);
                // Blue for pressure, green for temperature and deep pink for current. Only the
                // headings carry these colors; the units and value labels use black or the
                // default.
                graphingWindowXHRLabel.ForeColor = Color.Blue;
                graphingWindowXHRLabel.BackColor = Color.Transparent;
                graphingWindowXHRLabel.TextAlign = ContentAlignment.MiddleLeft;
                graphingWindowArray[unitNumber].Controls.Add( graphingWindowXHRLabel );

                // The pressure units label is placed at x 812, 2 pixels right of the heading's
                // Right of 810. It gets no Text here.
                graphingPressureUnitsLabelArray[unitNumber] = new Label();
                graphingPressureUnitsLabelArray[unitNumber].Location = new System.Drawing.Point(
                                                                      graphingWindowXHRLabel.Right + 2,
                                                                      graphingWindowXHRLabel.Top
                                                                       );
                // The width is 958 minus the plot width of 680 minus the heading width of 110, so
                // 168. Heading, gap and units then run from x 700 to 980, inside the 1000-wide
                // window.
                graphingPressureUnitsLabelArray[unitNumber].Size = new System.Drawing.Size(
                                                      958 - graphingPictureBoxArray[unitNumber].Width - graphingWindowXHRLabel.Width,
                                                       graphingWindowXHRLabel.Height
                                                       );
                graphingPressureUnitsLabelArray[unitNumber].Font = new Font(FontFamily.GenericSansSerif, 14f, FontStyle.Bold);
                graphingPressureUnitsLabelArray[unitNumber].ForeColor = Color.Black;
                graphingPressureUnitsLabelArray[unitNumber].BackColor = Color.Transparent;
                graphingPressureUnitsLabelArray[unitNumber].TextAlign = ContentAlignment.MiddleRight;
                graphingWindowArray[unitNumber].Controls.Add( graphingPressureUnitsLabelArray[unitNumber] );

                // A large 40-point value label under the heading at y 73 (Bottom 71 plus 2). It is
                // 280 wide (110 + 168 + 2) and 66 high, so it spans the heading and the units
                // label together.
                graphingPressureValueLabelArray[unitNumber] = new Label();
                graphingPressureValueLabelArray[unitNumber].Location = new System.Drawing.Point(
                                                                        graphingWindowXHRLabel.Left,
                                                                        graphingWindowXHRLabel.Bottom + 2
                                                                       );
                graphingPressureValueLabelArray[unitNumber].Size = new System.Drawing.Size(
                                                graphingWindowXHRLabel.Width + graphingPressureUnitsLabelArray[unitNumber].Width + 2,
                                                66
                                                );
                graphingPressureValueLabelArray[unitNumber].Font = new Font(FontFamily.GenericSansSerif, 40f, FontStyle.Bold);
                graphingPressureValueLabelArray[unitNumber].BackColor = Color.Transparent;
                graphingPressureValueLabelArray[unitNumber].TextAlign = ContentAlignment.MiddleCenter;
                graphingWindowArray[unitNumber].Controls.Add( graphingPressureValueLabelArray[unitNumber] );

                // The Temperature heading sits 15 pixels below the pressure value's Bottom of 139,
                // so at y 154. It copies the pressure heading's size and reuses the same Font
                // object.
                graphingWindowYHRLabel = new Label();
                graphingWindowYHRLabel.Text = "Temperature";
                graphingWindowYHRLabel.Location = new System.Drawing.Point(
                                                    graphingPressureValueLabelArray[unitNumber].Left,
                                                    graphingPressureValueLabelArray[unitNumber].Bottom + 15
                                                    );
                graphingWindowYHRLabel.Size = graphingWindowXHRLabel.Size;
                graphingWindowYHRLabel.Font = graphingWindowXHRLabel.Font;
                graphingWindowYHRLabel.ForeColor = Color.Green;
                graphingWindowYHRLabel.BackColor = Color.Transparent;
                graphingWindowYHRLabel.TextAlign = ContentAlignment.MiddleLeft;
                graphingWindowArray[unitNumber].Controls.Add( graphingWindowYHRLabel );

                // The temperature units label mirrors the pressure units label's 168 by 26 size
                // and 14-point font, at (812, 154).
                graphingWindowXHRLabel = new Label();
                graphingWindowXHRLabel.Location = new System.Drawing.Point(
                                                    graphingWindowYHRLabel.Right + 2,
                                                    graphingWindowYHRLabel.Top
                                                    );
                graphingWindowXHRLabel.Size = graphingPressureUnitsLabelArray[unitNumber].Size;
                graphingWindowXHRLabel.Font = graphingPressureUnitsLabelArray[unitNumber].Font;
                graphingWindowXHRLabel.ForeColor = Color.Black;
                graphingWindowXHRLabel.BackColor = Color.Transparent;
                graphingWindowXHRLabel.TextAlign = ContentAlignment.MiddleRight;
                graphingWindowArray[unitNumber].Controls.Add( graphingWindowXHRLabel );

                graphingTemperatureUnitsLabelArray[unitNumber] = graphingWindowXHRLabel;

                // The temperature value label sits at (700, 182), with the same 280 by 66 size and
                // 40-point font as the pressure value; its Bottom is 248.
                graphingWindowXHRLabel = new Label();
                graphingWindowXHRLabel.Location = new System.Drawing.Point(
                                                    graphingWindowYHRLabel.Left,
                                                    graphingWindowYHRLabel.Bottom + 2
                                                    );
                graphingWindowXHRLabel.Size = graphingPressureValueLabelArray[unitNumber].Size;
                graphingWindowXHRLabel.Font = graphingPressureValueLabelArray[unitNumber].Font;
                graphingWindowXHRLabel.BackColor = Color.Transparent;
                graphingWindowXHRLabel.TextAlign = ContentAlignment.MiddleCenter;
                graphingWindowArray[unitNumber].Controls.Add( graphingWindowXHRLabel );

                graphingTemperatureValueLabelArray[unitNumber] = graphingWindowXHRLabel;

                // The Current heading sits at y 263, 15 pixels below the temperature value's
                // Bottom of 248. Unlike the pressure and temperature headings, it is stored in an
                // array so it can be hidden.
                graphingWindowXHRLabel = new Label();
                graphingWindowXHRLabel.Text = "Current";
                graphingWindowXHRLabel.Location = new System.Drawing.Point(
                                                    graphingTemperatureValueLabelArray[unitNumber].Left,
                                                    graphingTemperatureValueLabelArray[unitNumber].Bottom + 15
                                                    );
                graphingWindowXHRLabel.Size = graphingWindowYHRLabel.Size;
                graphingWindowXHRLabel.Font = graphingWindowYHRLabel.Font;
                graphingWindowXHRLabel.ForeColor = Color.DeepPink;
                graphingWindowXHRLabel.BackColor = Color.Transparent;
                graphingWindowXHRLabel.TextAlign = ContentAlignment.MiddleLeft;
                graphingWindowArray[unitNumber].Controls.Add( graphingWindowXHRLabel );

                graphingAmperageLabelArray[unitNumber] = graphingWindowXHRLabel;

                // The current units label at (812, 263) is the only value-panel units label given
                // Text here, from the first amperage units string.
                graphingWindowYHRLabel = new Label();
                graphingWindowYHRLabel.Text = QCOM_AmperageUnitsStringArray[0];
                graphingWindowYHRLabel.Location = new System.Drawing.Point(
                                                    graphingWindowXHRLabel.Right + 2,
                                                    graphingWindowXHRLabel.Top
                                                    );
                graphingWindowYHRLabel.Size = graphingPressureUnitsLabelArray[unitNumber].Size;
                graphingWindowYHRLabel.Font = graphingPressureUnitsLabelArray[unitNumber].Font;
                graphingWindowYHRLabel.ForeColor = Color.Black;
                graphingWindowYHRLabel.BackColor = Color.Transparent;
                graphingWindowYHRLabel.TextAlign = ContentAlignment.MiddleRight;
                graphingWindowArray[unitNumber].Controls.Add( graphingWindowYHRLabel );

                graphingAmperageUnitsLabelArray[unitNumber] = graphingWindowYHRLabel;

                // The current value label sits at (700, 291), with its Bottom at 357.
                graphingWindowXHRLabel = new Label();
                graphingWindowXHRLabel.Location = new System.Drawing.Point(
                                                    graphingAmperageLabelArray[unitNumber].Left,
                                                    graphingAmperageLabelArray[unitNumber].Bottom + 2
                                                    );
                graphingWindowXHRLabel.Size = graphingPressureValueLabelArray[unitNumber].Size;
                graphingWindowXHRLabel.Font = graphingPressureValueLabelArray[unitNumber].Font;
                graphingWindowXHRLabel.BackColor = Color.Transparent;
                graphingWindowXHRLabel.TextAlign = ContentAlignment.MiddleCenter;
                graphingWindowArray[unitNumber].Controls.Add( graphingWindowXHRLabel );

                graphingAmperageValueLabelArray[unitNumber] = graphingWindowXHRLabel;

                // Bit 128 of graphingFlags sets the initial visibility of all nine current
                // controls at once: heading, units, value, and both boundary captions, boxes and
                // units labels. Any new current control added above needs a line in both branches.
                if( (unitInfo.graphingFlags & 128) != 0 )
                {
                    graphingAmperageLabelArray[unitNumber].Visible = true;
                    graphingAmperageUnitsLabelArray[unitNumber].Visible = true;
                    graphingAmperageValueLabelArray[unitNumber].Visible = true;
                    graphingAmperageHighBoundaryLabelArray[unitNumber].Visible = true;
                    graphingAmperageHighBoundaryBoxArray[unitNumber].Visible = true;
                    graphingAmperageHighBoundaryUnitsLabelArray[unitNumber].Visible = true;
                    graphingAmperageLowBoundaryLabelArray[unitNumber].Visible = true;
                    graphingAmperageLowBoundaryBoxArray[unitNumber].Visible = true;
                    graphingAmperageLowBoundaryUnitsLabelArray[unitNumber].Visible = true;
                }
                else
                {
                    graphingAmperageLabelArray[unitNumber].Visible = false;
                    graphingAmperageUnitsLabelArray[unitNumber].Visible = false;
                    graphingAmperageValueLabelArray[unitNumber].Visible = false;
                    graphingAmperageHighBoundaryLabelArray[unitNumber].Visible = false;
                    graphingAmperageHighBoundaryBoxArray[unitNumber].Visible = false;
                    graphingAmperageHighBoundaryUnitsLabelArray[unitNumber].Visible = false;
                    graphingAmperageLowBoundaryLabelArray[unitNumber].Visible = false;
                    graphingAmperageLowBoundaryBoxArray[unitNumber].Visible = false;
                    graphingAmperageLowBoundaryUnitsLabelArray[unitNumber].Visible = false;
                }

            // A group box for the default/alternate unit radio buttons, 225 by 44. Its x is the
            // window width of 1000 plus the offset -20 - 225 = -245, so 755, leaving its right
            // edge 20 pixels inside the window's width.
            GroupBox alternatePTUnitsGroupBox = new GroupBox();
            alternatePTUnitsGroupBox.Size = new System.Drawing.Size(225, 44);
            Int32 alternatePTUnitsOffset = -20 - alternatePTUnitsGroupBox.Width;
            // The y uses the form's Bottom, which is its Top plus 598 in the form's parent
            // coordinates; with Top at 0 it comes to 375. The column of check boxes below hangs
            // from this box, so all of them move with it.
            alternatePTUnitsGroupBox.Location = new System.Drawing.Point(
                                                    graphingWindowArray[unitNumber].Width + alternatePTUnitsOffset,
                                                    graphingWindowArray[unitNumber].Bottom - 223
                                                    );
            alternatePTUnitsGroupBox.ForeColor = Color.Black;
            alternatePTUnitsGroupBox.BackColor = Color.Transparent;
            graphingWindowArray[unitNumber].Controls.Add( alternatePTUnitsGroupBox );

            // Radio positions are relative to the group box: default at (5, 8), 160 by 16. Neither
            // radio gets Text here.
            graphingDefaultPTUnitsRadioArray[unitNumber] = new RadioButton();
            graphingDefaultPTUnitsRadioArray[unitNumber].Location = new System.Drawing.Point(5, 8);
            graphingDefaultPTUnitsRadioArray[unitNumber].Size = new System.Drawing.Size(160, 16);
            if( graphingDefaultPTUnitsRadioArray[unitNumber] != null )
            {
                graphingDefaultPTUnitsRadioArray[unitNumber].Tag = unitNumber;
                graphingDefaultPTUnitsRadioArray[unitNumber].BackColor = Color.Transparent;
                graphingDefaultPTUnitsRadioArray[unitNumber].Cursor = Cursors.Hand;
            }
            graphingDefaultPTUnitsRadioArray[unitNumber].Click += new System.EventHandler( this.QCOM_ReadoutDefaultPressureTemperatureRadioSelected );
            alternatePTUnitsGroupBox.Controls.Add(graphingDefaultPTUnitsRadioArray[unitNumber]);

            // The alternate radio goes right under the default one, at (5, 26), with the same
            // size. As the only two radio buttons in that container, checking one unchecks the
            // other.
            graphingAlternatePTUnitsRadioArray[unitNumber] = new RadioButton();
            if( graphingAlternatePTUnitsRadioArray[unitNumber] != null )
            {
                if( graphingDefaultPTUnitsRadioArray[unitNumber] != null )
                {
                    graphingAlternatePTUnitsRadioArray[unitNumber].Location =
                        new System.Drawing.Point(
                        graphingDefaultPTUnitsRadioArray[unitNumber].Left,
                        graphingDefaultPTUnitsRadioArray[unitNumber].Bottom + 2
                        );
                    graphingAlternatePTUnitsRadioArray[unitNumber].BackColor = Color.Transparent;
                    graphingAlternatePTUnitsRadioArray[unitNumber].Size = graphingDefaultPTUnitsRadioArray[unitNumber].Size;
                }
                graphingAlternatePTUnitsRadioArray[unitNumber].Tag = unitNumber;
                graphingAlternatePTUnitsRadioArray[unitNumber].BackColor = Color.Transparent;
                graphingAlternatePTUnitsRadioArray[unitNumber].Cursor = Cursors.Hand;
            }
            graphingAlternatePTUnitsRadioArray[unitNumber].Click +=
                new System.EventHandler( this.QCOM_ReadoutAlternatePressureTemperatureRadioSelected );
            alternatePTUnitsGroupBox.Controls.Add(graphingAlternatePTUnitsRadioArray[unitNumber]);

            ToolTip alternatePTUnitsGroupBoxToolTip = new ToolTip();
            alternatePTUnitsGroupBoxToolTip.ShowAlways = true;
            alternatePTUnitsGroupBoxToolTip.AutoPopDelay = 10000;
            alternatePTUnitsGroupBoxToolTip.ToolTipTitle = "Pressure / Temperature Units";
            // This text reads four entries from the units string arrays, using the default and
            // alternate indices in Module1. Those indices must be in range for the arrays when the
            // window is built.
            windowStringToDisplay =
                "Controls the pressure and temperature measurement"
                + System.Environment.NewLine
                + "units of the values that are displayed and graphed for"
                + System.Environment.NewLine
                + "all modules and transducers. Select default ("
                + QCOM_PressureUnitsStringArray[Module1.QCOM_DefaultPressureUnits] + " / "
                + QCOM_TemperatureUnitsStringArray[Module1.QCOM_DefaultTemperatureUnits] + ") "
                + System.Environment.NewLine
                + "or alternate ("
                + QCOM_PressureUnitsStringArray[Module1.QCOM_AlternatePressureUnits] + " / "
                + QCOM_TemperatureUnitsStringArray[Module1.QCOM_AlternateTemperatureUnits] + ") "
                + "units. You can select alternate" 
                + System.Environment.NewLine
                + "units from the Readout tab main window."
                ;
            alternatePTUnitsGroupBoxToolTip.SetToolTip(
                                       alternatePTUnitsGroupBox, windowStringToDisplay );
            alternatePTUnitsGroupBoxToolTip.SetToolTip(
                                       graphingDefaultPTUnitsRadioArray[unitNumber], windowStringToDisplay );
            alternatePTUnitsGroupBoxToolTip.SetToolTip(
                                       graphingAlternatePTUnitsRadioArray[unitNumber], windowStringToDisplay );

            // The check-box column starts 4 pixels under the group box. Each box is 225 by 16 and
            // sits 4 pixels below the previous one, so with the group box at y 375 they fall at
            // 423, 443, 463, 483 and 503.
            graphingMilitaryTimeFormatCheckArray[unitNumber] = new CheckBox();
            graphingMilitaryTimeFormatCheckArray[unitNumber].Text = "Military time format";
            if(
                graphingMilitaryTimeFormatCheckArray[unitNumber] != null
                && alternatePTUnitsGroupBox != null
                )
            {
                graphingMilitaryTimeFormatCheckArray[unitNumber].Location =
                    new System.Drawing.Point(
                    alternatePTUnitsGroupBox.Left,
                    alternatePTUnitsGroupBox.Bottom + 4
                    );
                graphingMilitaryTimeFormatCheckArray[unitNumber].BackColor = Color.Transparent;
            }
            graphingMilitaryTimeFormatCheckArray[unitNumber].Size = new System.Drawing.Size(
                                                                        alternatePTUnitsGroupBox.Width, 16
                                                                        );
            if( graphingMilitaryTimeFormatCheckArray[unitNumber] != null )
            {
                graphingMilitaryTimeFormatCheckArray[unitNumber].Tag = unitNumber;
                graphingMilitaryTimeFormatCheckArray[unitNumber].BackColor = Color.Transparent;
                graphingMilitaryTimeFormatCheckArray[unitNumber].Cursor = Cursors.Hand;
            }
            graphingMilitaryTimeFormatCheckArray[unitNumber].Click +=
                new System.EventHandler( this.QCOM_GraphingMilitaryTimeFormatChecked );
            graphingWindowArray[unitNumber].Controls.Add( graphingMilitaryTimeFormatCheckArray[unitNumber] );

            // The initial state comes from bit 16 of graphingFlags. Setting Checked in code does
            // not raise the Click event attached above, so this does not run the handler.
            if( (unitInfo.graphingFlags & 16) != 0 )
            {
                graphingMilitaryTimeFormatCheckArray[unitNumber].Checked = true;
            }
            else
            {
                graphingMilitaryTimeFormatCheckArray[unitNumber].Checked = false;
            }

            ToolTip graphingMilitaryTimeFormatToolTip = new ToolTip();
            graphingMilitaryTimeFormatToolTip.ShowAlways = true;
            graphingMilitaryTimeFormatToolTip.AutoPopDelay = 10000;
            graphingMilitaryTimeFormatToolTip.ToolTipTitle = "Military Time Format";
            windowStringToDisplay =
                "You can display the plotting times for the graphs"
                + System.Environment.NewLine
                + "in either Standard- or Military-style format for"
                + System.Environment.NewLine
                + "transducer " + unitInfo.transducerSerialNumber
                + " on module " + unitInfo.moduleSerialNumber + ". The time in"
                + System.Environment.NewLine
                + "Standard format will display 4:55p, and the same"
                + System.Environment.NewLine
                + "time in Military format will display 1655, for example."
                ;
            graphingMilitaryTimeFormatToolTip.SetToolTip(
                                       graphingMilitaryTimeFormatCheckArray[unitNumber], windowStringToDisplay );

            // This box copies the military-time box's Size, so every box in the column stays 225
            // by 16.
            graphingBothFileFormatsCheckArray[unitNumber] = new CheckBox();
            graphingBothFileFormatsCheckArray[unitNumber].Text = "Log both CSV and Text formats";
            if(
               graphingBothFileFormatsCheckArray[unitNumber] != null
               && graphingMilitaryTimeFormatCheckArray[unitNumber] != null
               )
            {
                graphingBothFileFormatsCheckArray[unitNumber].Location =
                    new System.Drawing.Point(
                    graphingMilitaryTimeFormatCheckArray[unitNumber].Left,
                                        graphingMilitaryTimeFormatCheckArray[unitNumber].Bottom + 4
                    );
                graphingBothFileFormatsCheckArray[unitNumber].BackColor = Color.Transparent;
            }
            graphingBothFileFormatsCheckArray[unitNumber].Size = graphingMilitaryTimeFormatCheckArray[unitNumber].Size;
            if( graphingBothFileFormatsCheckArray[unitNumber] != null )
            {
                graphingBothFileFormatsCheckArray[unitNumber].Tag = unitNumber;
                graphingBothFileFormatsCheckArray[unitNumber].BackColor = Color.Transparent;
                graphingBothFileFormatsCheckArray[unitNumber].Cursor = Cursors.Hand;
            }
            graphingBothFileFormatsCheckArray[unitNumber].Click +=
                new System.EventHandler( this.QCOM_LogUnitBothFileFormatsChecked );
            graphingWindowArray[unitNumber].Controls.Add( graphingBothFileFormatsCheckArray[unitNumber] );

            // This state comes from bit 256 of the unit's dataLogFlags, not from graphingFlags.
            if( (unitInfo.dataLogFlags & 256) != 0 )
            {
                graphingBothFileFormatsCheckArray[unitNumber].Checked = true;
            }
            else
            {
                graphingBothFileFormatsCheckArray[unitNumber].Checked = false;
            }

            ToolTip graphingBothFileFormatsToolTip = new ToolTip();
            graphingBothFileFormatsToolTip.ShowAlways = true;
            graphingBothFileFormatsToolTip.AutoPopDelay = 10000;
            graphingBothFileFormatsToolTip.ToolTipTitle = "Data Log File Format";
            windowStringToDisplay =
                "By default, logged data is saved only in plain-text"
                + System.Environment.NewLine
                + "format. Check this box to save the logged data in"
                + System.Environment.NewLine
                + "both plain-text and CSV (Excel-ready) formats for"
                + System.Environment.NewLine
                + "transducer " + unitInfo.transducerSerialNumber
                + " on module " + unitInfo.moduleSerialNumber + "."
                ;
            graphingBothFileFormatsToolTip.SetToolTip(
                                       graphingBothFileFormatsCheckArray[unitNumber], windowStringToDisplay );

            // The thick-lines box hangs 4 pixels under the file-format box.
            graphingUseThickLinesCheckArray[unitNumber] = new CheckBox();
            graphingUseThickLinesCheckArray[unitNumber].Text = "Use thick graphing lines";
            if(
               graphingUseThickLinesCheckArray[unitNumber] != null
               && graphingBothFileFormatsCheckArray[unitNumber] != null
               )
            {
                graphingUseThickLinesCheckArray[unitNumber].Location =
                    new System.Drawing.Point(
                    graphingBothFileFormatsCheckArray[unitNumber].Left,
                    graphingBothFileFormatsCheckArray[unitNumber].Bottom + 4
                    );
                graphingUseThickLinesCheckArray[unitNumber].BackColor = Color.Transparent;
            }
            graphingUseThickLinesCheckArray[unitNumber].Size = graphingBothFileFormatsCheckArray[unitNumber].Size;
            if( graphingUseThickLinesCheckArray[unitNumber] != null )
            {
                graphingUseThickLinesCheckArray[unitNumber].Tag = unitNumber;
                graphingUseThickLinesCheckArray[unitNumber].BackColor = Color.Transparent;
                graphingUseThickLinesCheckArray[unitNumber].Cursor = Cursors.Hand;
            }
            graphingUseThickLinesCheckArray[unitNumber].Click +=
                new System.EventHandler( this.QCOM_GraphingUseThickLinesChecked );
            graphingWindowArray[unitNumber].Controls.Add( graphingUseThickLinesCheckArray[unitNumber] );

            // The initial state comes from bit 32 of graphingFlags.
            if( (unitInfo.graphingFlags & 32) != 0 )
            {
                graphingUseThickLinesCheckArray[unitNumber].Checked = true;
            }
            else
            {
                graphingUseThickLinesCheckArray[unitNumber].Checked = false;
            }

            ToolTip graphingUseThickLinesToolTip = new ToolTip();
            graphingUseThickLinesToolTip.ShowAlways = true;
            graphingUseThickLinesToolTip.AutoPopDelay = 10000;
            graphingUseThickLinesToolTip.ToolTipTitle = "Use Thick Lines";
            windowStringToDisplay =
                "By default, the software plots the graphs using"
                + System.Environment.NewLine
                + "thin lines. Check to select a thick-line graph for"
                + System.Environment.NewLine
                + "transducer " + unitInfo.transducerSerialNumber
                + " on module " + unitInfo.moduleSerialNumber + "."
                ;
            graphingUseThickLinesToolTip.SetToolTip(
                                       graphingUseThickLinesCheckArray[unitNumber], windowStringToDisplay );

            // The superimpose box comes next in the column, 4 pixels lower.
            graphingSuperimposePressureTemperatureCheckArray[unitNumber] = new CheckBox();
            graphingSuperimposePressureTemperatureCheckArray[unitNumber].Text =
                "Superimpose Pressure / Temperature";
            if(
               graphingSuperimposePressureTemperatureCheckArray[unitNumber] != null
               && graphingUseThickLinesCheckArray[unitNumber] != null
               )
            {
                graphingSuperimposePressureTemperatureCheckArray[unitNumber].Location =
                    new System.Drawing.Point(
                    graphingUseThickLinesCheckArray[unitNumber].Left,
                    graphingUseThickLinesCheckArray[unitNumber].Bottom + 4
                    );
                graphingSuperimposePressureTemperatureCheckArray[unitNumber].BackColor = Color.Transparent;
            }
            graphingSuperimposePressureTemperatureCheckArray[unitNumber].Size = graphingUseThickLinesCheckArray[unitNumber].Size;
            if( graphingSuperimposePressureTemperatureCheckArray[unitNumber] != null )
            {
                graphingSuperimposePressureTemperatureCheckArray[unitNumber].Tag = unitNumber;
                graphingSuperimposePressureTemperatureCheckArray[unitNumber].BackColor = Color.Transparent;
                graphingSuperimposePressureTemperatureCheckArray[unitNumber].Cursor = Cursors.Hand;
            }
            graphingSuperimposePressureTemperatureCheckArray[unitNumber].Click +=
                new System.EventHandler( this.QCOM_GraphingSuperimposePressureTemperatureChecked );
            // Bit 128, the same bit that shows the current controls, disables superimposing
            // pressure and temperature. Whenever the current display starts on, this option starts
            // unavailable.
            if( (unitInfo.graphingFlags & 128) != 0 ) {
                graphingSuperimposePressureTemperatureCheckArray[unitNumber].Enabled = false;
            } else {
                graphingSuperimposePressureTemperatureCheckArray[unitNumber].Enabled = true;
            }
            graphingWindowArray[unitNumber].Controls.Add( graphingSuperimposePressureTemperatureCheckArray[unitNumber] );

            // The check comes from bit 64, independently of Enabled, so the box can start checked
            // yet disabled when bit 128 is also set.
            if( (unitInfo.graphingFlags & 64) != 0 )
            {
                graphingSuperimposePressureTemperatureCheckArray[unitNumber].Checked = true;
            }
            else
            {
                graphingSuperimposePressureTemperatureCheckArray[unitNumber].Checked = false;
            }

            ToolTip graphingSuperimposePressureTemperatureToolTip = new ToolTip();
            graphingSuperimposePressureTemperatureToolTip.ShowAlways = true;
            graphingSuperimposePressureTemperatureToolTip.AutoPopDelay = 10000;
            graphingSuperimposePressureTemperatureToolTip.ToolTipTitle = "Superimpose Pressure and Temperature";
            windowStringToDisplay =
                "Displays the overlapping graphs of both pressure and"
                + System.Environment.NewLine 
                + "temperature for transducer " + unitInfo.transducerSerialNumber
                + " on module " + unitInfo.moduleSerialNumber + "."
                ;
            graphingSuperimposePressureTemperatureToolTip.SetToolTip(
                                       graphingSuperimposePressureTemperatureCheckArray[unitNumber], windowStringToDisplay );

            // The last box in the column. Its caption embeds the first amperage units string.
            graphingDisplayAmperageDrawCheckArray[unitNumber] = new CheckBox();
            graphingDisplayAmperageDrawCheckArray[unitNumber].Text =
                "Display current draw (" + QCOM_AmperageUnitsStringArray[0] + ")";
            if(
               graphingDisplayAmperageDrawCheckArray[unitNumber] != null
               && graphingSuperimposePressureTemperatureCheckArray[unitNumber] != null
               )
            {
                graphingDisplayAmperageDrawCheckArray[unitNumber].Location =
                    new System.Drawing.Point(
                    graphingSuperimposePressureTemperatureCheckArray[unitNumber].Left,
                    graphingSuperimposePressureTemperatureCheckArray[unitNumber].Bottom + 4
                    );
                graphingDisplayAmperageDrawCheckArray[unitNumber].BackColor = Color.Transparent;
            }
            graphingDisplayAmperageDrawCheckArray[unitNumber].Size =
                graphingSuperimposePressureTemperatureCheckArray[unitNumber].Size;
            if( graphingDisplayAmperageDrawCheckArray[unitNumber] != null )
            {
                graphingDisplayAmperageDrawCheckArray[unitNumber].Tag = unitNumber;
                graphingDisplayAmperageDrawCheckArray[unitNumber].BackColor = Color.Transparent;
                graphingDisplayAmperageDrawCheckArray[unitNumber].Cursor = Cursors.Hand;
            }
            graphingDisplayAmperageDrawCheckArray[unitNumber].Click +=
                new System.EventHandler( this.QCOM_GraphingDisplayAmperageDrawChecked );
            graphingWindowArray[unitNumber].Controls.Add( graphingDisplayAmperageDrawCheckArray[unitNumber] );
            
            // Bit 128 again, so this box starts checked exactly when the current controls start
            // visible and superimposing starts disabled.
            if( (unitInfo.graphingFlags & 128) != 0 )
            {
                graphingDisplayAmperageDrawCheckArray[unitNumber].Checked = true;
            }
            else
            {
                graphingDisplayAmperageDrawCheckArray[unitNumber].Checked = false;
            }

            ToolTip graphingDisplayAmperageDrawToolTip = new ToolTip();
            graphingDisplayAmperageDrawToolTip.ShowAlways = true;
            graphingDisplayAmperageDrawToolTip.AutoPopDelay = 10000;
            graphingDisplayAmperageDrawToolTip.ToolTipTitle = "Display Current Draw";
            windowStringToDisplay =
                "Displays the graph and values for the current in " + QCOM_AmperageUnitsStringArray[0]
                + System.Environment.NewLine 
                + "being drawn by transducer " + unitInfo.transducerSerialNumber
                + " on module " + unitInfo.moduleSerialNumber + "."
                ;
            graphingDisplayAmperageDrawToolTip.SetToolTip(
                                       graphingDisplayAmperageDrawCheckArray[unitNumber], windowStringToDisplay );

            // The part number label sits at x 10 (the current caption's Left) and y at the form's
            // Bottom minus 86, which is 512 with Top at 0. It is 440 by 46 at 32 points.
            graphingWindowXHRLabel = new Label();
            graphingWindowXHRLabel.Text = unitInfo.transducerPartNumber;
            graphingWindowXHRLabel.Location = new System.Drawing.Point( 
                                                        graphingWindowXYGridLabel.Left, graphingWindowArray[unitNumber].Bottom - 86
                                                        );
            graphingWindowXHRLabel.Size = new System.Drawing.Size(440, 46);
            graphingWindowXHRLabel.Font = new Font(FontFamily.GenericSansSerif, 32f, FontStyle.Bold);
            graphingWindowXHRLabel.BackColor = Color.Transparent;
            graphingWindowXHRLabel.TextAlign = ContentAlignment.MiddleLeft;
            graphingWindowArray[unitNumber].Controls.Add( graphingWindowXHRLabel );

            // This local is reused one last time; the part number label stays reachable through
            // graphingTransducerPartNumberLabelArray.
            graphingTransducerPartNumberLabelArray[unitNumber] = graphingWindowXHRLabel;

            ToolTip graphingTransducerPartNumberToolTip = new ToolTip();
            graphingTransducerPartNumberToolTip.ShowAlways = true;
            graphingTransducerPartNumberToolTip.AutoPopDelay = 10000;
            graphingTransducerPartNumberToolTip.ToolTipTitle = "Transducer Part Number";
            windowStringToDisplay =
                "Displays the part number for"
                + System.Environment.NewLine
                + "transducer " + unitInfo.transducerSerialNumber
                + " on module " + unitInfo.moduleSerialNumber + "."
                ;
            graphingTransducerPartNumberToolTip.SetToolTip(
                                       graphingTransducerPartNumberLabelArray[unitNumber], windowStringToDisplay );
           
            // The serial label follows at the part number label's Right of 450 plus 2, with the
            // same height, as "S/N " plus the transducer serial number.
            graphingWindowYVRLabel = new Label();
            graphingWindowYVRLabel.Text = "S/N " + unitInfo.transducerSerialNumber;
            graphingWindowYVRLabel.Location = new System.Drawing.Point(
                                                    graphingWindowXHRLabel.Right + 2,
                                                    graphingWindowXHRLabel.Top
                                                    );
            graphingWindowYVRLabel.Size = new System.Drawing.Size(
                                                260,
                                                graphingWindowXHRLabel.Height);
            graphingWindowYVRLabel.Font = new Font(FontFamily.GenericSansSerif, 32f, FontStyle.Bold);
            graphingWindowYVRLabel.BackColor = Color.Transparent;
            graphingWindowYVRLabel.TextAlign = ContentAlignment.MiddleLeft;
            graphingWindowArray[unitNumber].Controls.Add( graphingWindowYVRLabel );

            graphingTransducerSerialNumberLabelArray[unitNumber] = graphingWindowYVRLabel;

            ToolTip graphingTransducerSerialNumberLabelToolTip = new ToolTip();
            graphingTransducerSerialNumberLabelToolTip.ShowAlways = true;
            graphingTransducerSerialNumberLabelToolTip.AutoPopDelay = 10000;
            graphingTransducerSerialNumberLabelToolTip.ToolTipTitle = "Transducer Serial Number";
            // This tooltip names only the module, since the label itself already shows the
            // transducer serial.
            windowStringToDisplay =
                "Displays the serial number for the"
                + System.Environment.NewLine
                + "transducer attached to module " + unitInfo.moduleSerialNumber + "."
                ;
            graphingTransducerSerialNumberLabelToolTip.SetToolTip(
                                       graphingTransducerSerialNumberLabelArray[unitNumber], windowStringToDisplay );

            // The Close button goes at the form's Right minus 100 and Bottom minus 70, which is
            // (900, 528) with the form at (0, 0). These use the form's outer edges, not its client
            // size.
            closeWindowButton = new Button();
            closeWindowButton.Text = "Close";
            closeWindowButton.Location =
                    new System.Drawing.Point(
                    graphingWindowArray[unitNumber].Right - 100,
                    graphingWindowArray[unitNumber].Bottom - 70
                    );
            closeWindowButton.Size = new System.Drawing.Size(75, 25);
            // If the window is shown modally, clicking sets its DialogResult to OK and closes it.
            // In every case the Click also runs QCOM_GraphingCloseWindow.
            closeWindowButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            if( closeWindowButton != null )
            {
                closeWindowButton.Tag = unitNumber;
                closeWindowButton.BackgroundImage = sandBackground;
                closeWindowButton.BackColor = Color.Transparent;
                closeWindowButton.Cursor = Cursors.Hand;
            }
            closeWindowButton.Click += new System.EventHandler( this.QCOM_GraphingCloseWindow );
            // The FormClosing handler is attached to this new form only, so each build wires it
            // once. It receives the closing form as sender, and its Tag holds the unit number.
            graphingWindowArray[unitNumber].FormClosing += new System.Windows.Forms.FormClosingEventHandler( this.QCOM_GraphingClosingWindow );
            graphingWindowArray[unitNumber].Controls.Add( closeWindowButton );

            ToolTip closeWindowButtonToolTip = new ToolTip();
            closeWindowButtonToolTip.ShowAlways = true;
            closeWindowButtonToolTip.AutoPopDelay = 10000;
            closeWindowButtonToolTip.ToolTipTitle = "Close Graphing Window";
            windowStringToDisplay =
                "Closes the graphing window only for"
                + System.Environment.NewLine
                + "transducer " + unitInfo.transducerSerialNumber
                + " on module " + unitInfo.moduleSerialNumber + "."
                ;
            closeWindowButtonToolTip.SetToolTip(
                                       closeWindowButton, windowStringToDisplay );

            // Making the Close button both AcceptButton and CancelButton means Enter and Escape in
            // this window both act as a click on it.
            graphingWindowArray[unitNumber].AcceptButton = closeWindowButton;
            graphingWindowArray[unitNumber].CancelButton = closeWindowButton;
            // Everything is built but the window stays hidden, so calling this method shows
            // nothing on screen.
            graphingWindowArray[unitNumber].Hide();
        }

        // Runs for null and non-null units alike, under the same logging condition as the entry
        // line.
        QCOM_RecordEvent(
            Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled,
            "{0} concluded", new Object[] { traceInfo } );

        return;
    }

}
