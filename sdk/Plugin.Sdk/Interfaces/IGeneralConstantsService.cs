/*
 * Constants the plug-in needs at start. The plug-in names its log file after ProjectName and signs
 * in with IikoUserPin.
 */
namespace Plugin.Sdk.Interfaces
{
    public interface IGeneralConstantsService
    {
        int PluginLicenseModuleId { get; }
        string IikoUserPin { get; }
        string SentryDsn { get; }
        string ElkUrl { get; }
        string ProjectName { get; }
        string ReleaseVersion { get; }
        string ReleaseType { get; }
    }
}
