/*
 * Data-bit choices whose numeric values equal the bit count, seven or eight.
 */
namespace CSProxy
{
    public enum DataBit
    {        
        DB7 = 7,
        DB8 = 8        
    }
}
