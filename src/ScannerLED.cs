/*
 * LED colours that each sit on a separate bit, so values can be OR-combined.
 */
namespace CSProxy
{
    public enum ScannerLED
    {
        GREEN = 1,
        YELLOW = 2,
        RED = 4                
    }
}
