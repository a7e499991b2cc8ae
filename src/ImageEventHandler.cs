/*
 * Callback type for handlers receiving one CSImage per invocation.
 */
namespace CSProxy
{
    public delegate void ImageEventHandler(CSImage image);
}
