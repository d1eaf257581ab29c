namespace AlraLio.Utility
{
    public class GenericEventWithTwoArgumentsHandlerHelper
    {
        /// <summary>
        /// Same pattern as the one-argument helper: the null check and the call use one captured
        /// delegate.
        /// </summary>
        public static void FireEvent<T, V>(GenericEventWithTwoArgumentsHandler<T, V> handler, T arg, V arg2)
        {
            GenericEventWithTwoArgumentsHandler<T, V> handler1 = handler;

            if (handler1 != null)
            {
                handler1(arg, arg2);
            }
        }
    }
}
