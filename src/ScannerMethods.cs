/*
 * Numeric operation codes grouped by range. The 1000s cover version and event registration, the
 * 1500s device claim and release, and the 2000s device actions. Codes 3000 to 4000 cover capture,
 * the 5000s attributes, topology and firmware, and the 6000s actions, serial settings, host mode
 * and keyboard emulation.
 */
namespace CSProxy
{
       ///<summary>
       ///This enumerator defines all the API methods.
       ///</summary>
    public enum ScannerMethods
    {
        GET_VERSION = 1000,
        REGISTER_FOR_EVENTS = 1001,
        UNREGISTER_FOR_EVENTS = 1002,

        CLAIM_DEVICE = 1500,
        RELEASE_DEVICE = 1501,

        /// <summary>
        /// Codes in this range are not contiguous, since 2004, 2006 to 2008, 2015 and 2017 are
        /// unassigned.
        /// </summary>
        ABORT_MACROPDF = 2000,
        ABORT_UPDATE_FIRMWARE = 2001,

        AIM_OFF = 2002,
        AIM_ON = 2003,

        FLUSH_MACROPDF = 2005,

        DEVICE_LED_OFF = 2009,
        DEVICE_LED_ON = 2010,

        DEVICE_PULL_TRIGGER = 2011,
        DEVICE_RELEASE_TRIGGER = 2012,

        SCAN_DISABLE = 2013,
        SCAN_ENABLE = 2014,

        DEVICE_SET_PARAMETERS = 2016,

        DEVICE_BEEP_CONTROL = 2018,

        REBOOT_SCANNER = 2019,

        ATTR_GETALL = 5000,
        ATTR_GET = 5001,
        ATTR_GETNEXT = 5002,
        ATTR_SET = 5004,

        ATTR_STORE = 5005,

        GET_DEVICE_TOPOLOGY = 5006,

        SET_SERIAL_PORT_SETTINGS = 6101,
        DEVICE_SWITCH_HOST_MODE = 6200,

        /// <summary>
        /// Every value is explicit, so these capture codes can sit out of numeric order without
        /// changing anything.
        /// </summary>
        DEVICE_CAPTURE_IMAGE = 3000,
        DEVICE_CAPTURE_BARCODE = 3500,
        DEVICE_CAPTURE_VIDEO = 4000,

        START_NEW_FIRMWARE = 5014,
        UPDATE_FIRMWARE_FROM_DAT = 5016,
        UPDATE_FIRMWARE_FROM_PLUGIN = 5017,
        TUNNELED_FIRMWARE_UPDATE = 5018,

        SET_ACTION = 6000,

        KEYBOARD_EMULATOR_ENABLE = 6300,
        KEYBOARD_EMULATOR_SET_LOCALE = 6301,
        KEYBOARD_EMULATOR_GET_CONFIG = 6302,
       

       



    }
}
