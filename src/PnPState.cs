/*
 * Attachment states numbered 0 to 2, so ATTACHED is the default value.
 */
namespace CSProxy
{
    public enum PnPState
    {        
        ATTACHED = 0,
        DETACHED = 1,
        NO_CHANGE = 2
        
    }
}
