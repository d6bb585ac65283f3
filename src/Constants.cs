/*
 * Defines the numeric codes for button presses, input hoppers, status-monitor items, stations,
 * station states and printer errors. Each set appears twice: once as an internal enum with
 * eFSDK-style names and once as a public enum with shorter names. In every pair, the same integer
 * belongs to the matching member on both sides, so a value moves between the two by casting
 * through int rather than through a lookup table. Nothing here converts or validates. An integer
 * that falls in a gap becomes an unnamed enum value. Renumbering a member on one side of a pair
 * without the other breaks that one-to-one cast.
 */
namespace Garderio.PrinterSDK
{
   /// <summary>
   /// Internal twin of SimulateButtonPress, with values 0 to 5 lining up one for one; for example
   /// (SimulateButtonPress)(int)FSDK_SIMULATEBUTTONPRESS.eFSDKButtonCancel yields Cancel, both
   /// being 5.
   /// </summary>
   enum FSDK_SIMULATEBUTTONPRESS
   {
      eFSDKButtonLeft = 0,
      eFSDKButtonMiddle = 1,
      eFSDKButtonRight = 2,
      eFSDKButtonUp = 3,
      eFSDKButtonDown = 4,
      eFSDKButtonCancel = 5
   }

   /// <summary>
   /// Public button codes. Because the default of any C# enum is 0, an uninitialised
   /// SimulateButtonPress reads as Left rather than as no button at all.
   /// </summary>
   public enum SimulateButtonPress
   {
      Left = 0,
      Middle = 1,
      Right = 2,
      Up = 3,
      Down = 4,
      Cancel = 5
   }

   /// <summary>
   /// Internal twin of InputHopper, matched by number: 4 is eFSDKInputExceptionFeed and 5 is
   /// eFSDKInputKioskMode here, just as 4 is Execption and 5 is Kiosk in InputHopper, even though
   /// InputHopper lists those two in the opposite order.
   /// </summary>
   enum FSDK_INPUTHOPPER
   {
      eFSDKInputhopper1 = 0,
      eFSDKInputhopper2 = 1,
      eFSDKInputhopperToggle = 2,
      eFSDKInputhopperCurrent = 3,
      eFSDKInputExceptionFeed = 4,
      eFSDKInputKioskMode = 5
   }
   /// <summary>
   /// indicates from which status monitor sensor/window
   /// </summary>
   enum FSDK_MONITOR_STATUS
   {
      /// <summary>
      /// Seven codes, 0 to 6, mirrored value for value by StatusMonitorItems; the two laminate
      /// entries share a name stem and differ only by number (2 and 3), so any mapping between them
      /// must go by the number.
      /// </summary>
      eLowRibbon = 0,
      eLowFilm = 1,
      eLowLaminate = 2,
      eLowLaminate1 = 3,
      eCleanPrinter = 4,
      ePrinterError = 5,
      ePasswordPrompt = 6
   }

   /// <summary>
   /// Public counterpart of FSDK_MONITOR_STATUS. A default StatusMonitorItems is LowRibbon (0), so
   /// a field left unset cannot be told apart from an explicit LowRibbon selection.
   /// </summary>
   public enum StatusMonitorItems
   {
      LowRibbon = 0,
      LowFilm = 1,
      LowLaminate = 2,
      LowLaminate1 = 3,
      CleanPrinter = 4,
      PrinterError = 5,
      PasswordPrompt = 6
   }

   /// <summary>
   /// Public feed-source codes. Hopper1 and Hopper2 are 0 and 1, so a check such as value &lt;=
   /// InputHopper.Hopper2 picks out exactly those two, while Toggle, Current, Execption and Kiosk
   /// all sit above it.
   /// </summary>
   public enum InputHopper
   {
      Hopper1 = 0,
      Hopper2 = 1, 
      Toggle = 2, 
      Current = 3, 
      /// <summary>
      /// The explicit values, not declaration order, fix the numbers: Kiosk stays 5 and Execption
      /// stays 4 wherever they are written, which keeps the cast to and from FSDK_INPUTHOPPER
      /// valid.
      /// </summary>
      Kiosk = 5,
      Execption = 4
   }

