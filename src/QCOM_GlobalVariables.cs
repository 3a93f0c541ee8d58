/*
 * Holds the private state of the main QCOM_GUIClass form: its timers, shared information objects,
 * lock slots, images, sounds, windows and the WinForms controls that the other parts of this
 * partial class read and write. Most per-unit fields are arrays allocated here with
 * QCOM_DLL.QCOM_MaximumUnitCount slots, so a single index is in range for each of them. The
 * controls and objects in those slots are not created here; they stay null until other code
 * assigns them, as do the single controls, windows and the jagged arrays' rows. Besides the array
 * allocations, only QCOM_GeneralInfo, the interval and month string tables and
 * blinkerCurrentlyAnimating get values at construction, through field initializers that run before
 * any constructor body.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Media;
using System.Net.Mail;

public partial class QCOM_GUIClass : System.Windows.Forms.Form
 {
#region -  Private Global Variables Declarations  -

  /// <summary>
  /// Through the imports in this file, Timer resolves to System.Windows.Forms.Timer. Its Tick event
  /// is raised on the thread that runs the form's message loop, so Tick handlers can touch controls
  /// without Invoke. None of these four is created, given an interval or started here, so each is
  /// null until other code builds it.
  /// </summary>
  private Timer oneMinuteTimer;
  private Timer oneSecondTimer;
  private Timer programTimer;
  private Timer samplingTimer;

  /// <summary>
  /// One timer slot per unit index, allocated with QCOM_MaximumUnitCount entries. The count is cast
  /// to int so it can serve as an array length. Every slot holds null until a Timer is assigned, so
  /// starting or stopping a slot that was never filled throws NullReferenceException.
  /// </summary>
  private Timer[] sendEveryTimerArray = new Timer[(int)QCOM_DLL.QCOM_MaximumUnitCount];

  /// <summary>
  /// This is the only non-array object built by these declarations. Its initializer runs when the
  /// form instance is constructed, before the constructor body, so the object already exists when
  /// the constructor starts.
  /// </summary>
  private GeneralInfo QCOM_GeneralInfo = new GeneralInfo();

  /// <summary>
  /// Only sizes the per-unit information array; no UnitInfo is constructed here. Each entry keeps
  /// its type's default until other code fills it, so it must be filled before its members are
  /// used.
  /// </summary>
  private UnitInfo[] QCOM_UnitInfoArray = new UnitInfo[(int)QCOM_DLL.QCOM_MaximumUnitCount];

  /// <summary>
  /// These three arrays are typed as ValueType, which is itself a reference type, so a slot can
  /// hold a boxed value or null. Allocation leaves every slot null, and nothing here puts an object
  /// into them.
  /// </summary>
  private ValueType[] QCOM_UnitAccessSpinLockArray = new ValueType[(int)QCOM_DLL.QCOM_MaximumUnitCount];
  private ValueType[] QCOM_LogSpinLockArray = new ValueType[(int)QCOM_DLL.QCOM_MaximumUnitCount];
  private ValueType[] QCOM_TestSpinLockArray = new ValueType[(int)QCOM_DLL.QCOM_MaximumUnitCount];

  /// <summary>
  /// One ModuleTransducerPair slot per unit index. Only the array is allocated; no element is
  /// constructed here.
  /// </summary>
  private ModuleTransducerPair[] QCOM_ModuleTransducerPairArray = new ModuleTransducerPair[(int)QCOM_DLL.QCOM_MaximumUnitCount];

  /// <summary>
  /// Five background images with no initializers, so each is null until other code loads it. A
  /// Bitmap holds GDI+ resources that stay allocated until Dispose is called on it.
  /// </summary>
  private Bitmap greenMarbleBackground;
  private Bitmap pinkTextureBackground;
  private Bitmap violetStuccoBackground;
  private Bitmap whiteSandBackground;
  private Bitmap woodGrainBackground;


  /// <summary>
  /// Set explicitly to false, which is also the default for a bool field, so the flag starts
  /// cleared whatever the constructor does.
  /// </summary>
  private bool blinkerCurrentlyAnimating = false;

  /// <summary>
  /// These single buttons are plain references with no array around them, and each starts null.
  /// </summary>
  private Button expertExperimentalButton;
  private Button expertExperimentsButton;
  private Button expertResetMessagesButton;

   /// <summary>
   /// Many fields from here on follow one pattern: an array of QCOM_MaximumUnitCount slots, all
   /// null at first. Each control must be created and stored at its index before the slot is used.
   /// An index at or beyond the count throws IndexOutOfRangeException, and a member access through
   /// an unfilled slot throws NullReferenceException.
   /// </summary>
   private Button[] expertManageMultipleCFButtonArray =
   new Button[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private Button[] expertTransducerPowerButtonArray =
   new Button[(int)QCOM_DLL.QCOM_MaximumUnitCount];


   /// <summary>
   /// The graphing button arrays are separate arrays of equal length. Putting a button at one index
   /// has no effect on the same index of any other array unless code does both.
   /// </summary>
   private Button[] graphingClearGraphButtonArray =
   new Button[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private Button[] graphingClearLogButtonArray =
   new Button[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private Button[] graphingPauseResumeButtonArray =
   new Button[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private Button[] graphingSaveGraphButtonArray =
   new Button[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private Button[] graphingSingleStepButtonArray =
   new Button[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private Button[] graphingStartStopLoggingButtonArray =
   new Button[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private Button[] graphingStartStopSamplingButtonArray =
   new Button[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private Button[] logAllClearButtonArray =
   new Button[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private Button[] logAllSelectFileButtonArray =
   new Button[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private Button[] logAllSnapshotDataButtonArray =
   new Button[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private Button[] logAllStartStopButtonArray =
   new Button[(int)QCOM_DLL.QCOM_MaximumUnitCount];

  /// <summary>
  /// Single buttons, each null until created; they sit apart from the per-index arrays around them.
  /// </summary>
  private Button logAllClearButton;
  private Button logAllCloseButton;
  private Button logAllPauseResumeButton;
  private Button logAllSnapshotDataButton;
  private Button logAllStartStopButton;

   private Button[] logUnitAllInsertCommentButtonArray =
   new Button[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private Button[] logUnitClearButtonArray =
   new Button[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private Button[] logUnitInsertCommentButtonArray =
   new Button[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private Button[] logUnitPauseResumeButtonArray =
   new Button[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private Button[] logUnitSelectFileButtonArray =
   new Button[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private Button[] logUnitSnapshotDataButtonArray =
   new Button[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private Button[] logUnitStartStopButtonArray =
   new Button[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private Button[] miscBootLoaderButtonArray =
   new Button[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private Button[] miscDisplayDLLFunctionsButtonArray =
   new Button[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private Button[] miscDisplayRawModuleCoeffButtonArray =
   new Button[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private Button[] miscDisplayRawXDCoeffButtonArray =
   new Button[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private Button[] miscI2CSendButtonArray =
   new Button[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private Button[] miscReadXDMemoryButtonArray =
   new Button[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private Button[] miscToggleTransducerTypeButtonArray =
   new Button[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private Button[] miscWriteXDMemoryButtonArray =
   new Button[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   /// <summary>
   /// Jagged array declared without an initializer, so the outer array itself is null. Unlike the
   /// two jagged Label arrays further down, its outer array must be allocated, and then each row,
   /// before any button can be stored or read.
   /// </summary>
   private Button[][] multipleModuleCopyButtonArray;

  /// <summary>
  /// Per-index readout buttons, allocated like the other arrays. The first line of this declaration
  /// is indented differently from its neighbours, but it follows the same one-slot-per-index
  /// pattern.
  /// </summary>
  private Button[] readoutClearLogButtonArray =
  new Button[(int)QCOM_DLL.QCOM_MaximumUnitCount];

  private Button[] readoutDisplayDataGraphButtonArray =
   new Button[(int)QCOM_DLL.QCOM_MaximumUnitCount];

  private Button[] readoutStartStopLoggingButtonArray =
   new Button[(int)QCOM_DLL.QCOM_MaximumUnitCount];

  private Button[] readoutStartStopSamplingButtonArray =
   new Button[(int)QCOM_DLL.QCOM_MaximumUnitCount];

  /// <summary>
  /// Single readout buttons, null until created.
  /// </summary>
  private Button readoutClearAllLogsButton;
  private Button readoutPauseResumeButton;
  private Button readoutStartStopAllLoggingButton;
  private Button readoutStartStopAllSamplingButton;

   /// <summary>
   /// Per-index testing buttons; each slot must be filled before its Enabled or Text property is
   /// used.
   /// </summary>
   private Button[] testingClearResultsButtonArray =
   new Button[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private Button[] testingSaveResultsButtonArray =
   new Button[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private Button[] testingSelectResultsFileButtonArray =
   new Button[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private Button[] testingStartStopButtonArray =
   new Button[(int)QCOM_DLL.QCOM_MaximumUnitCount];

  /// <summary>
  /// Single testing buttons, each null until other code creates it.
  /// </summary>
  private Button testingPauseResumeButton;
  private Button testingResetAllTestsButton;
  private Button testingClearAllResultsButton;
  private Button testingSaveAllResultsButton;
  private Button testingStartStopAllButton;

   /// <summary>
   /// Per-index utility buttons. These arrays are sized only by QCOM_MaximumUnitCount, so a loop
   /// over them should stop at that count, not at the number of controls actually created.
   /// </summary>
   private Button[] utilDisplayTCCheckButtonArray =
   new Button[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private Button[] utilExportCoefficientDataFileButtonArray =
   new Button[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private Button[] utilImportCoefficientDataFileButtonArray =
   new Button[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private Button[] utilLogUnitDisplayButtonArray =
   new Button[(int)QCOM_DLL.QCOM_MaximumUnitCount];

  private Button utilLogAllDisplayButton;

   private Button[] utilResetModuleButtonArray =
   new Button[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private Button[] utilResetTransducerButtonArray =
   new Button[(int)QCOM_DLL.QCOM_MaximumUnitCount];
  
  private Button utilResetAllUnitsButton;

   private Button[] utilUpdateFirmwareButtonArray =
   new Button[(int)QCOM_DLL.QCOM_MaximumUnitCount];

  /// <summary>
  /// Single check boxes with no initializers. Reading Checked through one before it is created
  /// throws NullReferenceException.
  /// </summary>
  private CheckBox expertDetailedMessagesCheck;
  private CheckBox expertBasicMessagesCheck;
  private CheckBox expertDLLMessagesCheck;
  private CheckBox expertErrorMessagesCheck;
  private CheckBox expertExperimentsCheck;
  private CheckBox expertExpMessagesCheck;
  private CheckBox expertHaltOperationsOnErrorsCheck;
  private CheckBox expertProgramIntervalCheck;
  private CheckBox expertSendEmailErrorMessageCheck;
  private CheckBox expertSendTextErrorMessageCheck;
  private CheckBox expertStackTraceCheck;
  private CheckBox expertVerboseMessagesCheck;
  
   /// <summary>
   /// From here, per-index CheckBox arrays. Each slot is null until a CheckBox is assigned, so any
   /// loop reading Checked across a whole array meets null at each slot that was never filled.
   /// </summary>
   private CheckBox[] expertSendTransducerReadingsCheckArray =
   new CheckBox[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private CheckBox[] graphingBothFileFormatsCheckArray =
   new CheckBox[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private CheckBox[] graphingDisplayAmperageDrawCheckArray =
   new CheckBox[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private CheckBox[] graphingMilitaryTimeFormatCheckArray =
   new CheckBox[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private CheckBox[] graphingSuperimposePressureTemperatureCheckArray =
   new CheckBox[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private CheckBox[] graphingUseThickLinesCheckArray =
   new CheckBox[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private CheckBox[] logAllDisplayCaptionCheckArray =
   new CheckBox[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private CheckBox[] logAllEmbedCaptionCheckArray =
   new CheckBox[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private CheckBox[] logUnitAllCheckArray =
   new CheckBox[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private CheckBox[] logUnitAltPressureCheckArray =
   new CheckBox[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private CheckBox[] logUnitAltTemperatureCheckArray =
   new CheckBox[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private CheckBox[] logUnitBothFileFormatsCheckArray =
   new CheckBox[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private CheckBox[] logUnitCountsInHexCheckArray =
   new CheckBox[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private CheckBox[] logUnitDateStampCheckArray =
   new CheckBox[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private CheckBox[] logUnitDefaultsCheckArray =
   new CheckBox[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private CheckBox[] logUnitDefPressureCheckArray =
   new CheckBox[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private CheckBox[] logUnitDefTemperatureCheckArray =
   new CheckBox[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private CheckBox[] logUnitDisplayCaptionAllCheckArray =
   new CheckBox[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private CheckBox[] logUnitDisplaySummaryCheckArray =
   new CheckBox[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private CheckBox[] logUnitDisplayWrapCheckArray =
   new CheckBox[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private CheckBox[] logUnitEmbedCaptionCheckArray =
   new CheckBox[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private CheckBox[] logUnitInsertCommentTimeStampCheckArray =
   new CheckBox[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private CheckBox[] logUnitMillisecondsCheckArray =
   new CheckBox[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private CheckBox[] logUnitPrependEntryNumbersCheckArray =
   new CheckBox[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private CheckBox[] logUnitPressureCountCheckArray =
   new CheckBox[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private CheckBox[] logUnitPressureFrequencyCheckArray =
   new CheckBox[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private CheckBox[] logUnitSaveLoggedDataImmediatelyCheckArray =
   new CheckBox[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private CheckBox[] logUnitTemperatureCountCheckArray =
   new CheckBox[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private CheckBox[] logUnitTemperatureFrequencyCheckArray =
   new CheckBox[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private CheckBox[] logUnitTimeStampLogCheckArray =
   new CheckBox[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private CheckBox[] logUnitTransducerAmperageCheckArray =
   new CheckBox[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private CheckBox[] logUnitTransducerVoltageCheckArray =
   new CheckBox[(int)QCOM_DLL.QCOM_MaximumUnitCount];

  /// <summary>
  /// Single check boxes for the combined log view, each null until created.
  /// </summary>
  private CheckBox logAllBothFileFormatsCheck;
  private CheckBox logAllDisplaySummariesCheck;
  private CheckBox logAllDisplayWrapCheck;
  private CheckBox logAllInsertCommentTimeStampCheck;
  private CheckBox logAllPrependEntryNumbersCheck;
  private CheckBox logAllRunLoggingTimedCheck;
  private CheckBox logAllSaveLoggedDataImmediatelyCheck;

  /// <summary>
  /// Single misc check boxes, null until created. Names are used as they stand.
  /// </summary>
  private CheckBox miscDeleteConfigCheck;
  private CheckBox miscDontSaveConfigCheck;
  private CheckBox miscEnableSoundsCheck;
  private CheckBox miscPFGeneralLogBothFileFormatsCheck;
  private CheckBox miscPFGeneralLogDataSaveImmediatelyCheck;
  private CheckBox miscPFGeneralLogDisplayAllSummariesCheck;
  private CheckBox miscPFGeneralLogDisplayAllWrappedCheck;
  private CheckBox miscPFGeneralLogPrependEntryNumbersCheck;
  private CheckBox miscPFGeneralSoundsEnabledCheck;
  private CheckBox miscPFGeneralTestDisplayXDTestsCheck;
  private CheckBox miscPFUnitEmailXDReadingsCheck;
  private CheckBox miscPFUnitHexCountsCheck;
  private CheckBox miscPFUnitLogDataSaveImmediatelyCheck;
  private CheckBox miscPFUnitSendXDReadingsCheck;
  private CheckBox miscPFUnitTestResultsDisplayCheck;
  private CheckBox miscPFUnitTextXDReadingsCheck;

   /// <summary>
   /// Per-index readout check boxes, allocated like the rest.
   /// </summary>
   private CheckBox[] readoutDisplayFrequenciesCheckArray =
   new CheckBox[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private CheckBox[] readoutDisplayVIValuesCheckArray =
   new CheckBox[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private CheckBox[] readoutIncludeInSamplingCheckArray=
   new CheckBox[(int)QCOM_DLL.QCOM_MaximumUnitCount];

  /// <summary>
  /// Single readout check boxes, null until created.
  /// </summary>
  private CheckBox readoutDisplayAllFrequenciesCheck;
  private CheckBox readoutDisplayAllVIValuesCheck;
  private CheckBox readoutHexCheck;
  private CheckBox readoutIncludeAllInSamplingCheck;
  private CheckBox readoutRunSamplingTimedCheck;

  /// <summary>
  /// Single testing check boxes, null until created.
  /// </summary>
  private CheckBox testingAppendCheck;
  private CheckBox testingAutoSaveCheck;
  private CheckBox testingDetailAllCheck;
  private CheckBox testingDisplayTestResultsCheck;
  private CheckBox testingDisplayTransducerTestsCheck;
  private CheckBox testingInsertCommentTimeStampCheck;

   /// <summary>
   /// Per-index testing check boxes; the X2, X3 and X4 arrays follow the same shape as the others.
   /// </summary>
   private CheckBox[] testingAllModuleCheckArray =
   new CheckBox[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private CheckBox[] testingAllTransducerCheckArray =
   new CheckBox[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private CheckBox[] testingDetailedCheckArray =
   new CheckBox[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private CheckBox[] testingFirmwareCheckArray =
   new CheckBox[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private CheckBox[] testingI2CCheckArray =
   new CheckBox[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private CheckBox[] testingQMEMCheckArray =
   new CheckBox[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private CheckBox[] testingReadingsCheckArray =
   new CheckBox[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private CheckBox[] testingTimeStampCheckArray =
   new CheckBox[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private CheckBox[] testingX2CheckArray =
   new CheckBox[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private CheckBox[] testingX3CheckArray =
   new CheckBox[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private CheckBox[] testingX4CheckArray =
   new CheckBox[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private CheckBox[] testingXDCommCheckArray =
   new CheckBox[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private CheckBox[] testingXDIntegrityCheckArray =
   new CheckBox[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private CheckBox[] testingXDMemoryCheckArray =
   new CheckBox[(int)QCOM_DLL.QCOM_MaximumUnitCount];

  /// <summary>
  /// Single testing check boxes for the whole test run, null until created.
  /// </summary>
  private CheckBox testingLoopCheck;
  private CheckBox testingLoopForeverCheck;
  private CheckBox testingStopOnErrorsCheck;
  private CheckBox testingWrapCheck;

  /// <summary>
  /// Single combo boxes; SelectedIndex on a ComboBox is -1 when nothing is selected, so code that
  /// indexes a list with it must handle that case.
  /// </summary>
  private ComboBox emailFromCombo;
  private ComboBox emailToCombo;
  private ComboBox readoutAlternatePressureUnitsCombo;
  private ComboBox readoutAlternateTemperatureUnitsCombo;
  
   /// <summary>
   /// Per-index combo boxes, null until created.
   /// </summary>
   private ComboBox[] miscI2CCommandComboArray =
   new ComboBox[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   /// <summary>
   /// Per-index window slots. A Form stored here stays referenced by its slot after it is closed or
   /// disposed, until code sets the slot back to null.
   /// </summary>
   private Form[] displayCFDataWindowArray =
   new Form[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private Form[] displayRawCFDataWindowArray =
   new Form[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private Form[] graphingWindowArray =
   new Form[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private Form[] logUnitWindowArray =
   new Form[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private Form[] miscDisplayDLLFunctionsWindowArray =
   new Form[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private Form[] multipleCoefficientDataWindowArray =
   new Form[(int)QCOM_DLL.QCOM_MaximumUnitCount];

  /// <summary>
  /// Single window references with no initializers. Each is null until a Form is created and
  /// assigned.
  /// </summary>
  private Form aboutHelpWindow;
  private Form displayHexCFParametersWindow;
  private Form displayNativeCFParametersWindow;
  private Form emailSupportLogWindow;
  private Form eventLogWindow;
  private Form logAllDataWindow;
  private Form miscControlWindow;
  private Form miscPFControlWindow;
  private Form pleaseWaitWindow;
  private Form programInfoWindow;

   /// <summary>
   /// Per-index GroupBox arrays. A GroupBox is a container: controls added to its Controls
   /// collection are laid out inside it and move with it.
   /// </summary>
   private GroupBox[] expertGroupBoxArray =
   new GroupBox[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private GroupBox[] miscGetCadenceTimerGroupBoxArray =
   new GroupBox[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private GroupBox[] miscGetControlRegisterGroupBoxArray =
   new GroupBox[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private GroupBox[] miscGetErrorCodeGroupBoxArray =
   new GroupBox[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private GroupBox[] miscGetFirmwareIDGroupBoxArray =
   new GroupBox[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private GroupBox[] miscGetMemoryTypeGroupBoxArray =
   new GroupBox[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private GroupBox[] miscGetSetI2CDataRateGroupBoxArray =
   new GroupBox[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private GroupBox[] miscGetModuleSerialNumberGroupBoxArray =
   new GroupBox[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private GroupBox[] miscGetTransducerChipIDGroupBoxArray =
   new GroupBox[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private GroupBox[] miscGetTransducerTypeGroupBoxArray =
   new GroupBox[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private GroupBox[] miscGetStatusRegisterGroupBoxArray =
   new GroupBox[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private GroupBox[] miscI2CSendCommandGroupBoxArray =
   new GroupBox[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private GroupBox[] miscUnitGroupBoxArray =
   new GroupBox[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private GroupBox[] readoutGroupBoxArray =
   new GroupBox[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private GroupBox[] testingGroupBoxArray =
   new GroupBox[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private GroupBox[] testUnitGroupBoxArray =
   new GroupBox[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private GroupBox[] utilitiesGroupBoxArray =
   new GroupBox[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private GroupBox[] logAllGroupBoxArray =
   new GroupBox[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private GroupBox[] logAllAppendOverwriteGroupBoxArray =
   new GroupBox[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private GroupBox[] logUnitAppendOverwriteGroupBoxArray =
   new GroupBox[(int)QCOM_DLL.QCOM_MaximumUnitCount];

  /// <summary>
  /// Single group boxes, null until created.
  /// </summary>
  private GroupBox logAllHeaderGroupBox;
  private GroupBox logAllInsertCommentGroupBox;
  private GroupBox testingGeneralGroupBox;
  private GroupBox testingInsertCommentGroupBox;

  /// <summary>
  /// Null until loaded; an Icon holds an unmanaged handle that is released by Dispose.
  /// </summary>
  private Icon QCOM_SoftwareIcon;

  /// <summary>
  /// Single labels, null until created.
  /// </summary>
  private Label emailStatusLabel;
  private Label expertEmailMessageCCAddressLabel;
  private Label expertEmailMessageToAddressLabel;

   /// <summary>
   /// Per-index labels, allocated like the other per-index arrays.
   /// </summary>
   private Label[] expertSendEveryLabelArray =
   new Label[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private Label[] expertSendEveryMinutesLabelArray =
   new Label[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private Label[] expertSendEveryMinutesRemainingLabelArray =
   new Label[(int)QCOM_DLL.QCOM_MaximumUnitCount];

  /// <summary>
  /// Single labels for status and messaging text, each null until created.
  /// </summary>
  private Label expertTextMessageCCNumberLabel;
  private Label expertTextMessageToNumberLabel;
  private Label homeLoggingStatusLabel;
  private Label homeSamplingStatusLabel;
  private Label homeSendingStatusLabel;
  private Label homeTestingStatusLabel;

   /// <summary>
   /// Per-index graphing labels, allocated like the rest.
   /// </summary>
   private Label[] graphingAmperageHighBoundaryLabelArray =
   new Label[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private Label[] graphingAmperageHighBoundaryUnitsLabelArray =
   new Label[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private Label[] graphingAmperageLabelArray =
   new Label[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private Label[] graphingAmperageLowBoundaryLabelArray =
   new Label[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private Label[] graphingAmperageLowBoundaryUnitsLabelArray =
   new Label[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private Label[] graphingAmperageUnitsLabelArray =
   new Label[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private Label[] graphingAmperageValueLabelArray =
   new Label[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private Label[] graphingPressureHighBoundaryUnitsLabelArray =
   new Label[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private Label[] graphingPressureLowBoundaryUnitsLabelArray =
   new Label[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private Label[] graphingPressureUnitsLabelArray =
   new Label[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private Label[] graphingPressureValueLabelArray =
   new Label[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private Label[] graphingTemperatureHighBoundaryUnitsLabelArray =
   new Label[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private Label[] graphingTemperatureLowBoundaryUnitsLabelArray =
   new Label[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private Label[] graphingTemperatureUnitsLabelArray =
   new Label[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private Label[] graphingTemperatureValueLabelArray =
   new Label[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private Label[] graphingTimeBetweenSamplesLabelArray =
   new Label[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private Label[] graphingTransducerPartNumberLabelArray =
   new Label[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private Label[] graphingTransducerSerialNumberLabelArray =
   new Label[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   /// <summary>
   /// Per-index log labels, null until created.
   /// </summary>
   private Label[] logAllCaptionLabelArray =
   new Label[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private Label[] logAllFileLabelArray =
   new Label[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private Label[] logAllPercentFullLabelArray =
   new Label[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private Label[] logUnitCaptionLabelArray =
   new Label[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private Label[] logUnitFileLabelArray =
   new Label[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private Label[] logUnitTimeLabelArray =
   new Label[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private Label[] logUnitPercentFullLabelArray =
   new Label[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   /// <summary>
   /// Per-index label slots, null until created.
   /// </summary>
   private Label[] miscI2CReplyInterpLabelArray =
   new Label[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   /// <summary>
   /// The outer array gets QCOM_MaximumUnitCount rows, but every row is null. A row must be
   /// allocated before indexing it as [i][j], or a NullReferenceException follows. Rows may differ
   /// in length.
   /// </summary>
   private Label[][] multipleSerialNumberModuleLabelArray =
    new Label[(int)QCOM_DLL.QCOM_MaximumUnitCount][];

   /// <summary>
   /// Same shape as the module label array above: rows allocated on demand, each null until then.
   /// </summary>
   private Label[][] multipleSerialNumberTransducerLabelArray =
    new Label[(int)QCOM_DLL.QCOM_MaximumUnitCount][];

   /// <summary>
   /// Per-index readout labels, allocated like the other arrays.
   /// </summary>
   private Label[] readoutAmperageTitleLabelArray =
   new Label[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private Label[] readoutAmperageUnitsLabelArray =
   new Label[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private Label[] readoutTemperatureUnitsLabelArray =
   new Label[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private Label[] readoutFirmwareInfoLabelArray =
   new Label[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private Label[] readoutPressureFrequencyTitleLabelArray =
   new Label[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private Label[] readoutPressureFrequencyUnitsLabelArray =
   new Label[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private Label[] readoutPressureTitleLabelArray =
   new Label[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private Label[] readoutPressureUnitsLabelArray =
   new Label[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private Label[] readoutTemperatureFrequencyTitleLabelArray =
   new Label[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private Label[] readoutTemperatureFrequencyUnitsLabelArray =
   new Label[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private Label[] readoutTemperatureTitleLabelArray =
   new Label[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private Label[] readoutVoltageTitleLabelArray =
   new Label[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private Label[] readoutVoltageUnitsLabelArray =
   new Label[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   /// <summary>
   /// Per-index testing labels, null until created.
   /// </summary>
   private Label[] testingPassCountLabelArray =
   new Label[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private Label[] testingPercentCompleteLabelArray =
   new Label[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private Label[] testingResultsFileLabelArray =
   new Label[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private Label[] testingStateLabelArray =
   new Label[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private Label[] testingRunningTimeLabelArray =
   new Label[(int)QCOM_DLL.QCOM_MaximumUnitCount];

  /// <summary>
  /// Single labels, each null until created.
  /// </summary>
  private Label openingBannerLabel;
  private Label pleaseWaitLabel;
  private Label readoutContinuousSamplingTimeLabel;
  private Label readoutIntervalUnitsLabel;
  private Label readoutLimitSamplingTimeLabel;
  private Label readoutLimitSamplingTimeMinutesLabel;
  private Label readoutLimitSamplingTimeMinutesRemainingLabel;
  private Label readoutIntervalRangeLabel;
  private Label readoutPrecisionLabel;
  private Label testingLoopLimitsLabel;
  private Label logAllIntervalRangeLabel;
  private Label logAllIntervalUnitsLabel;
  private Label logAllLimitLoggingTimeLabel;
  private Label logAllLimitLoggingTimeMinutesLabel;
  private Label logAllLimitLoggingTimeMinutesRemainingLabel;
  private Label logAllContinuousLoggingTimeLabel;

  /// <summary>
  /// Two single numeric inputs. NumericUpDown.Value is a decimal and must stay within Minimum and
  /// Maximum, or setting it throws ArgumentOutOfRangeException.
  /// </summary>
  private NumericUpDown logAllPrecisionNumeric;
  private NumericUpDown readoutPrecisionNumeric;

   /// <summary>
   /// Per-index picture boxes, null until created.
   /// </summary>
   private PictureBox[] graphingPictureBoxArray =
   new PictureBox[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   /// <summary>
   /// Per-index progress bars. Setting Value outside Minimum..Maximum throws
   /// ArgumentOutOfRangeException; with the defaults of 0 and 100, a value of 101 throws.
   /// </summary>
   private ProgressBar[] logAllPercentFullProgressArray =
   new ProgressBar[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private ProgressBar[] logUnitPercentFullProgressArray =
   new ProgressBar[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private ProgressBar[] testingPercentCompleteProgressArray =
   new ProgressBar[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   /// <summary>
   /// Per-index radio buttons. Keeping them in arrays does not group them: WinForms makes
   /// RadioButtons exclusive only among siblings in the same container, so which buttons exclude
   /// each other depends on the parent they are added to.
   /// </summary>
   private RadioButton[] graphingAlternatePTUnitsRadioArray =
   new RadioButton[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private RadioButton[] graphingDefaultPTUnitsRadioArray =
   new RadioButton[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private RadioButton[] logAllAppendRadioArray =
   new RadioButton[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private RadioButton[] logAllAutoSaveAllRadioArray =
   new RadioButton[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private RadioButton[] logAllOverwriteRadioArray =
   new RadioButton[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private RadioButton[] logAllPromptRadioArray =
   new RadioButton[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private RadioButton[] logUnitAppendRadioArray =
   new RadioButton[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private RadioButton[] logUnitAutoSaveRadioArray =
   new RadioButton[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private RadioButton[] logUnitOverwriteRadioArray =
   new RadioButton[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private RadioButton[] logUnitPromptRadioArray =
   new RadioButton[(int)QCOM_DLL.QCOM_MaximumUnitCount];

  /// <summary>
  /// Single radio buttons. The same container rule decides which of them are mutually exclusive.
  /// </summary>
  private RadioButton logAllHoursRadio;
  private RadioButton logAllMillisecondsRadio;
  private RadioButton logAllMinutesRadio;
  private RadioButton logAllSecondsRadio;
  private RadioButton readoutAlternatePressureTemperatureRadio;
  private RadioButton readoutCountsRadio;
  private RadioButton readoutDefaultPressureTemperatureRadio;
  private RadioButton readoutHoursRadio;
  private RadioButton readoutMillisecondsRadio;
  private RadioButton readoutMinutesRadio;
  private RadioButton readoutSecondsRadio;

   /// <summary>
   /// Per-index rich text boxes, null until created.
   /// </summary>
   private RichTextBox[] testingDetailedResultsBoxArray =
   new RichTextBox[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private RichTextBox[] testingSummaryResultsBoxArray =
   new RichTextBox[(int)QCOM_DLL.QCOM_MaximumUnitCount];

  /// <summary>
  /// Single sound players from System.Media, each null until created. SoundPlayer plays WAV data.
  /// </summary>
  private SoundPlayer downSound;
  private SoundPlayer errorSound;
  private SoundPlayer openSound;
  private SoundPlayer tadaSound;

  /// <summary>
  /// Null until created.
  /// </summary>
  private StatusStrip homeStatusStrip;

  /// <summary>
  /// Starts null; nothing in these declarations builds the format string.
  /// </summary>
  private string QCOM_PrecisionFormatString;

  /// <summary>
  /// One-element array whose only entry starts null. Index 0 is the only valid index, so any other
  /// index throws IndexOutOfRangeException.
  /// </summary>
  private string[] QCOM_AmperageUnitsStringArray = new string[1];

  /// <summary>
  /// Five fixed abbreviations at indices 0 through 4, so lookups depend on this order. Index 2
  /// gives "Min" and index 4 gives "Cnts", and an index of 5 or more throws.
  /// </summary>
  private string[] QCOM_IntervalUnitsStringArray =
    new string[]
     {
      "Msec", "Sec", "Min", "Hr", "Cnts"
     };

  /// <summary>
  /// Thirteen entries with a filler at index 0, so a month number from 1 to 12 indexes its
  /// abbreviation directly, with no subtraction. For example, 3 gives "Mar" and 12 gives "Dec".
  /// </summary>
  private string[] QCOM_MonthStringArray =
    new string[]
     {
      "", "Jan", "Feb", "Mar", "Apr", "May", "Jun",
      "Jul", "Aug", "Sep", "Oct", "Nov", "Dec"
     };

  /// <summary>
  /// Same one-slot shape as the amperage table: only index 0 is valid, and it is null until
  /// assigned.
  /// </summary>
  private string[] QCOM_PressureUnitsStringArray = new string[1];

  /// <summary>
  /// One slot, null until assigned, like the pressure table above.
  /// </summary>
  private string[] QCOM_TemperatureUnitsStringArray = new string[1];

  /// <summary>
  /// Single tab controls, each null until created.
  /// </summary>
  private TabControl expertTabControl;
  private TabControl homeTabControl;
  private TabControl loggingTabControl;
  private TabControl miscTabControl;
  private TabControl pInfoTabControl;
  private TabControl readoutTabControl;
  private TabControl testingTabControl;
  private TabControl utilitiesTabControl;

  /// <summary>
  /// Null until created.
  /// </summary>
  private TabPage expertHomeTabPage;

   /// <summary>
   /// Per-index tab pages. A TabPage is shown only after it is added to a TabControl's TabPages
   /// collection; holding it in an array does not display it.
   /// </summary>
   private TabPage[] expertUnitTabPageArray =
   new TabPage[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private TabPage[] miscTabPageArray =
   new TabPage[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private TabPage[] pInfoTabPageArray =
   new TabPage[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private TabPage[] logAllUnitTabPageArray =
   new TabPage[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private TabPage[] readoutUnitTabPageArray =
   new TabPage[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private TabPage[] testingUnitTabPageArray =
   new TabPage[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private TabPage[] utilitiesUnitTabPageArray =
   new TabPage[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   /// <summary>
   /// Per-index text boxes, null until created.
   /// </summary>
   private TextBox[] expertSendEveryBoxArray =
   new TextBox[(int)QCOM_DLL.QCOM_MaximumUnitCount];

  /// <summary>
  /// Single text boxes, null until created.
  /// </summary>
  private TextBox expertEmailMessageCCAddressBox;
  private TextBox expertEmailMessageToAddressBox;
  private TextBox emailMessageBox;
  private TextBox emailSubjectBox;
  private TextBox expertExperimentNumberBox;
  private TextBox expertProgramIntervalBox;
  private TextBox expertTextMessageCCNumberBox;
  private TextBox expertTextMessageToNumberBox;

   /// <summary>
   /// Per-index text boxes for graph boundaries, allocated like the other arrays.
   /// </summary>
   private TextBox[] graphingAmperageHighBoundaryBoxArray =
   new TextBox[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private TextBox[] graphingAmperageLowBoundaryBoxArray =
   new TextBox[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private TextBox[] graphingPressureHighBoundaryBoxArray =
   new TextBox[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private TextBox[] graphingPressureLowBoundaryBoxArray =
   new TextBox[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private TextBox[] graphingTemperatureHighBoundaryBoxArray =
   new TextBox[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private TextBox[] graphingTemperatureLowBoundaryBoxArray =
   new TextBox[(int)QCOM_DLL.QCOM_MaximumUnitCount];

  /// <summary>
  /// Single log text boxes, null until created.
  /// </summary>
  private TextBox logAllInsertCommentBox;
  private TextBox logAllIntervalBox;
  private TextBox logAllLimitLoggingTimeBox;

   /// <summary>
   /// Per-index log text boxes, null until created.
   /// </summary>
   private TextBox[] logAllBoxArray =
   new TextBox[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private TextBox[] logUnitBoxArray =
   new TextBox[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private TextBox[] logUnitInsertCommentBoxArray =
   new TextBox[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   /// <summary>
   /// Per-index misc text boxes, each null until a TextBox is stored at its index.
   /// </summary>
   private TextBox[] miscGetDataRateBoxArray =
   new TextBox[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private TextBox[] miscGetCadenceTimerBoxArray =
   new TextBox[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private TextBox[] miscGetControlRegisterBoxArray =
   new TextBox[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private TextBox[] miscGetErrorCodeBoxArray =
   new TextBox[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private TextBox[] miscGetFirmwareIDBoxArray =
   new TextBox[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private TextBox[] miscGetMemoryTypeBoxArray =
   new TextBox[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private TextBox[] miscGetStatusRegisterBoxArray =
   new TextBox[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private TextBox[] miscGetTransducerChipIDBoxArray =
   new TextBox[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private TextBox[] miscGetTransducerTypeBoxArray =
   new TextBox[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private TextBox[] miscGetModuleSerialNumberBoxArray =
   new TextBox[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private TextBox[] miscI2CResponseBoxArray =
   new TextBox[(int)QCOM_DLL.QCOM_MaximumUnitCount];

  /// <summary>
  /// Single misc text boxes, null until created.
  /// </summary>
  private TextBox miscGetNumberOfModulesBox;
  private TextBox miscGetQCOMDLLVersionBox;
  private TextBox miscReadTimeoutBox;
  private TextBox miscWriteTimeoutBox;

   /// <summary>
   /// Per-index readout text boxes, allocated like the rest.
   /// </summary>
   private TextBox[] readoutAmperageBoxArray =
   new TextBox[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private TextBox[] readoutPressureBoxArray =
   new TextBox[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private TextBox[] readoutPressureFrequencyBoxArray =
   new TextBox[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private TextBox[] readoutTemperatureBoxArray =
   new TextBox[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private TextBox[] readoutTemperatureFrequencyBoxArray =
   new TextBox[(int)QCOM_DLL.QCOM_MaximumUnitCount];

   private TextBox[] readoutVoltageBoxArray =
   new TextBox[(int)QCOM_DLL.QCOM_MaximumUnitCount];

  /// <summary>
  /// Single readout and testing text boxes, null until created.
  /// </summary>
  private TextBox readoutLimitSamplingTimeBox;
  private TextBox readoutSamplingIntervalBox;
  private TextBox testingInsertCommentBox;
  private TextBox testingLoopCountBox;



  /// <summary>
  /// ToolStripButton, ToolStripStatusLabel and ToolStripProgressBar derive from ToolStripItem, not
  /// Control, so they are hosted in a strip's Items collection and never appear in a Controls
  /// collection.
  /// </summary>
  private ToolStripButton refreshFunctionTSButton;
  
  /// <summary>
  /// Status text item, null until created.
  /// </summary>
  private ToolStripStatusLabel homeStatusLineTSSLabel;
 
  /// <summary>
  /// Status-strip progress item, null until created.
  /// </summary>
  private ToolStripProgressBar homeTSProgressBar;
 
  /// <summary>
  /// Second status text item, null until created.
  /// </summary>
  private ToolStripStatusLabel nowStatusLineTSSLabel;
#endregion
}
