/*
 * Parity options, where NONE is 0, so an unset Parity field reads as NONE.
 */
namespace CSProxy
{
    public enum Parity
    {
        ODD = 1,
        EVEN = 2,
        NONE = 0
    }
}
