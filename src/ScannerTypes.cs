/*
 * Scanner type codes that are neither contiguous nor in numeric order, with 0, 4 and 5 unassigned.
 */
namespace CSProxy
{
    public enum ScannerTypes
    {
        ALL = 1,
        SNAPI = 2,                        
        IBMHID = 6,
        SSI = 3,
        NIXMODB = 7,
        HIDKB = 8,
        IBMTT = 9,
    }
}