   /// <summary>
   /// Public station codes 0 to 14, matching FSDK_STATIONID entry by entry. The four explicit-bay
   /// members are consecutive from 7 to 10, so a bay index n from 0 to 3 maps to (Station)(7 + n);
   /// for instance n = 2 gives 9, ExplicitBay2.
   /// </summary>
   public enum Station
   {

      /// <summary>
      /// Eject Station
      /// </summary>
      Eject = 0,
      /// <summary>
      /// Reject Station
      /// </summary>
      Reject = 1,
      /// <summary>
      /// SmartCard encoding 
      /// </summary>
      SmartCard = 2,
      /// <summary>
      /// Proximity encoding 
      /// </summary>
      Proximity = 3,
      /// <summary>
      /// iCLASS encoding 
      /// </summary>
      iCLASS = 4,
      /// <summary>
      /// Mifare encoding 
      /// </summary>
      MIFARE = 5,
      /// <summary>
      /// MagneticStripe encoding 
      /// </summary>
      Magnetic = 6,
      /// <summary>
      /// Explicitly select Bay0 
      /// </summary>
      ExplicitBay0 = 7,
      /// <summary>
      /// Explicitly select Bay1 
      /// </summary>
      ExplicitBay1 = 8,
      /// <summary>
      /// Explicitly select Bay2 
      /// </summary>
      ExplicitBay2 = 9,
      /// <summary>
      /// Explicitly select Bay3 
      /// </summary>
      ExplicitBay3 = 10,
      /// <summary>
      /// No contactless encoding preference
      /// </summary>
      GenericContactless = 11,
      /// <summary>
      /// No contact-chip encoding preference
      /// </summary>
      GenericContact = 12,
      /// <summary>
      /// SDI 010 External Encoder 
      /// </summary>
      SDIEncoder = 13,
      /// <summary>
      /// Automated Reader 
      /// </summary>
      BarcodeReader = 14
   }

   /// <summary>
   /// Internal twin of Station with identical numbers from 0 to 14; renaming a member on either
   /// side is harmless to the cast, but renumbering one side alone changes which station a cast
   /// selects.
   /// </summary>
   enum FSDK_STATIONID
   {
   /// <summary>
   /// Eject Station
   /// </summary>
      eFSDKStationEject = 0,
      /// <summary>
      /// Reject Station
      /// </summary>
      eFSDKStationReject = 1,
      /// <summary>
      /// SmartCard encoding 
      /// </summary>
      eFSDKStationSmartCard = 2,
      /// <summary>
      /// Proximity encoding 
      /// </summary>
      eFSDKStationProx = 3,
      /// <summary>
      /// iCLASS encoding 
      /// </summary>
      eFSDKStationIClass = 4,
      /// <summary>
      /// Mifare encoding 
      /// </summary>
      eFSDKStationMifare = 5,
      /// <summary>
      /// MagneticStripe encoding 
      /// </summary>
      eFSDKStationMagnetic = 6,
      /// <summary>
      /// Explicitly select Bay0 
      /// </summary>
      eFSDKStationExplicitBay0 = 7,
      /// <summary>
      /// Explicitly select Bay1 
      /// </summary>
      eFSDKStationExplicitBay1 = 8,
      /// <summary>
      /// Explicitly select Bay2 
      /// </summary>
      eFSDKStationExplicitBay2 = 9,
      /// <summary>
      /// Explicitly select Bay3 
      /// </summary>
      eFSDKStationExplicitBay3 = 10,
      /// <summary>
      /// No contactless encoding preference
      /// </summary>
      eFSDKStationGenericContactless = 11,
      /// <summary>
      /// No contact-chip encoding preference
      /// </summary>
      eFSDKStationGenericContact = 12,
      /// <summary>
      /// SDI 010 External Encoder 
      /// </summary>
      eFSDKStationSDIEncoder = 13,
      /// <summary>
      /// Automated Reader 
      /// </summary>
      eFSDKStationBarcodeReader = 14
   }


