/*
 * Stop-bit choices for CSSerialSettings, numbered 1 to 3 in declaration order.
 */
namespace CSProxy
{
    public enum StopBit
    {        
        SB1 = 1,
        SB1nHalf = 2,
        SB2 = 3        
    }
}
