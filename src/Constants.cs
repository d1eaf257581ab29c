/*
 * Holds a public, writable static decimal precision, initially 3, shared process-wide.
 */
namespace AlraLio.Utility
{
    public class Constants
    {
        public static int DecimalPrecision = 3;

        public Constants()
        {
        }
    }
}
