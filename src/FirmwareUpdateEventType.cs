using System;
namespace CSProxy
{
    /// <summary>
    /// Values run 11 to 16 in the order of an update session: session start, download start,
    /// progress, download end, session end, then status.
    /// </summary>
    public enum FirmwareUpdateEventType
    {
        SCANNER_UF_SESS_START = 11, // Update Firmware Session Start
        SCANNER_UF_DL_START = 12, // Update Firmware Download start
        SCANNER_UF_DL_PROGRESS = 13, // Update firmware Download Progress
        SCANNER_UF_DL_END = 14, // Update Firmware Download End
        SCANNER_UF_SESS_END = 15, // Update Firmware Session End        
        SCANNER_UF_STATUS = 16, // Update Firmware status e.g, success or failure etc
    }
}
