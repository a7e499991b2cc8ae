/*
 * Serial speeds whose numeric values equal the rate, so an int cast yields the rate itself.
 */
namespace CSProxy
{
    public enum BaudRate
    {
        BR9600= 9600,
        BR19200 = 19200,
        BR38400 = 38400,
        BR57600 = 57600,
        BR115200 = 115200        
    }
}
