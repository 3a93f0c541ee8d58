/*
 * Drives the readout's sampling by calling the sampling-timer handler directly, so each call is
 * exactly one interval and no real timer has to fire. Each test starts the form on named modules
 * with its own temporary config folder, reads private controls and unit records back through
 * QCOM_Access, and compares their text with values worked out from the same readings. The interval
 * test writes the static Module1 settings, which outlive a single form, so Dispose puts them back
 * before the next test runs.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

public class QCOM_SamplingTests : IDisposable
{
	/// <summary>
	/// A new folder per test instance keeps config files and event logs from one test out of the
	/// next; Dispose deletes it.
	/// </summary>
	readonly string configHome = Path.Combine(Path.GetTempPath(), "QCOM-Tests-" + Guid.NewGuid().ToString("N"));

	//	one sampling interval
	static void Sample(QCOM_GUIClass gui)
	{
		QCOM_Access.Call(gui, "QCOM_SamplingTimerElapsed", null, EventArgs.Empty);
	}

	[Fact]
	public unsafe void SamplingAUnitShowsTheValuesComputedFromTheStandInCountsAndLeavesTheOtherIdle()
	{
		QCOM_GUIClass gui = QCOM_Access.Started("QM1001,QM1002", configHome);
		Button[] samplingButtons = QCOM_Access.Field<Button[]>(gui, "readoutStartStopSamplingButtonArray");

		// Only the first unit's button is clicked, so the second unit must stay idle; the last two
		// assertions check that.
		QCOM_Access.Call(gui, "QCOM_ReadoutUnitStartStopSamplingButtonClicked", samplingButtons[0], EventArgs.Empty);
		Sample(gui);

		UnitInfo unit = QCOM_Access.Field<UnitInfo[]>(gui, "QCOM_UnitInfoArray")[0];
		double pressurePSI, temperatureCelsius;
		// The expected text is recomputed from the counts the unit stored during the sample, so
		// the test holds whatever those counts are; a nonzero return fails the test before any
		// comparison.
		Assert.Equal(0u, Module1.QD_CalculatePressureAndTemperature(unit.unitHandle, unit.pressureCount, unit.temperatureCount, out pressurePSI, out temperatureCelsius));
		TextBox[] pressureBoxes = QCOM_Access.Field<TextBox[]>(gui, "readoutPressureBoxArray");
		Assert.Equal(String.Format("{0:F3}", pressurePSI), pressureBoxes[0].Text);
		Assert.Equal(String.Format("{0:F3}", temperatureCelsius), QCOM_Access.Field<TextBox[]>(gui, "readoutTemperatureBoxArray")[0].Text);
		Assert.Equal("Stop Sampling", samplingButtons[0].Text);
		Assert.Equal("", pressureBoxes[1].Text);
		Assert.Equal("Start Sampling", samplingButtons[1].Text);
		gui.Close();
	}

	[Fact]
	public void TheReadoutShowsAlternateUnitsCountsAndDefaultUnitsOfTheSameReadings()
	{
		QCOM_GUIClass gui = QCOM_Access.Started("QM1001", configHome);
		UnitInfo unit = QCOM_Access.Field<UnitInfo[]>(gui, "QCOM_UnitInfoArray")[0];
		TextBox pressureBox = QCOM_Access.Field<TextBox[]>(gui, "readoutPressureBoxArray")[0];
		TextBox temperatureBox = QCOM_Access.Field<TextBox[]>(gui, "readoutTemperatureBoxArray")[0];
		Label pressureUnitsLabel = QCOM_Access.Field<Label[]>(gui, "readoutPressureUnitsLabelArray")[0];
		QCOM_Access.Call(gui, "QCOM_StartSamplingUnit", unit);

		QCOM_Access.Call(gui, "QCOM_ReadoutDisplayAlternateUnits");
		Sample(gui);
		// kPa is psi × 6.89475729, so a reading of 100 psi would show as 689.476.
		Assert.Equal(String.Format("{0:F3}", unit.pressureValuePSI * 6.89475729), pressureBox.Text);
		// Fahrenheit is Celsius × 9 / 5 + 32, so 25 °C would show as 77.000.
		Assert.Equal(String.Format("{0:F3}", ((unit.temperatureValueCelsius * 9.0) / 5.0) + 32.0), temperatureBox.Text);
		Assert.Equal("kPa", pressureUnitsLabel.Text);

		QCOM_Access.Call(gui, "QCOM_ReadoutCountsSelected");
		Sample(gui);
		// In counts mode the boxes show the raw integers with no decimals, and the units label
		// reads "Counts".
		Assert.Equal(String.Format("{0:D}", unit.pressureCount), pressureBox.Text);
		Assert.Equal(String.Format("{0:D}", unit.temperatureCount), temperatureBox.Text);
		Assert.Equal("Counts", pressureUnitsLabel.Text);

		QCOM_Access.Call(gui, "QCOM_ReadoutDisplayDefaultUnits");
		Sample(gui);
		// Going back to default units shows the stored psi and Celsius values themselves, three
		// decimals each.
		Assert.Equal(String.Format("{0:F3}", unit.pressureValuePSI), pressureBox.Text);
		Assert.Equal(String.Format("{0:F3}", unit.temperatureValueCelsius), temperatureBox.Text);
		Assert.Equal("psi", pressureUnitsLabel.Text);
		gui.Close();
	}

	[Fact]
	public void AnIntervalOutOfTheRangeOfNewUnitsIsBroughtToTheNearestEnd()
	{
		QCOM_GUIClass gui = QCOM_Access.Started("QM1001", configHome);
		TextBox intervalBox = QCOM_Access.Field<TextBox>(gui, "readoutSamplingIntervalBox");
		Timer samplingTimer = QCOM_Access.Field<Timer>(gui, "samplingTimer");
		// The form starts with an interval of 1000, which the offset change below must clamp.
		Assert.Equal("1000", intervalBox.Text);

		//	as the Hours radio button does, before it clears the graphs
		Module1.QCOM_CurrentIntervalUnitsOffset = 3;
		// With offset 3 the allowed range is 1 to 24, so 1000 is clamped down to 24, and the timer
		// gets 24 × 3,600,000 = 86,400,000 ms.
		QCOM_Access.Call(gui, "QCOM_UpdateGlobalObjects", 0x007F007Fu);
		Assert.Equal("24", intervalBox.Text);
		Assert.Equal("(1 - 24)", QCOM_Access.Field<Label>(gui, "readoutIntervalRangeLabel").Text);
		Assert.Equal(24 * 3600000, samplingTimer.Interval);

		Module1.QCOM_CurrentIntervalUnitsOffset = 0;
		// With offset 0 the value 24 falls below the new lower end, so it rises to 100 and the
		// timer runs every 100 ms.
		QCOM_Access.Call(gui, "QCOM_UpdateGlobalObjects", 0x007F007Fu);
		Assert.Equal("100", intervalBox.Text);
		Assert.Equal(100, samplingTimer.Interval);
		gui.Close();
	}

	[Fact]
	public void ATimeLimitTypedButNotYetTakenLeavesTheSamplingToTheLimitTaken()
	{
		QCOM_GUIClass gui = QCOM_Access.Started("QM1001", configHome);
		TextBox limitBox = QCOM_Access.Field<TextBox>(gui, "readoutLimitSamplingTimeBox");
		QCOM_Access.Call(gui, "QCOM_ReadoutLimitSamplingTimeChecked", null, EventArgs.Empty);
		QCOM_Access.Call(gui, "QCOM_StartStopSamplingAll");

		// The box is changed without being validated, so the limit in force stays at the 60
		// minutes taken earlier.
		limitBox.Text = "0";
		QCOM_Access.Call(gui, "QCOM_ReadoutSamplingTimeElapsed", null, EventArgs.Empty);
		// After the tick the label still counts from 60 minutes and the unit keeps sampling; a
		// limit of 0 would have stopped it.
		Assert.Equal("(60 minutes remaining)", QCOM_Access.Field<Label>(gui, "readoutLimitSamplingTimeMinutesRemainingLabel").Text);
		Assert.Equal("Stop Sampling", QCOM_Access.Field<Button[]>(gui, "readoutStartStopSamplingButtonArray")[0].Text);
		// The box is set back to the value in force before the form closes.
		limitBox.Text = "60";
		gui.Close();
	}

	public void Dispose()
	{
		// These statics are shared by every form in the process, so the defaults of offset 0 and a
		// 1000 interval are put back for the next test.
		Module1.QCOM_CurrentIntervalUnitsOffset = 0;
		Module1.QCOM_CurrentSamplingInterval = 1000;
		Directory.Delete(configHome, true);
	}
}
