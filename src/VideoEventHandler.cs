/*
 * Callback type for handlers receiving one CSVideo per invocation.
 */
namespace CSProxy
{
    public delegate void VideoEventHandler(CSVideo video);
}
