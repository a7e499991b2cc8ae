/*
 * Callback type pairing a NotificationTypes value with the Scanner it concerns.
 */
namespace CSProxy
{
    public delegate void NotificationEventHandler(NotificationTypes type, Scanner scanner);
}
