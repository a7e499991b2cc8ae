/*
 * Notification modes numbered 1 to 3, so the default value 0 names none.
 */
namespace CSProxy
{
    public enum NotificationTypes
    {        
        BARCODE_MODE = 1,
        IMAGE_MODE = 2,
        VIDEO_MODE = 3
    }
}
