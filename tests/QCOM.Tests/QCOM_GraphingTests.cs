/*
 * Drives the first unit's graphing tab and checks its picture pixel by pixel, along with the
 * boundary checks and unit conversions behind it. Each test either starts the program on module
 * QM1001 in a fresh temporary config folder or uses an unstarted instance. It reaches private
 * fields and handlers through QCOM_Access and calls timer and click handlers directly instead of
 * waiting for real events. Module1's current pressure and temperature units are shared static
 * state, so the values in force when the test instance is built are saved and put back in Dispose.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

public class QCOM_GraphingTests : IDisposable
{
	/// <summary>
	/// A new folder name for each test instance, so tests never share config or files.
	/// </summary>
	readonly string configHome = Path.Combine(Path.GetTempPath(), "QCOM-Tests-" + Guid.NewGuid().ToString("N"));
	/// <summary>
	/// Captured when each test's instance is built; Dispose writes them back, so later tests see
	/// the units they started with.
	/// </summary>
	readonly int pressureUnits = Module1.QCOM_CurrentPressureUnits;
	readonly int temperatureUnits = Module1.QCOM_CurrentTemperatureUnits;

	//	the rows of the graph's column x that hold the color
	static int[] RowsOf(Bitmap graph, int x, Color color)
	{
		return Enumerable.Range(0, graph.Height).Where(y => graph.GetPixel(x, y).ToArgb() == color.ToArgb()).ToArray();
	}

	/// <summary>
	/// Counts the columns holding at least one pixel of exactly this color; zero means that trace
	/// is not drawn at all. The comparison uses ToArgb, so alpha must match too.
	/// </summary>
	static int ColumnsWith(Bitmap graph, Color color)
	{
		return Enumerable.Range(0, graph.Width).Count(x => RowsOf(graph, x, color).Length != 0);
	}

	[Fact]
	public void EachSamplePlotsPressureTemperatureAndChosenCurrentOneStepFurtherUntilTheGraphIsCleared()
	{
		QCOM_GUIClass gui = QCOM_Access.Started("QM1001", configHome);
		UnitInfo unit = QCOM_Access.Field<UnitInfo[]>(gui, "QCOM_UnitInfoArray")[0];
		PictureBox graphBox = QCOM_Access.Field<PictureBox[]>(gui, "graphingPictureBoxArray")[0];
		Button saveGraphButton = QCOM_Access.Field<Button[]>(gui, "graphingSaveGraphButtonArray")[0];
		// Before any sampling nothing is drawn and there is nothing to save.
		Assert.Equal(0, ColumnsWith((Bitmap) graphBox.Image, Color.Blue));
		Assert.False(saveGraphButton.Enabled);

		QCOM_Access.Call(gui, "QCOM_StartSamplingUnit", unit);
		for (int sample = 0; sample < 5; sample++)
			QCOM_Access.Call(gui, "QCOM_SamplingTimerElapsed", null, EventArgs.Empty);

		Bitmap graph = (Bitmap) graphBox.Image;
		Assert.Equal(8, unit.graphingLeft);
		Assert.Equal(9, ColumnsWith(graph, Color.Blue));
		Assert.Equal(9, ColumnsWith(graph, Color.Green));
		Assert.Equal(0, ColumnsWith(graph, Color.DeepPink));
		// The pressure trace is scaled so that 30000 psi reaches the top of its area. With bottom
		// 200, size 100 and 15000 psi, the point lands on row 200 - 50 = 150. The temperature row
		// below uses 200 °C full scale in the same way.
		int pressureRow = (int) Math.Round(unit.graphingPressureBottom - (unit.pressureValuePSI * unit.graphingPressureGraphSize / 30000.0));
		Assert.Contains(pressureRow, RowsOf(graph, 8, Color.Blue));
		int temperatureRow = (int) Math.Round(unit.graphingTemperatureBottom - (unit.temperatureValueCelsius * unit.graphingTemperatureGraphSize / 200.0));
		Assert.Contains(temperatureRow, RowsOf(graph, 8, Color.Green));
		Assert.Equal(String.Format("{0:F3}", unit.temperatureValueCelsius), QCOM_Access.Field<Label[]>(gui, "graphingTemperatureValueLabelArray")[0].Text);
		Assert.True(saveGraphButton.Enabled);

		CheckBox currentDrawCheck = QCOM_Access.Field<CheckBox[]>(gui, "graphingDisplayAmperageDrawCheckArray")[0];
		currentDrawCheck.Checked = true;
		// Setting Checked does not run the handler here, so it is called by hand; switching to the
		// current trace clears the pressure trace from the picture.
		QCOM_Access.Call(gui, "QCOM_GraphingDisplayAmperageDrawChecked", currentDrawCheck, EventArgs.Empty);
		Assert.Equal(0, ColumnsWith((Bitmap) graphBox.Image, Color.Blue));
		// After the switch the next sample is drawn at column 0, with current scaled against 20
		// full scale.
		QCOM_Access.Call(gui, "QCOM_SamplingTimerElapsed", null, EventArgs.Empty);
		int currentRow = (int) Math.Round(unit.graphingAmperageBottom - (unit.transducerAmperage * unit.graphingAmperageGraphSize / 20.0));
		Assert.Contains(currentRow, RowsOf((Bitmap) graphBox.Image, 0, Color.DeepPink));

		// Clearing removes every trace and disables saving again.
		QCOM_Access.Call(gui, "QCOM_GraphingClearGraphButtonClicked", QCOM_Access.Field<Button[]>(gui, "graphingClearGraphButtonArray")[0], EventArgs.Empty);
		Assert.Equal(0, ColumnsWith((Bitmap) graphBox.Image, Color.Blue));
		Assert.Equal(0, ColumnsWith((Bitmap) graphBox.Image, Color.DeepPink));
		Assert.False(saveGraphButton.Enabled);
		gui.Close();
	}

	[Fact]
	public void ABoundaryTypedInTheUnitsShownIsKeptInPSIAndABoundaryLeftAsShownStaysAsItWas()
	{
		QCOM_GUIClass gui = QCOM_Access.Started("QM1001", configHome);
		UnitInfo unit = QCOM_Access.Field<UnitInfo[]>(gui, "QCOM_UnitInfoArray")[0];
		TextBox lowBox = QCOM_Access.Field<TextBox[]>(gui, "graphingPressureLowBoundaryBoxArray")[0];
		TextBox highBox = QCOM_Access.Field<TextBox[]>(gui, "graphingPressureHighBoundaryBoxArray")[0];
		CancelEventArgs validating = new CancelEventArgs();

		// In units 4 a value is shown as psi times 6.89475729, so 6000 typed is kept as about
		// 870.226 psi and redisplayed with four decimals.
		Module1.QCOM_CurrentPressureUnits = 4;
		QCOM_Access.Call(gui, "QCOM_GraphingReflectBoundaryValues", unit);
		lowBox.Text = "6000";
		QCOM_Access.Call(gui, "QCOM_GraphingValidatePressureLowBoundaryValue", lowBox, validating);
		Assert.False(validating.Cancel);
		Assert.Equal(6000.0 / 6.89475729, unit.graphingPressureLowBoundaryPSI, 6);
		Assert.Equal("6000.0000", lowBox.Text);

		//	30000 psi shown in mmHg does not convert back to exactly 30000 psi
		Module1.QCOM_CurrentPressureUnits = 6;
		QCOM_Access.Call(gui, "QCOM_GraphingReflectBoundaryValues", unit);
		// The high box still shows the converted 30000 psi untouched, and validating it keeps the
		// stored 30000 exactly rather than converting the rounded text back. The same
		// CancelEventArgs is reused, so Cancel must still be false from the first check.
		QCOM_Access.Call(gui, "QCOM_GraphingValidatePressureHighBoundaryValue", highBox, validating);
		Assert.False(validating.Cancel);
		Assert.Equal(30000.0, unit.graphingPressureHighBoundaryPSI);
		gui.Close();
	}

	[Theory]
	[InlineData(0u, 990.0, 1040.0, true)]
	[InlineData(0u, -0.1, 1040.0, false)]
	[InlineData(0u, 990.0, 30000.1, false)]
	[InlineData(0u, 1040.0, 990.0, false)]
	public void BoundariesLieWithinTheRangeAllowedWithTheLowBelowTheHigh(uint valueType, double lowBoundary, double highBoundary, bool valid)
	{
		// Value type 0 is pressure in psi: both boundaries must lie from 0 to 30000, and the low
		// must lie below the high.
		Assert.Equal(valid, (bool) QCOM_Access.Call(QCOM_Access.Unstarted(), "QCOM_GraphingBoundaryValuesAreValid", valueType, lowBoundary, highBoundary));
	}

	[Theory]
	[InlineData(4, 0, 0u, 1000.0, 6894.75729)]
	[InlineData(0, 1, 1u, 100.0, 212.0)]
	[InlineData(0, 2, 1u, -40.0, 233.15)]
	[InlineData(0, 3, 1u, 0.0, 491.67)]
	[InlineData(4, 1, 2u, 8.5, 8.5)]
	public void ValuesAreShownInTheCurrentUnitsAndTypedValuesAreTakenBackFromThem(int pressureUnits, int temperatureUnits, uint valueType, double value, double shownValue)
	{
		QCOM_GUIClass gui = QCOM_Access.Unstarted();
		Module1.QCOM_CurrentPressureUnits = pressureUnits;
		Module1.QCOM_CurrentTemperatureUnits = temperatureUnits;

		// The temperature rows check Fahrenheit, Kelvin and Rankine: 100 °C is 212, -40 °C is
		// 233.15, and 0 °C is 491.67. Value type 2 passes through unchanged. Each value is
		// converted out and back and compared to five decimal places.
		Assert.Equal(shownValue, (double) QCOM_Access.Call(gui, "QCOM_GraphingConvertToCurrentUnits", value, valueType), 5);
		Assert.Equal(value, (double) QCOM_Access.Call(gui, "QCOM_GraphingConvertFromCurrentUnits", shownValue, valueType), 5);
	}

	public void Dispose()
	{
		Module1.QCOM_CurrentPressureUnits = pressureUnits;
		Module1.QCOM_CurrentTemperatureUnits = temperatureUnits;
		// Some tests may leave no folder behind, so deletion is checked first.
		if (Directory.Exists(configHome))
			Directory.Delete(configHome, true);
	}
}
