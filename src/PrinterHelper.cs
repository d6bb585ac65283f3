namespace Garderio.PrinterSDK
{
    /// <summary>
    /// The activity the printer is currently performing.
    /// </summary>
    public enum CurrentActivity
    {
        /// <summary> Current state is unmapped by SDK = -2.</summary>
        CurrentActivityUnmapped = -2,
        /// <summary>Current state is unknown = -1.</summary>
        CurrentActivityUnknown = -1,
        /// <summary> Printer is idle.</summary>
        CurrentActivityIdle = 0,
        /// <summary> Printer is ready.</summary>
        CurrentActivityReady = 1,
        /// <summary> Printer is printing.</summary>
        CurrentActivityPrinting = 2,
        /// <summary> Printer has been paused.</summary>
        CurrentActivityPaused = 3,
        /// <summary> Waiting for eject.</summary>
        CurrentActivityWaitingForEject = 4,
        /// <summary> The current job has been cancelled</summary>
        CurrentActivityCancel = 5,
        /// <summary> Printer has an fatal error</summary>
        CurrentActivityException = 6,
        /// <summary> Card is in the hopper </summary>
        CurrentActivityCardHopper = 20,
        /// <summary> Card is feeding to printhead feed location. </summary>
        CurrentActivityCardFeeding = 21,
        /// <summary> Printer is flipping the card</summary>
        CurrentActivityCardFlipping = 22,
        /// <summary> Card eject</summary>
        CurrentActivityCardEjecting = 23,
        /// <summary> Card handoff</summary>
        CurrentActivityCardHandoff = 24,
        /// <summary> Waiting to encode. </summary>
        CurrentActivityEncodeWait = 30,
        /// <summary> Encoding magnetic stripe </summary>
        CurrentActivityEncodeMagStrip = 31,
        /// <summary>  Encoding contact smart card </summary>
        CurrentActivityEncodeContact = 32,
        /// <summary> Encoding contactless smart card </summary>
        CurrentActivityEncodeContactless = 33,
        /// <summary> Encoding proximity card</summary>
        CurrentActivityEncodeProx = 34,
        /// <summary> Heating up</summary>
        CurrentActivityTransferHeating = 70,
        /// <summary> Cooling down</summary>
        CurrentActivityTransferCooling = 71,
        /// <summary> Maintaining temperature</summary>
        CurrentActivityTransferBusy = 72,
        /// <summary> Waiting on hot laminator</summary>
        CurrentActivityLamWaiting = 90,
        /// <summary> Utility command</summary>	
        CurrentActivityUtilityCommand = 91,
        /// <summary> Busy - Used when the printer status is unknown by the SDK and thus is in an unmapped state</summary>
        CurrentActivityBusy = 92
    }

    /// <summary>
    /// Internal definition of Current Activity 
    /// </summary>
    internal enum FSDK_CURRENT_ACTIVITY
    {
        eFSDKCurrentActivityUnmapped = -2,
        eFSDKCurrentActivityUnknown = -1,
        eFSDKCurrentActivityIdle = 0,
        eFSDKCurrentActivityReady = 1,
        eFSDKCurrentActivityPrinting = 2,
        eFSDKCurrentActivityPaused = 3,
        eFSDKCurrentActivityWaitingForEject = 4,
        eFSDKCurrentActivityCancel = 5,
        eFSDKCurrentActivityException = 6,
        eFSDKCurrentActivityCardHopper = 20,
        eFSDKCurrentActivityCardFeeding = 21,
        eFSDKCurrentActivityCardFlipping = 22,
        eFSDKCurrentActivityCardEjecting = 23,
        eFSDKCurrentActivityCardHandoff = 24,
        eFSDKCurrentActivityEncodeWait = 30,
        eFSDKCurrentActivityEncodeMagStrip = 31,
        eFSDKCurrentActivityEncodeContact = 32,
        eFSDKCurrentActivityEncodeContactless = 33,
        eFSDKCurrentActivityEncodeProx = 34,
        eFSDKCurrentActivityTransferHeating = 70,
        eFSDKCurrentActivityTransferCooling = 71,
        eFSDKCurrentActivityTransferBusy = 72,
        eFSDKCurrentActivityLamWaiting = 90, // Waiting on hot laminator
        eFSDKCurrentActivityUtilityCommand = 91, // Utility command
        eFSDKCurrentActivityBusy = 92  	  // Busy - Used when the printer status is unknown by the SDK and thus is in an unmapped state	
    }
}
