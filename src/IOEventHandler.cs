/*
 * Parameterless callback type, so handlers receive no event data at all.
 */
namespace CSProxy
{
    public delegate void IOEventHandler();
}
