namespace AlraLio.Utility
{
    public class GenericEventWithArgumentHandlerHelper
    {
        /// <summary>
        /// The copy into a local means the null check and the call use the same delegate; with no
        /// subscribers nothing happens.
        /// </summary>
        public static void FireEvent<T>(GenericEventWithArgumentHandler<T> handler, T arg)
        {
            GenericEventWithArgumentHandler<T> handler1 = handler;

            if (handler1 != null)
            {
                handler1(arg);
            }
        }
    }
}