   /// <summary>
   /// Public station states from -1 to 10. StationNotSupported is the only negative value, so
   /// status &gt;= StationStatus.CardNotPresent separates every other state from it.
   /// </summary>
   public enum StationStatus
   {
      StationNotSupported = -1,
      /// <summary>
      /// CardNotPresent is 0, which is also default(StationStatus), so a status that was never set
      /// reads as an empty station rather than as StationNotSupported.
      /// </summary>
      CardNotPresent = 0,
      CardPresent = 1,
      CardLoading = 2,
      CardReading = 3,
      CardWriting = 4,
      CardEjecting = 5,
      /// <summary>
      /// Error through ErrorEject occupy 6 to 10 and nothing higher exists, so status &gt;=
      /// StationStatus.Error selects exactly the five error states, while 1 to 5 cover a card
      /// present, loading, reading, writing or ejecting.
      /// </summary>
      Error = 6,
      ErrorRead = 7,
      ErrorWrite = 8,
      ErrorLoad = 9,
      ErrorEject = 10
   }

   /// <summary>
   /// Internal twin of StationStatus, covering the same range from -1 to 10, with each number
   /// naming the same state on both sides.
   /// </summary>
   enum FSDK_STATIONSTATUS
   {
      eFSDKStationNotSupported = -1,
      eFSDKStationCardNotPresent = 0,
      eFSDKStationCardPresent = 1,
      eFSDKStationCardLoading = 2,
      eFSDKStationCardReading = 3,
      eFSDKStationCardWriting = 4,
      eFSDKStationCardEjecting = 5,
      eFSDKStationError = 6,
      eFSDKStationErrorRead = 7,
      eFSDKStationErrorWrite = 8,
      eFSDKStationErrorLoad = 9,
      eFSDKStationErrorEject = 10
   }



