/*
 * Describes a unit with labels, a conversion factor and its metric or imperial equivalent.
 */
namespace AlraLio.Utility.Units {
    public interface IUnit {
        string getName();
        string getShortLabel();
        string getLongLabel();
        double getConversionFactor();
        IUnit getMetricImperialEquivalent();
    }
}
