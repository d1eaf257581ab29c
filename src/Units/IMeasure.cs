/*
 * Pairs a numeric value with an IUnit and provides labels and conversion to another unit.
 */
namespace AlraLio.Utility.Units {
    public interface IMeasure {
        double getValue();
        IUnit getUnit();
        string getShortLabel();
        string getLongLabel();
        IMeasure getAs(IUnit convUnit);
        double getValueAs(IUnit convUnit);
    }
}
