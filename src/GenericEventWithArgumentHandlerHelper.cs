/*
 * Raises a one-argument generic event by invoking the delegate directly, so every subscriber runs
 * synchronously on the caller's thread.
 */
namespace AlraLio.Utility
{
    public class GenericEventWithArgumentHandlerHelper
    {
        /// <summary>
        /// With no subscribers nothing happens.
        /// </summary>
        public static void FireEvent<T>(GenericEventWithArgumentHandler<T> handler, T arg)
        {
            if (handler != null)
            {
                handler(arg);
            }
        }
    }
}