   /// <summary>
   /// Public error codes are sparse and grouped in bands by name prefix: hopper at 10 and 11, card
   /// movement from 20 to 26, ribbon from 40 to 52, and so on. An int cast from a gap, such as 7,
   /// yields a value with no name, whose ToString() is just "7" and for which Enum.IsDefined
   /// returns false.
   /// </summary>
   public enum PrinterError
   {
      /// <summary>
      /// Fail is 0 and Success is 1, so default(PrinterError) means failure, and a result being
      /// non-zero does not prove success; only a comparison with PrinterErrorSuccess does.
      /// </summary>
      PrinterErrorFail = 0,
      PrinterErrorSuccess = 1,
      PrinterErrorGeneral = 2,
      PrinterErrorPortError = 3,
      PrinterErrorDataError = 4,
      PrinterErrorDeniedAccess = 5,
      PrinterErrorCoverOpen = 6,
      /// <summary>
      /// Codes 7 to 9 are unassigned; the hopper band starts at 10, so a range test over the low
      /// codes must not assume the numbers are contiguous.
      /// </summary>
      PrinterErrorHopperEmpty = 10,
      PrinterErrorHopperFull = 11,
      PrinterErrorCardFeed = 20,
      PrinterErrorCardJam = 21,
      PrinterErrorCardJamEncoder = 22,
      PrinterErrorCardJamFlipper = 23,
      PrinterErrorCardJamLaminator = 24,
      PrinterErrorCardJamEject = 25,
      PrinterErrorCardNotFound = 26,
      PrinterErrorFlipperJam = 30,
      PrinterErrorFlipperNone = 31,
      PrinterErrorRibbonRFID = 40,
      PrinterErrorRibbonType = 41,
      PrinterErrorRibbonNone = 42,
      PrinterErrorRibbonOut = 43,
      PrinterErrorRibbonBreak = 44,
      PrinterErrorRibbonSensor = 45,
      PrinterErrorRibbonGrade = 46,
      PrinterErrorRibbonSecure = 47,
      PrinterErrorRibbonInvalid1 = 48,
      PrinterErrorRibbonInvalid2 = 49,
      PrinterErrorRibbonInvalid3 = 50,
      PrinterErrorRibbon = 51,
      PrinterErrorRibbonMiscue = 52,
      PrinterErrorMagNone = 60,
      PrinterErrorMagVerifier = 61,
      PrinterErrorMagNoData = 62,
      PrinterErrorSmartNone = 70,
      PrinterErrorProxNone = 80,
      PrinterErrorHeadLift = 90,
      PrinterErrorPassword = 100,
      PrinterErrorLam = 110,
      PrinterErrorLamPower = 111,
      PrinterErrorLamHeaterOff = 112,
      PrinterErrorLamHeaterTimeout = 113,
      PrinterErrorLaminateNone = 114,
      PrinterErrorLaminateType = 115,
      PrinterErrorLaminateRemove = 116,
      PrinterErrorLaminateBreak = 117,
      PrinterErrorLaminateSensor = 118,
      PrinterErrorLaminateOut = 119,
      PrinterErrorLaminateRemoveCal = 120,
      PrinterErrorLaminateRemoveLam1 = 121,
      PrinterErrorLaminateRemoveLam2 = 122,
      PrinterErrorFilmOut = 130,
      PrinterErrorFilmSensor = 131,
      PrinterErrorFilmNone = 132,
      PrinterErrorFilmType = 133,
      PrinterErrorFilmSecure = 134,
      PrinterErrorFilm = 135,
      PrinterErrorEngraver = 136,
      PrinterErrorRibbonGrade2 = 137,
      PrinterErrorRibbonRegion = 138,
      PrinterErrorPlugInSystemError = 140,
      PrinterErrorPlugInCommandDataError = 141,
      PrinterErrorPlugInNotEnabled = 142,
      PrinterErrorPlugInReadyFailure = 143,
      PrinterErrorPlugInCardDockingFailure = 144,
      PrinterErrorPlugInCommandTimeout = 145,
      PrinterErrorPlugInCommandRecoverable = 146,
      PrinterErrorPlugInCommandFatal = 147,
      PrinterErrorPlugInPrintFailure = 148,
      PrinterErrorPlugInCompletionTimeout = 149,
      PrinterErrorPlugInCompletionRecoverable = 150,
      PrinterErrorPlugInCompletionFatal = 151,
      PrinterErrorNoPassword = 152,
      PrinterErrorTransfer = 153,
      PrinterErrorDualOutputComm = 160,
      PrinterErrorDualOutput1Full = 161,
      PrinterErrorDualOutput2Full = 162,
      /// <summary>
      /// From 163 the codes run without a gap up to 222, one value per member, matching the same
      /// run in FSDK_ERROR.
      /// </summary>
      PrinterErrorLamLidOpen = 163,
      PrinterErrorLamHopperFull = 164,
      PrinterErrorLamLiftRetract = 165,
      PrinterErrorLamLiftEngage = 166,
      PrinterErrorLamHeaterError = 167,
      PrinterErrorLamHeaterIRSensor = 168,
      PrinterErrorLamNoCardInputSensor = 169,
      PrinterErrorLamCardJamInputSensor = 170,
      PrinterErrorLamCardJamPos1Sensor = 171,
      PrinterErrorLamCardJamPos2Sensor = 172,
      PrinterErrorLamCardJamFlipper = 173,
      PrinterErrorLamFlipperJam = 174,
      PrinterErrorLamCardJamRotator = 175,
      PrinterErrorLamRotaterJam = 176,
      PrinterErrorLamLam1NotLoaded = 177,
      PrinterErrorLamLam2NotLoaded = 178,
      PrinterErrorLamLam1Jam = 179,
      PrinterErrorLamLam2Jam = 180,
      PrinterErrorLamLam1BreakPatch = 181,
      PrinterErrorLamLam2BreakPatch = 182,
      PrinterErrorLamHeaterWarming = 183,
      PrinterErrorLamHeaterCooling = 184,
      PrinterErrorLamLam1MaterialLow = 185,
      PrinterErrorLamLam2MaterialLow = 186,
      PrinterErrorLamLam1MaterialOut = 187,
      PrinterErrorLamLam2MaterialOut = 188,
      PrinterErrorLamBothMaterialOut = 189,
      PrinterErrorLamStateSequence = 190,
      PrinterErrorLamPatchStateSequence = 191,
      PrinterErrorLamLam1NotAtTOF = 192,
      PrinterErrorLamLam2NotAtTOF = 193,
      PrinterErrorLamLam1NotAtPos1 = 194,
      PrinterErrorLamLam2NotAtPos1 = 195,
      PrinterErrorLamGeneric = 196,
      PrinterErrorLamPatchLoad1Cal = 197,
      PrinterErrorLamPatchLoad2Cal = 198,
      PrinterErrorLamPatchPos1Cal = 199,
      PrinterErrorLamPatchPos2Cal = 200,
      PrinterErrorLamCardPos1Cal = 201,
      PrinterErrorLamCardPos2Cal = 202,
      PrinterErrorLamHopperFullCal = 203,
      PrinterErrorLamInpCal = 204,
      PrinterErrorLamLam1InvMaterialGrade = 205,
      PrinterErrorLamLam2InvMaterialGrade = 206,
      PrinterErrorLamLam1InvMaterialOem = 207,
      PrinterErrorLamLam2InvMaterialOem = 208,
      PrinterErrorLamLam1InvMaterialRegion = 209,
      PrinterErrorLamLam2InvMaterialRegion = 210,
      PrinterErrorLamLam1InvPartner = 211,
      PrinterErrorLamLam2InvPartner = 212,
      PrinterErrorLamI2CChecksum = 213,
      PrinterErrorLamBothNotLoadedW = 214,
      PrinterErrorLamBothNotLoaded = 215,
      PrinterErrorLamNoCardEjected = 216,
      PrinterErrorLamIcLam1Only = 217,
      PrinterErrorPrintHeadResolutionMismatch = 218,
      PrinterErrorPrintHeadConfigMismatch = 219,
      PrinterErrorDualOutputHopperMoveTimeout = 220,
      PrinterErrorCardJamIntoLaserWriter = 221,
      PrinterErrorNoOutputHopper = 222,
      /// <summary>
      /// InvalidProgramFlow, 300, is the only code above 222, so a range test covering the 163 to
      /// 222 run leaves it out.
      /// </summary>
      PrinterErrorInvalidProgramFlow = 300,
      /// <summary>
      /// Unknown is -1, the only negative code, so it compares lower than both Fail and Success; a
      /// test such as value &gt; PrinterError.PrinterErrorSuccess for detecting errors will not
      /// catch it.
      /// </summary>
      PrinterErrorUnknown = -1
   }
   /// <summary>
   /// Internal twin of PrinterError covering exactly the same set of numbers from -1 to 300, so
   /// conversion in either direction is a cast through int, matched by number.
   /// </summary>
   enum FSDK_ERROR
   {
      eFSDKErrorFail = 0,
      eFSDKErrorSuccess = 1,
      eFSDKErrorGeneral = 2,
      eFSDKErrorPortError = 3,
      eFSDKErrorDataError = 4,
      eFSDKErrorDeniedAccess = 5,
      eFSDKErrorCoverOpen = 6,
      eFSDKErrorHopperEmpty = 10,
      eFSDKErrorHopperFull = 11,
      eFSDKErrorCardFeed = 20,
      eFSDKErrorCardJam = 21,
      eFSDKErrorCardJamEncoder = 22,
      eFSDKErrorCardJamFlipper = 23,
      eFSDKErrorCardJamLaminator = 24,
      eFSDKErrorCardJamEject = 25,
      eFSDKErrorCardNotFound = 26,
      eFSDKErrorFlipperJam = 30,
      eFSDKErrorFlipperNone = 31,
      eFSDKErrorRibbonRFID = 40,
      eFSDKErrorRibbonType = 41,
      eFSDKErrorRibbonNone = 42,
      eFSDKErrorRibbonOut = 43,
      eFSDKErrorRibbonBreak = 44,
      eFSDKErrorRibbonSensor = 45,
      eFSDKErrorRibbonGrade = 46,
      eFSDKErrorRibbonSecure = 47,
      eFSDKErrorRibbonInvalid1 = 48,
      eFSDKErrorRibbonInvalid2 = 49,
      eFSDKErrorRibbonInvalid3 = 50,
      eFSDKErrorRibbon = 51,
      eFSDKErrorRibbonMiscue = 52,
      eFSDKErrorMagNone = 60,
      eFSDKErrorMagVerifier = 61,
      eFSDKErrorMagNoData = 62,
      eFSDKErrorSmartNone = 70,
      eFSDKErrorProxNone = 80,
      eFSDKErrorHeadlift = 90,
      eFSDKErrorPassword = 100,
      eFSDKErrorLam = 110,
      eFSDKErrorLamPower = 111,
      eFSDKErrorLamHeaterOff = 112,
      eFSDKErrorLamHeaterTimeout = 113,
      eFSDKErrorLaminateNone = 114,
      eFSDKErrorLaminateType = 115,
      eFSDKErrorLaminateRemove = 116,
      eFSDKErrorLaminateBreak = 117,
      eFSDKErrorLaminateSensor = 118,
      eFSDKErrorLaminateOut = 119,
      eFSDKErrorLaminateRemoveCal = 120,
      eFSDKErrorLaminateRemoveLam1 = 121,
      eFSDKErrorLaminateRemoveLam2 = 122,
      eFSDKErrorFilmOut = 130,
      eFSDKErrorFilmSensor = 131,
      eFSDKErrorFilmNone = 132,
      eFSDKErrorFilmType = 133,
      eFSDKErrorFilmSecure = 134,
      eFSDKErrorFilm = 135,
      eFSDKErrorEngraver = 136,
      eFSDKErrorRibbonGrade2 = 137,
      eFSDKErrorRibbonRegion = 138,
      eFSDKErrorPlugInSystemError = 140,
      eFSDKErrorPlugInCommandDataError = 141,
      eFSDKErrorPlugInNotEnabled = 142,
      eFSDKErrorPlugInReadyFailure = 143,
      eFSDKErrorPlugInCardDockingFailure = 144,
      eFSDKErrorPlugInCommandTimeout = 145,
      eFSDKErrorPlugInCommandRecoverable = 146,
      eFSDKErrorPlugInCommandFatal = 147,
      eFSDKErrorPlugInPrintFailure = 148,
      eFSDKErrorPlugInCompletionTimeout = 149,
      eFSDKErrorPlugInCompletionRecoverable = 150,
      eFSDKErrorPlugInCompletionFatal = 151,
      eFSDKErrorNoPassword = 152,
      eFSDKErrorTransfer = 153,
      eFSDKErrorDualOutputComm = 160,
      eFSDKErrorDualOutput1Full = 161,
      eFSDKErrorDualOutput2Full = 162,
      /// <summary>
      /// Member names switch to a different style from here on, but the numbers keep running from
      /// 163 to 222 with no gaps, pairing entry by entry with PrinterError.
      /// </summary>
      eFSDKERR_LAM_LID_OPEN = 163,
      eFSDKERR_LAM_HOPPER_FULL = 164,
      eFSDKERR_LAM_LIFT_RETRACT = 165,
      eFSDKERR_LAM_LIFT_ENGAGE = 166,
      eFSDKERR_LAM_HEATER = 167,
      eFSDKERR_LAM_HEATER_IR_SNR = 168,
      eFSDKERR_LAM_NO_CARD_INPUT_SNR = 169,
      eFSDKERR_LAM_CARD_JAM_INPUT_SNR = 170,
      eFSDKERR_LAM_CARD_JAM_POS1_SNR = 171,
      eFSDKERR_LAM_CARD_JAM_POS2_SNR = 172,
      eFSDKERR_LAM_CARD_JAM_FLIPPER = 173,
      eFSDKERR_LAM_FLIPPER_JAM = 174,
      eFSDKERR_LAM_CARD_JAM_ROTATOR = 175,
      eFSDKERR_LAM_ROTATOR_JAM = 176,
      eFSDKERR_LAM1_NOT_LOADED = 177,
      eFSDKERR_LAM2_NOT_LOADED = 178,
      eFSDKERR_LAM1_LAMINATION_JAM = 179,
      eFSDKERR_LAM2_LAMINATION_JAM = 180,
      eFSDKERR_LAM1_UNABLE_BREAK_PATCH = 181,
      eFSDKERR_LAM2_UNABLE_BREAK_PATCH = 182,
      eFSDKERR_HEATER_WARMING = 183,
      eFSDKERR_HEATER_COOLING = 184,
      eFSDKERR_LAM1_LAMINATE_LOW = 185,
      eFSDKERR_LAM2_LAMINATE_LOW = 186,
      eFSDKERR_LAM1_LAMINATE_OUT = 187,
      eFSDKERR_LAM2_LAMINATE_OUT = 188,
      eFSDKERR_LAM1_2_LAMINATE_OUT = 189,
      eFSDKERR_MARQUEE_LAM_SEQUENCER = 190,
      eFSDKERR_PATCH_SEQUENCER = 191,
      eFSDKERR_LAM1_NOT_ATTOF = 192,
      eFSDKERR_LAM2_NOT_ATTOF = 193,
      eFSDKERR_LAM1_NOT_ATPOS1 = 194,
      eFSDKERR_LAM2_NOT_ATPOS2 = 195,
      eFSDKERR_LAM_MARQUEE_GENERIC = 196,
      eFSDKERR_LAM_PATCH_LOAD1_CALIB_ERROR = 197,
      eFSDKERR_LAM_PATCH_LOAD2_CALIB_ERROR = 198,
      eFSDKERR_LAM_PATCH_POS1_CALIB_ERROR = 199,
      eFSDKERR_LAM_PATCH_POS2_CALIB_ERROR = 200,
      eFSDKERR_LAM_CARD_POS1_CALIB_ERROR = 201,
      eFSDKERR_LAM_CARD_POS2_CALIB_ERROR = 202,
      eFSDKERR_LAM_HOPPER_FULL_CALIB_ERROR = 203,
      eFSDKERR_LAM_CARD_IN_CALIB_ERROR = 204,
      eFSDKERR_LAM1_INVALID_GRADE = 205,
      eFSDKERR_LAM2_INVALID_GRADE = 206,
      eFSDKERR_LAM1_INVALID_OEM = 207,
      eFSDKERR_LAM2_INVALID_OEM = 208,
      eFSDKERR_LAM1_INVALID_REGION = 209,
      eFSDKERR_LAM2_INVALID_REGION = 210,
      eFSDKERR_LAM1_INVALID_PARTNER_ID = 211,
      eFSDKERR_LAM2_INVALID_PARTNER_ID = 212,
      eFSDKERR_I2C_CHECKSUM_ERROR = 213,
      eFSDKERR_LAM1_2_NOT_LOADED_W = 214,
      eFSDKERR_LAM1_2_NOT_LOADED = 215,
      eFSDKERR_LAM_NO_CARD_EJECTED = 216,
      eFSDKERR_IC_LAM1_ONLY = 217,
      eFSDKERR_PRINTHEAD_RESOLUTION_MISMATCH = 218,
      eFSDKERR_PRINTHEAD_CONFIG_MISMATCH = 219,
      eFSDKERR_SHUTTLE_MOVE_TIMEOUT = 220,
      eFSDKERR_CARD_JAM_INTO_LW = 221,
      eFSDKERR_NO_OUTPUT_HOPPER = 222,
      eFSDKErrorInvalidProgramFlow = 300,
      /// <summary>
      /// Unknown is -1 here as in PrinterError, so casting it through int lands on
      /// PrinterErrorUnknown rather than on an undefined value.
      /// </summary>
      eFSDKErrorUnknown = -1
   }

}
