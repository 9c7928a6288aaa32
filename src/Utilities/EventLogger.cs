/*
 * Holds two event-log constants next to AddEventEntry, whose empty body makes each call do
 * nothing.
 */
namespace LISSDataManager1V0.Utilities
{
    public class EventLogger
    {
        private const string EVENT_APPNAME = "Example Software LISS Manager";
        private const string EVENT_TYPE = "Application";

        public static void AddEventEntry(string title, string message)
        {
        }
    }
}
