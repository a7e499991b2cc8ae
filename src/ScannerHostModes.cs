/*
 * Host modes without explicit values, so they are numbered 0 to 5 in declaration order.
 */
namespace CSProxy
{
    public enum ScannerHostModes
    {
        USB_HIDKB,
        USB_IBMHID,
        SNAPI_WITH_IMAGING,
        SNAPI_WO_IMAGING,
        USB_IBMTT,
        USB_OPOS
    }
}
