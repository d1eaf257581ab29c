/*
 * Groups static helpers that raise string, bool, parameterless and exception events by calling the
 * delegate directly. A multicast delegate runs its subscribers in turn on the caller's thread, and
 * an exception thrown by one subscriber stops the remaining ones and reaches the caller.
 */
namespace AlraLio.Utility
{
    public class GenericEventWithStringHandlerHelper
    {
        /// <summary>
        /// With no subscribers nothing happens, here and in each helper below.
        /// </summary>
        public static void FireEvent(GenericEventWithStringHandler eventHandler, string str)
        {
            if (eventHandler != null)
            {
                eventHandler(str);
            }
        }
    }

    public class GenericEventWithBoolHandlerHelper
    {
        public static void FireEvent(GenericEventWithBoolHandler eventHandler, bool b)
        {
            if (eventHandler != null)
            {
                eventHandler(b);
            }
        }
    }

    public class GenericEventHandlerHelper
    {
        public static void FireEvent(GenericEventHandler eventHandler)
        {
            if (eventHandler != null)
            {
                eventHandler();
            }
        }
    }

    public class GenericErrorEventHandlerHelper
    {
        /// <summary>
        /// The exception is handed to subscribers as an argument and is never thrown here.
        /// </summary>
        public static void FireEvent(GenericErrorEventHandler eventHandler, System.Exception exception)
        {
            if (eventHandler != null)
            {
                eventHandler(exception);
            }
        }
    }
}
