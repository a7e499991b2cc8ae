namespace CSProxy
{
    /// <summary>
    /// The codes that CoreScannerProxy sends to and reads from the scanner service, each taken
    /// from the project's enum that already names it.
    /// </summary>
    internal class Constants
    {
        internal enum ScannerCommands
        {
            GET_VERSION = ScannerMethods.GET_VERSION,
            SET_EVENT = ScannerMethods.REGISTER_FOR_EVENTS,
            CLAIM_DEVICE = ScannerMethods.CLAIM_DEVICE,
            UNCLAIM_DEVICE = ScannerMethods.RELEASE_DEVICE,
            ABORT_MACRO_PDF = ScannerMethods.ABORT_MACROPDF,
            FIRMWARE_UPDATE_ABORT = ScannerMethods.ABORT_UPDATE_FIRMWARE,
            AIM_OFF = ScannerMethods.AIM_OFF,
            AIM_ON = ScannerMethods.AIM_ON,
            FLUSH_MACRO_PDF = ScannerMethods.FLUSH_MACROPDF,
            LED_OFF = ScannerMethods.DEVICE_LED_OFF,
            LED_ON = ScannerMethods.DEVICE_LED_ON,
            PULL_TRIGGER = ScannerMethods.DEVICE_PULL_TRIGGER,
            RELEASE_TRIGGER = ScannerMethods.DEVICE_RELEASE_TRIGGER,
            SCAN_DISABLE = ScannerMethods.SCAN_DISABLE,
            SCAN_ENABLE = ScannerMethods.SCAN_ENABLE,
            BEEP_SCANNER = ScannerMethods.DEVICE_BEEP_CONTROL,
            REBOOT_SCANNER = ScannerMethods.REBOOT_SCANNER,
            GET_ALL_ATTRIBUTE = ScannerMethods.ATTR_GETALL,
            GET_ATTRIBUTE = ScannerMethods.ATTR_GET,
            GET_NEXT_ATTRIBUTE = ScannerMethods.ATTR_GETNEXT,
            SET_ATTRIBUTE = ScannerMethods.ATTR_SET,
            SET_ATTRIBUTE_PERMANENT = ScannerMethods.ATTR_STORE,
            GET_DEVICE_TOPOLOGY = ScannerMethods.GET_DEVICE_TOPOLOGY,
            SET_SERIAL_PARAMS = ScannerMethods.SET_SERIAL_PORT_SETTINGS,
            DEVICE_COMM_SETPARAMS = ScannerMethods.DEVICE_SWITCH_HOST_MODE,
            SCAN_IMAGE = ScannerMethods.DEVICE_CAPTURE_IMAGE,
            GO_TO_BARCODE_MODE = ScannerMethods.DEVICE_CAPTURE_BARCODE,
            LIVE_VIDEO = ScannerMethods.DEVICE_CAPTURE_VIDEO,
            LAUNCH_NEW_FIRMWARE = ScannerMethods.START_NEW_FIRMWARE,
            FIRMWARE_UPDATE_FROM_DAT = ScannerMethods.UPDATE_FIRMWARE_FROM_DAT,
            FIRMWARE_UPDATE = ScannerMethods.UPDATE_FIRMWARE_FROM_PLUGIN,
            TUNNELED_FIRMWARE_UPDATE = ScannerMethods.TUNNELED_FIRMWARE_UPDATE,
            SET_ACTION = ScannerMethods.SET_ACTION,
            KB_EMULATOR = ScannerMethods.KEYBOARD_EMULATOR_ENABLE,
            KB_EMULATOR_LOCALE = ScannerMethods.KEYBOARD_EMULATOR_SET_LOCALE,
            KB_EMULATOR_SETTINGS = ScannerMethods.KEYBOARD_EMULATOR_GET_CONFIG
        }

        /// <summary>
        /// The same codes that Scanner.SetImageFormat sends to attribute 0x130.
        /// </summary>
        internal enum ImageFormats
        {
            IMAGE_FORMAT_JPEG = ImageFormat.JPEG,
            IMAGE_FORMAT_BMP = ImageFormat.BMP,
            IMAGE_FORMAT_TIFF = ImageFormat.TIFF
        }

        /// <summary>
        /// XMLProcessor casts the event type straight to PnPState, so the two must agree.
        /// </summary>
        internal enum PNP_EVENT
        {
            EVENT_DATA_DEVICE_ATTACH = PnPState.ATTACHED,
            EVENT_DATA_DEVICE_DETACH = PnPState.DETACHED
        }

        /// <summary>
        /// The empty entry that RegisterForEvents and UnRegisterForEvents skip.
        /// </summary>
        internal enum CSEvents
        {
            NONE = 0
        }

        /// <summary>
        /// The empty entry that Open does not count.
        /// </summary>
        internal enum ScannerTypes
        {
            SCANNER_TYPE_NONE = 0
        }

        /// <summary>
        /// The event type that comes with a decoded barcode.
        /// </summary>
        internal enum BarCodeEvents
        {
            EVENT_RECEIVE_BARCODE = 1
        }

        /// <summary>
        /// The event type that comes with a captured image.
        /// </summary>
        internal enum ImageEvents
        {
            EVENT_RECEIVE_IMAGE = 1
        }
    }
}
