/*
 * Holds the named flag bits and limits that QCOM_GUIClass shares across its partial files. Each
 * data log option and each log point is a single distinct bit, so a setting combines them with |
 * and a test masks with &, as the graphing code does with the exists bit. The last two point
 * constants are the only masks that hold more than one bit.
 */
using System;
using System.Windows.Forms;

//----------------------------------------------------------------------------
// Flag values, with the values that the other files use as plain numbers
//----------------------------------------------------------------------------
public enum UnitInfoFlagBits : uint
{
	/// <summary>
	/// This is the same bit as QCOM_UNIT_EXISTS, the bit the graphing routines test in unit.flags.
	/// </summary>
	UNIT_DETECTED          = 0x00000001,
	ACQUIRING_CONTINUOUSLY = 0x10000000
}

public enum GeneralInfoFlagBits : uint
{
	USER_INTERFACE_ACTIVE = 0x00000010
}

public enum DisplayButtonState : uint
{
	UPDATE_TO_ENABLE = 0x007F007F
}

public enum InfoAlertType : uint
{
	INFORM_GENERAL = 0
}

public enum PdfFileTypes : uint
{
	PDF_FILE_TYPE = 32
}

public enum QCOM_TestSelectionBits : uint
{
	DISPLAY_DETAILED_RESULTS = 0x00001000
}

public enum DeviceQueryReplyBytes : uint
{
	I2C_REPLY_COUNT = 4
}

public partial class QCOM_GUIClass : Form
{
	/// <summary>
	/// The graphing check box and boundary box handlers compare a Tag unit number with &lt;= before
	/// indexing QCOM_UnitInfoArray, so 20 is looked up and 21 gets no unit.
	/// </summary>
	private const uint   QCOM_MAX_UNIT_NUM              = 20;
	/// <summary>
	/// QCOM_GraphingValidateBoundaryValue tests this same bit as the plain number 1.
	/// </summary>
	private const uint   QCOM_UNIT_EXISTS               = 0x00000001;
	private const double QCOM_TIMEBASE_PERIOD_FOR_CALC  = 0.0016763806343078613;

	//	data log flags (UnitInfo.dataLogFlags)
	private const uint QCOM_DATA_LOG_AUTO_SAVE                 = 0x00000020;
	private const uint QCOM_DATA_LOG_APPEND_FILES              = 0x00000040;
	private const uint QCOM_DATA_LOG_SAVE_BOTH_FORMATS         = 0x00000100;
	private const uint QCOM_DATA_LOG_EMBED_CAPTIONS            = 0x00000200;
	private const uint QCOM_DATA_LOG_PREPEND_NUMBERS           = 0x00001000;
	private const uint QCOM_DATA_LOG_DISPLAY_CAPTIONS          = 0x00002000;
	private const uint QCOM_DATA_LOG_DISPLAY_WRAP              = 0x00004000;
	private const uint QCOM_DATA_LOG_DISPLAY_SUMMARY           = 0x00008000;
	private const uint QCOM_DATA_LOG_COUNTS_IN_HEX             = 0x00010000;
	private const uint QCOM_DATA_LOG_MILLISECONDS              = 0x00040000;
	private const uint QCOM_DATA_LOG_INSERT_COMMENT_TIMESTAMP  = 0x00080000;
	private const uint QCOM_DATA_LOG_SAVE_IMMEDIATELY          = 0x00100000;

	//	data log points (UnitInfo.dataLogPoints)
	private const uint QCOM_LOG_PRESSURE_COUNT            = 0x00000001;
	private const uint QCOM_LOG_PRESSURE_DEFAULT          = 0x00000002;
	private const uint QCOM_LOG_PRESSURE_ALTERNATE        = 0x00000004;
	private const uint QCOM_LOG_PRESSURE_TO_FREQUENCY     = 0x00000008;
	private const uint QCOM_LOG_TEMPERATURE_COUNT         = 0x00000010;
	private const uint QCOM_LOG_TEMPERATURE_DEFAULT       = 0x00000020;
	private const uint QCOM_LOG_TEMPERATURE_ALTERNATE     = 0x00000040;
	private const uint QCOM_LOG_TEMPERATURE_TO_FREQUENCY  = 0x00000080;
	private const uint QCOM_LOG_DATE                      = 0x00000100;
	private const uint QCOM_LOG_TIME                      = 0x00000200;
	private const uint QCOM_LOG_VOLTAGE                   = 0x00001000;
	private const uint QCOM_LOG_AMPERAGE                  = 0x00002000;
	/// <summary>
	/// This is the OR of all twelve single point bits above: 0x00F for pressure, 0x0F0 for
	/// temperature, 0x300 for date and time, and 0x3000 for voltage and amperage.
	/// </summary>
	private const uint QCOM_LOG_ALL_POINTS                = 0x000033FF;
	/// <summary>
	/// 0x322 = 0x002 + 0x020 + 0x100 + 0x200, which is default pressure, default temperature, date
	/// and time.
	/// </summary>
	private const uint QCOM_LOG_DEFAULT_POINTS            = 0x00000322;
}
