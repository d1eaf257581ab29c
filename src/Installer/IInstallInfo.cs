/*
 * Exposes installation details: user, organization, product code and AUI version, with the AUI
 * also settable.
 */
namespace AlraLio.Utility.Installer {
    public interface IInstallInfo {
        string AUI { get;set; }
        string UserName { get; }
        string Organization { get; }
        string ProductCode { get; }
        string AUIVersion { get; }
    }
}
