/*
 * Callback type for handlers receiving one CSFirmwareUpdateEvent per invocation.
 */
namespace CSProxy {    
    public delegate void FirmwareUpdateEventHandler(CSFirmwareUpdateEvent fwEvent);
}
