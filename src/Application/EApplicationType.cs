/*
 * Names the supported application types, with NOT_SET (-1) meaning none is chosen.
 */
namespace AlraLio.Utility.Application {
    public enum EApplicationType {
        NOT_SET = -1,
        INTELLITRAX = 0,
        EASYTRAX = 1,
        ZONECONTROL = 2,
    }
}
