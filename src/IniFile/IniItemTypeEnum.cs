/*
 * Selects whether an ini query returns keys, values, or both.
 */
namespace AlraLio.Utility.IniFile {
    enum IniItemTypeEnum {
        GetKeys,
        GetValues,
        GetKeysAndValues
    };
}
