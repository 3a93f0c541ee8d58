/*
 * Plain data holders for per-unit module and transducer state, program-wide settings and paths,
 * e-mail fields, and logging and testing statistics. The classes have only public fields and no
 * methods or constructors, so every reference field starts null and every number zero until other
 * code fills it in. UnitInfo ties the others together: it holds one LoggingStatsInfo and one
 * TestingStatsInfo by reference, plus unmanaged pointers, one of them to a _CoefficientDataFormat.
 * That struct has a fixed, unpadded layout, so each of its fields sits at a known byte offset.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

/// <summary>
/// Each item is kept both as one string and as a string array. Nothing in the class keeps the two
/// forms in step, so code that writes one form must also update the other if both are read.
/// </summary>
public class EmailInfo
{
        public string   toAddress;
        public string[] toAddressArray;
        public string   fromAddress;
        public string[] fromAddressArray;
        public string   ccAddress;
        public string[] ccAddressArray;
        public string   replyAddress;
        public string[] replyAddressArray;
        public string   messageString;
        public string[] messageStringArray;
        public string   subjectString;
        public string[] subjectStringArray;
        public string   attachment;
        public string[] attachmentArray;
};

/// <summary>
/// The flag and bitmap words are 32-bit uints, so each can carry at most 32 independent bits. The
/// persistent* group is separate from the live flags, logFlags and testFlags above it, so changing
/// one group does not change the other.
/// </summary>
public class GeneralInfo
{
	public uint   numberOfUnits;
	public uint   maximumNumberOfUnits;
	public uint   numberOfTransducers;
	public uint   validUnitBitMap;
	public uint   readyUnitBitMap;
	public uint   flags;
	public uint   stateFlags;
	public uint   logFlags;
	public uint   testFlags;
	public uint   testSuites;

	public uint   persistentFlags;
	public uint   persistentLogFlags;
	public uint   persistentTestFlags;
	public uint   persistentUnitFlags;
	public uint   persistentUnitLogFlags;
	public uint   persistentUnitLogDataPoints;
	public uint   persistentUnitTestFlags;
	public uint   persistentUnitGraphingFlags;


	public string commandLine;
	public string configFilePath;
	public string generalUsePath;
	public string logDirectory;
	public string errorLogPath;
	public string eventLogPath;
	public string mostRecentEventLogPath;
	public string windowsVersion;
	public string emailAddress;
	public string textMessageToNumber;
	public string textMessageCCNumber;
	public string emailMessageToAddress;
	public string emailMessageCCAddress;
	public string searchString;
}

/// <summary>
/// Each measured quantity is kept as a low, high and total triple; every field starts at zero,
/// which is also a possible low value.
/// </summary>
public class LoggingStatsInfo
{
	public uint startTime;
	public uint cumulative;

        public double lowDefPres;
        public double highDefPres;
        public double totalDefPres;

        public double lowAltPres;
        public double highAltPres;
        public double totalAltPres;

        public int    lowPCount;
        public int    highPCount;
        /// <summary>
        /// The total is Int64 while low and high are int, so it can hold values past Int32.MaxValue
        /// (2,147,483,647); 2,000 values of 2,000,000 already add up to 4,000,000,000.
        /// </summary>
        public Int64  totalPCount;

        public double lowPFreq;
        public double highPFreq;
        public double totalPFreq;

        public double lowDefTemp;
        public double highDefTemp;
        public double totalDefTemp;

        public double lowAltTemp;
        public double highAltTemp;
        public double totalAltTemp;

        public int    lowTCount;
        public int    highTCount;
        public Int64  totalTCount;
	
        public double lowTFreq;
        public double highTFreq;
        public double totalTFreq;

	public double lowVoltage;
	public double highVoltage;
	public double totalVoltage;

	public double lowAmperage;
	public double highAmperage;
	public double totalAmperage;

	/// <summary>
	/// Unsigned 32-bit counters: past 4,294,967,295 they wrap to zero in unchecked code.
	/// </summary>
	public UInt32 numberOfSamples;
	public UInt32 numberOfUnsavedSamples;
};

/// <summary>
/// Five string fields: a unit pair plus current and new serial numbers for a module and a
/// transducer. Nothing here checks that the current and new values differ.
/// </summary>
public class ModuleTransducerPair
{
        public string currentUnitPair;
        public string currentModuleSerialNumber;
        public string currentTransducerSerialNumber;
        public string newModuleSerialNumber;
        public string newTransducerSerialNumber;
};

/// <summary>
/// Four uint timing values: a start and cumulative pair, and a second start and cumulative pair for
/// loops.
/// </summary>
public class TestingStatsInfo
{
	public uint startTime;
	public uint cumulative;
	public uint startLoopTime;
	public uint cumulativeLoop;
};

/// <summary>
/// Per-unit record. Its pointer fields make UnitInfo usable only from code compiled with unsafe
/// enabled, and copying a UnitInfo reference shares every field, including those pointers and
/// StringBuilders.
/// </summary>
public class UnitInfo
{
	public static class UnitInfoFlags
	{
		/// <summary>
		/// Bit 0 mask (value 1). Being const, its value is compiled into every place that uses it.
		/// </summary>
		public const uint kUnitInfoValidBit = 0x00000001;
	}

	public uint        unitNumber;
	public uint        physicalUnitNumber;
	/// <summary>
	/// Untyped unmanaged pointer; the garbage collector neither tracks nor frees what it points to.
	/// </summary>
	public unsafe void *unitHandle;
	public string      moduleSerialNumber;
	public string      unitDescriptionString;
	public uint        flags;
	public uint        stateFlags;
	public uint        unitSize;
	public Int32       moduleMemorySize;
	public Int32       numberOfModuleMemoryPages;
	public double      dataRate;
	/// <summary>
	/// Arrays start null; their lengths are set by whoever assigns them, not by this class.
	/// </summary>
	public Int32[]     firmwareID;
	public string      firmwareString;
	public uint        transducerType;
	public string      transducerSerialNumber;
	public string      transducerPartNumber;
	public Int32[]     transducerChipID;
	public Int32       transducerMemorySize;
	public Int32       numberOfTransducerMemoryPages;
	public Int32       pressureCount;
	public Int32       temperatureCount;
	public double      pressureValuePSI;
	public double      temperatureValueCelsius;
	public double      transducerVoltage;
	public double      transducerAmperage;
	public string      coefficientFilePath;

	//	unsafe values
	public unsafe _CoefficientDataFormat *coefficientData;

	/// <summary>
	/// The StringBuilder fields start null and must be created before any Append call.
	/// </summary>
	public StringBuilder dataLog;
	public uint          dataLogSize;
	public uint          dataLogRemaining;
	public StringBuilder dataLogLine;
	public StringBuilder dataLogDisplay;
	public string        dataLogFilePath;
	public string        dataLogSnapshotFilePath;
	public uint          dataLogFlags;
	public uint          dataLogPoints;

	/// <summary>
	/// Reference to a separate LoggingStatsInfo, null until assigned; two units given the same
	/// instance would share statistics.
	/// </summary>
	public LoggingStatsInfo loggingStats;

	public uint   graphingFlags;
	public Int32  graphingLeft;
	public Int32  graphingPointsDisplayed;

	public Int32  graphingPressureTop;
	public Int32  graphingPressureVerticalPosition;
	public Int32  graphingPressureBottom;
	public Int32  graphingPressureGraphSize;
	public double graphingPressureKReciprocalDeltaBoundary;
	public double graphingPressureLowBoundaryPSI;
	public double graphingPressureHighBoundaryPSI;

	public Int32  graphingTemperatureTop;
	public Int32  graphingTemperatureVerticalPosition;
	public Int32  graphingTemperatureBottom;
	public Int32  graphingTemperatureGraphSize;
	public double graphingTemperatureKReciprocalDeltaBoundary;
	public double graphingTemperatureLowBoundaryCelsius;
	public double graphingTemperatureHighBoundaryCelsius;

	public Int32  graphingAmperageTop;
	public Int32  graphingAmperageVerticalPosition;
	public Int32  graphingAmperageBottom;
	public Int32  graphingAmperageGraphSize;
	public double graphingAmperageKReciprocalDeltaBoundary;
	public double graphingAmperageLowBoundarymA;
	public double graphingAmperageHighBoundarymA;

	public Int32 graphingSamplesSinceDisplayedTime;
	public Int32 graphingPreviousTimeStampMinute;
	public Int32 graphingTimelineTop;
	public bool  graphingTimelineDrawDot;
	public bool  graphingGraphChanged;
	public bool  graphingGraphHasData;

	//	testing values
	public StringBuilder testSummaryResultsLog;
	public uint          testSummaryResultsLogSize;
	public uint          testSummaryResultsLogRemaining;
	public StringBuilder testDetailedResultsLog;
	public uint          testDetailedResultsLogSize;
	public uint          testDetailedResultsLogRemaining;
	public string        testResultsLine;
	public string        testResultsLogHeader;
	public string        testResultsFilePath;
	public string        testDataFilePath;
	public string        testFirmwareFilePath;
	public uint          testsCompleted;
	public uint          testsToComplete;
	public uint          testFlags;
	public uint          testSuites;
	public TestingStatsInfo testingStats;
};

//	the transducer's coefficient data record (256 bytes), as the module and transducer hold it
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public unsafe struct _CoefficientDataFormat
{
	/// <summary>
	/// Pack = 1 removes padding, so offsets follow declaration order: test_id at 0, version at 2,
	/// transducer_number at 4, transducer_part at 8 to 15, cal_year at 16. Reordering or resizing
	/// any field shifts every later offset.
	/// </summary>
	public UInt16 test_id;
	public UInt16 version;
	public UInt32 transducer_number;
	/// <summary>
	/// Fixed buffers are stored inline in the struct; reading or writing them needs unsafe code and
	/// they have no bounds checking.
	/// </summary>
	public fixed byte transducer_part[8];
	public UInt16 cal_year;
	public byte   cal_month;
	public byte   cal_day;
	public byte   min_pressure;
	public byte   max_pressure;
	public byte   min_temperature;
	public byte   max_temperature;
	public fixed byte ofStdPresUnits[4];
	public fixed byte ofStdTempUnits[4];
	public fixed byte ofAlt1PresUnits[4];
	public fixed byte ofAlt1TempUnits[4];
	/// <summary>
	/// The two UInt32 offsets fill bytes 40 to 47, after the four 4-byte unit buffers at 24 to 39.
	/// </summary>
	public UInt32 ofAlt1PresUnitsOffset;
	public UInt32 ofAlt1TempUnitsOffset;
	public byte   num_of_coeff;
	public byte   prescale_type;
	public byte   n1_coeff;
	public byte   n2_coeff;
	/// <summary>
	/// Occupies bytes 52 to 151, after the four single-byte fields at 48 to 51.
	/// </summary>
	public fixed byte conversion_stuff[100];
	public byte   num_of_coeff2;
	public byte   prescale_type2;
	public byte   n1_coeff2;
	public byte   n2_coeff2;
	/// <summary>
	/// Occupies bytes 156 to 251, after the second group of single-byte fields at 152 to 155.
	/// </summary>
	public fixed byte conversion_stuff2[96];
	public byte   eof_sum_hi;
	public byte   eof_sum_lo;
	public byte   eof_sum_lolo;
	/// <summary>
	/// Last byte, at offset 255; with eof_sum_hi, eof_sum_lo and eof_sum_lolo at 252 to 254, the
	/// total comes to 256.
	/// </summary>
	public byte   checksum;
}
