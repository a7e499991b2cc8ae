/*
 * Event kinds that each sit on a separate bit, so they can be OR-combined into one mask.
 */
namespace CSProxy
{
    public enum ScannerEvents
    {
        BARCODE = 0x0001,
        IMAGE = 0x0002,
        VIDEO = 0x0004,
        RMD = 0x0008,
        PNP = 0x0010,
        OTHER = 0x0020
                    
    }
}
