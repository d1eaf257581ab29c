namespace AlraLio.Utility
{
    public class GenericEventWithTwoArgumentsHandlerHelper
    {
        /// <summary>
        /// Same as the one-argument helper: with no subscribers nothing happens.
        /// </summary>
        public static void FireEvent<T, V>(GenericEventWithTwoArgumentsHandler<T, V> handler, T arg, V arg2)
        {
            if (handler != null)
            {
                handler(arg, arg2);
            }
        }
    }
}
