/*
 * Callback type pairing a PnPState value with the Scanner it concerns.
 */
namespace CSProxy
{
    public delegate void PnPEventHandler(PnPState pnPState, Scanner s); 
}
