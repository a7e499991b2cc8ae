/*
 * Callback type receiving one CSCommadResponseEvent with its method, status and output.
 */
namespace CSProxy
{
    public delegate void CommandResponseEventHandler(CSCommadResponseEvent commandResponseEvent);
}
