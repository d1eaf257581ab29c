namespace AlraLio.Utility
{
    public class GenericEventWithStringHandlerHelper
    {
        /// <summary>
        /// Each helper in this file copies the delegate to a local first, so the null check and the
        /// call use the same delegate. With no subscribers nothing happens.
        /// </summary>
        public static void FireEvent(GenericEventWithStringHandler eventHandler, string str)
        {
            GenericEventWithStringHandler handler = eventHandler;

            if (handler != null)
            {
                handler(str);
            }
        }
    }

    public class GenericEventWithBoolHandlerHelper
    {
        public static void FireEvent(GenericEventWithBoolHandler eventHandler, bool b)
        {
            GenericEventWithBoolHandler handler = eventHandler;

            if (handler != null)
            {
                handler(b);
            }
        }
    }

    public class GenericEventHandlerHelper
    {
        public static void FireEvent(GenericEventHandler eventHandler)
        {
            GenericEventHandler handler = eventHandler;

            if (handler != null)
            {
                handler();
            }
        }
    }

    public class GenericErrorEventHandlerHelper
    {
        /// <summary>
        /// The exception is passed through as given, and null is allowed.
        /// </summary>
        public static void FireEvent(GenericErrorEventHandler eventHandler, System.Exception exception)
        {
            GenericErrorEventHandler handler = eventHandler;

            if (handler != null)
            {
                handler(exception);
            }
        }
    }
}
