/*
 * Holds the program's shared state as static fields that the GUI code reads and writes directly:
 * the logging and message switches, the unit count, the decimal precision, the sampling interval
 * with the index of its units, and the default, alternate, current and former pressure and
 * temperature units. Next to them are small C-style helpers for character tests, unmanaged memory
 * and the tick count.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

//----------------------------------------------------------------------------
// Module1 holds the program's globals and the C runtime helpers that the
// program calls; the module's device library (the QD_* members) is in stubs/
//----------------------------------------------------------------------------
public static partial class Module1
{
	public static bool   QCOM_EventLogBasicEnabled;
	public static bool   QCOM_EventLogVerboseEnabled;
	public static bool   QCOM_EventLogDetailedEnabled;
	public static bool   QCOM_EventLogTestEnabled;
	public static bool   QCOM_BasicMessagesEnabled;
	public static bool   QCOM_VerboseMessagesEnabled;
	public static bool   QCOM_DetailedMessagesEnabled;
	public static bool   QCOM_ErrorMessagesEnabled;
	public static bool   QCOM_ExpMessagesEnabled;
	public static bool   QCOM_StackTracesEnabled;
	public static bool   QCOM_ExperimentsEnabled;
	public static bool   QCOM_HaltOperationsOnErrors;
	public static bool   QCOM_SendEmailErrorMessagesEnabled;
	public static bool   QCOM_SendTextErrorMessagesEnabled;
	public static bool   QCOM_ProgramIntervalEnabled;
	public static bool   QCOM_CommandLineOnly;

	public static uint   QCOM_CurrentNumberOfUnits;
	public static uint   QCOM_ModalKeyStroke;
	/// <summary>
	/// Number of decimal places shown; the readout's precision control accepts 0 through 7.
	/// </summary>
	public static uint   QCOM_CurrentPrecision = 3;
	/// <summary>
	/// With the interval units offset at its default of 0 (milliseconds), this gives one sample per
	/// second.
	/// </summary>
	public static uint   QCOM_CurrentSamplingInterval = 1000;
	public static uint   QCOM_CurrentIntervalUnitsOffset;
	public static uint   QCOM_CurrentExperimentNumber;
	public static uint   QCOM_TestLoopCount = 1;
	public static uint   QCOM_BuildNumber;
	public static uint   QCOM_StartTime;

	public static int    QCOM_DefaultPressureUnits;
	public static int    QCOM_DefaultTemperatureUnits;
	public static int    QCOM_AlternatePressureUnits;
	public static int    QCOM_AlternateTemperatureUnits;
	public static int    QCOM_CurrentPressureUnits;
	public static int    QCOM_CurrentTemperatureUnits;
	public static int    QCOM_FormerPressureUnits;
	public static int    QCOM_FormerTemperatureUnits;

	/// <summary>
	/// Widens to ulong so that numerator × 100 cannot overflow, and returns 0 for a zero
	/// denominator; for example, 3 of 4 gives 300 / 4 = 75.
	/// </summary>
	public static int QCOM_CalculatePercentage(uint numerator, uint denominator)
	{
		if (denominator == 0)
			return 0;
		return (int)(((ulong)numerator * 100UL) / denominator);
	}

	// Appends a caption to the caption line of a data log file, centered in a column
	// wide enough for the value it heads
	public static void QCOM_FormatFileCaptionText(string caption, double value, int precision, StringBuilder fileBuilder)
	{
		string valueString = value.ToString("F" + precision);

		// Adds one space on each side until the caption is at least as wide as the value; caption
		// "P" over 12.345 at precision 3 (six characters) grows to 3, then 5, then 7 characters.
		while (caption.Length < valueString.Length)
			caption = " " + caption + " ";
		fileBuilder.Append(' ', 2);
		fileBuilder.Append(caption);
	}

	//------------------------------------------------------------------------
	// C runtime helpers
	//------------------------------------------------------------------------
	public static int toupper(int c)
	{
		// Handles ASCII only; each lower-case letter is 0x20 above its capital.
		return ((c >= 'a') && (c <= 'z')) ? (c - 0x20) : c;
	}

	public static int isdigit(int c)
	{
		return ((c >= '0') && (c <= '9')) ? 1 : 0;
	}

	/// <summary>
	/// The block comes from the unmanaged heap and has to be released with free.
	/// </summary>
	public static unsafe void *malloc(uint size)
	{
		return (void *) Marshal.AllocHGlobal((int) size);
	}

	public static unsafe void free(void *memory)
	{
		Marshal.FreeHGlobal((IntPtr) memory);
	}

	public static uint GetTickCount()
	{
		// Environment.TickCount is a signed millisecond count; the cast keeps it counting upward
		// modulo 2^32 instead of going negative.
		return (uint) Environment.TickCount;
	}
}

public static class QCOM_DLL
{
	public const uint QCOM_MaximumUnitCount = 21;
}
