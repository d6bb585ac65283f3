/*
 * Holds fixed text keys for exchanging data with the printer's status monitor. Each REG key is
 * followed by the LABEL keys listed under it. The class has no methods and no state to set up, and
 * code in the same assembly reads the values directly. Each const is copied into the calling code
 * when that code is built. Several keys share the same text, so a string value alone does not
 * always show which constant produced it.
 */

namespace Garderio.PrinterSDK
{
    /// <summary>
    /// Declared without an access modifier, so the class is internal and visible only inside this
    /// assembly. It is not static, yet every member is reached through the type name, and nothing
    /// here needs an instance.
    /// </summary>
    class DorsaliaData
    {
        // OEMMon registry strings
        internal const string OEMMON_REG_CARD_COUNT = "CardCount";
        internal const string OEMMON_REG_DEVICE_INFO = "ConfigInfo";
        internal const string OEMMON_LABEL_DEVICE_MAG = "MagModule";
        internal const string OEMMON_LABEL_DEVICE_LAM = "LamModule";
        internal const string OEMMON_LABEL_DEVICE_FLIPPER = "FlipperModule";
        internal const string OEMMON_LABEL_DEVICE_DOCKING = "DockingStation";
        internal const string OEMMON_LABEL_DEVICE_SMART_CARD = "SmartCard";
        internal const string OEMMON_LABEL_DEVICE_MIFARE = "MifareEncoder";
        internal const string OEMMON_LABEL_DEVICE_HID_PROX = "ProxEncoder";
        internal const string OEMMON_LABEL_DEVICE_ICLASS = "iClassEncoder";
        internal const string OEMMON_LABEL_DEVICE_SECUREMARK = "SecureMark";
        internal const string OEMMON_LABEL_DEVICE_DUALHOPPER = "DualHopper";
        internal const string OEMMON_LABEL_DEVICE_IOHOPPER = "IOHopper";
        internal const string OEMMON_LABEL_DEVICE_LASERENGRAVER = "LaserEngraver";
        internal const string OEMMON_LABEL_DEVICE_LASERENCODER = "LaserEncoder";
        internal const string OEMMON_LABEL_DEVICE_BARCODEREADER = "BarcodeReader";
        internal const string OEMMON_LABEL_DEVICE_DUALOUTPUTHOPPER = "DualOutputHopper";
        internal const string OEMMON_LABEL_DEVICE_600_DPI = "600DPIHead";
        /// <summary>
        /// Unlike its neighbours, this is a static field rather than a const. Its value is read at
        /// run time, any code in the assembly can reassign it, and it cannot appear in a switch
        /// case label or an attribute argument.
        /// </summary>
        internal static string OEMMON_REG_CONFIG_FILE = "ConfigurationFile";
        internal const string OEMMON_REG_FILM_INFO = "FilmInfo";
        /// <summary>
        /// The film, laminate and ribbon field labels use identical text, such as PartNumber, Grade
        /// and PercentRemaining. The entry key they are read under is therefore what decides which
        /// supply a value describes.
        /// </summary>
        internal const string OEMMON_LABEL_FILM_PART_NUMBER = "PartNumber";
        internal const string OEMMON_LABEL_FILM_OEM_PART_NUMBER = "OEMPartNumber";
        internal const string OEMMON_LABEL_FILM_GRADE = "Grade";
        internal const string OEMMON_LABEL_FILM_TYPE = "Type";
        internal const string OEMMON_LABEL_FILM_MATERIAL = "Material";
        internal const string OEMMON_LABEL_FILM_PERCENT_REMAINING = "PercentRemaining";
        internal const string OEMMON_REG_HOPPER_SELECT = "HopperSelect";
        /// <summary>
        /// Two laminate entry keys, ending in 0 and 1, give one entry each, and the same set of
        /// laminate field labels serves both.
        /// </summary>
        internal const string OEMMON_REG_LAMINATE_INFO_0 = "LaminateInfo_0";
        internal const string OEMMON_REG_LAMINATE_INFO_1 = "LaminateInfo_1";
        internal const string OEMMON_LABEL_LAMINATE_PART_NUMBER = "PartNumber";
        internal const string OEMMON_LABEL_LAMINATE_OEM_PART_NUMBER = "OEMPartNumber";
        internal const string OEMMON_LABEL_LAMINATE_GRADE = "Grade";
        internal const string OEMMON_LABEL_LAMINATE_TYPE = "Type";
        internal const string OEMMON_LABEL_LAMINATE_MATERIAL = "Material";
        internal const string OEMMON_LABEL_LAMINATE_PERCENT_REMAINING = "PercentRemaining";
        internal const string OEMMON_REG_LCD_INFO = "LCDInfo";
        internal const string OEMMON_REG_MAG_DATA = "MagData";
        /// <summary>
        /// Each magnetic track has its own label, Track1 to Track3, listed under the MagData entry
        /// key.
        /// </summary>
        internal const string OEMMON_LABEL_MAG_DATA_TRACK1 = "Track1";
        internal const string OEMMON_LABEL_MAG_DATA_TRACK2 = "Track2";
        internal const string OEMMON_LABEL_MAG_DATA_TRACK3 = "Track3";
        internal const string OEMMON_REG_MONITORING = "Monitoring";
        internal const string OEMMON_LABEL_MONITORING_RIBBON = "LowRibbon";
        internal const string OEMMON_LABEL_MONITORING_FILM = "LowFilm";
        internal const string OEMMON_LABEL_MONITORING_LAMINATE = "LowLaminate";
        internal const string OEMMON_LABEL_MONITORING_CLEAN = "CleanPrinter";
        /// <summary>
        /// This has the same text as OEMMON_REG_ERROR_PRINTER below. A comparison against the
        /// string value cannot tell this monitoring label apart from that entry key.
        /// </summary>
        internal const string OEMMON_LABEL_MONITORING_ERROR = "PrinterError";
        internal const string OEMMON_LABEL_MONITORING_PASSWORD = "PasswordPrompt";
        internal const string OEMMON_REG_PASSTHROUGH_IN = "PassthroughIn";
        internal const string OEMMON_REG_PASSTHROUGH_OUT = "PassthroughOut";
        internal const string OEMMON_REG_MOVE_TO = "MoveTo";
        internal const string OEMMON_REG_MOVE_TO_EX = "MoveToEx";
        /// <summary>
        /// The text Password also appears as OEMMON_LABEL_SECURITY_PASSWORD, so the two constants
        /// differ only in name and in where they are used.
        /// </summary>
        internal const string OEMMON_REG_PASSWORD = "Password";
        internal const string OEMMON_REG_PASSWORD_DISABLE = "DisablePassword";
        internal const string OEMMON_REG_PASSWORD_ENABLE = "EnablePassword";
        internal const string OEMMON_REG_PASSWORD_SET_ADMIN = "SetAdminPassword";
        internal const string OEMMON_REG_PASSWORD_SET_USER = "SetUserPassword";
        internal const string OEMMON_REG_RIBBON_INFO = "RibbonInfo";
        internal const string OEMMON_LABEL_RIBBON_PART_NUMBER = "PartNumber";
        internal const string OEMMON_LABEL_RIBBON_OEM_PART_NUMBER = "OEMPartNumber";
        internal const string OEMMON_LABEL_RIBBON_GRADE = "Grade";
        internal const string OEMMON_LABEL_RIBBON_TYPE = "Type";
        internal const string OEMMON_LABEL_RIBBON_MATERIAL = "Material";
        internal const string OEMMON_LABEL_RIBBON_PERCENT_REMAINING = "PercentRemaining";
        internal const string OEMMON_REG_SECURITY_IMAGE_FILE = "SecureImageFile";
        /// <summary>
        /// This shares the text SecureImageFile with OEMMON_REG_SECURITY_IMAGE_FILE, so both names
        /// yield the same key. The back-side fluorescent key has its own distinct text.
        /// </summary>
        internal const string OEMMON_REG_FLUORESCENT_IMAGE_FILE_FRONT = "SecureImageFile";
        internal const string OEMMON_REG_FLUORESCENT_IMAGE_FILE_BACK = "SecureImageFileBack";
        internal const string OEMMON_REG_INHIBIT_IMAGE_FILE_FRONT = "InhibitImageFileFront";
        internal const string OEMMON_REG_INHIBIT_IMAGE_FILE_BACK = "InhibitImageFileBack";
        internal const string OEMMON_REG_SECURITY_INFO = "SecurityInfo";
        internal const string OEMMON_LABEL_SECURITY_PASSWORD = "Password";
        internal const string OEMMON_LABEL_SECURITY_VALIDATION = "Validation";
        internal const string OEMMON_LABEL_SECURITY_OEM_SUPPLIES = "OemSupplies";
        internal const string OEMMON_REG_SECURITY_OEM_ENABLE = "EnableOemSupplies";
        internal const string OEMMON_REG_SECURITY_OEM_ID = "OemIdentifier";
        internal const string OEMMON_REG_SERIAL_NUMBER = "SerialNumber";
        internal const string OEMMON_REG_SETTINGS_CURRENT = "CurrentSettings";
        internal const string OEMMON_REG_SETTINGS_DEFAULT = "DefaultSettings";
        internal const string OEMMON_REG_SETTINGS_INIT = "InitializeSettings";
        internal const string OEMMON_REG_SIMULATE_BUTTON_PRESS = "SimulateButtonPress";
        internal const string OEMMON_REG_STATION_STATUS = "StationStatus";
        internal const string OEMMON_REG_STATUS_PRINTER = "PrinterStatus";
        /// <summary>
        /// Printer errors and device errors use separate entry keys, PrinterError and DeviceError.
        /// The printer one matches the monitoring label noted above.
        /// </summary>
        internal const string OEMMON_REG_ERROR_PRINTER = "PrinterError";
        internal const string OEMMON_REG_ERROR_DEVICE = "DeviceError";
        internal const string OEMMON_REG_CURRENT_ACTIVITY = "CurrentActivity";
        internal const string OEMMON_REG_UTILITY_COMMAND = "UtilityCommand";
        internal const string OEMMON_REG_VERSION_INFO = "VersionInfo";
        /// <summary>
        /// Firmware is the only field label listed under the VersionInfo entry key.
        /// </summary>
        internal const string OEMMON_LABEL_VERSION_FIRMWARE = "Firmware";
        /// <summary>
        /// Sensor status is a standalone entry key with no field labels listed after it.
        /// </summary>
        internal const string OEMMON_REG_SENSOR_STATUS = "SensorStatus";
    }
}
