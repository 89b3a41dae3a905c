/*
 * Gathers the plugin's fixed identifiers behind IGeneralConstantsService: the license module id,
 * the keys and display names of the main and tip payment types, the error-reporting and log
 * endpoints, the project name and release data.
 */
using System;
using Plugin.Sdk.Interfaces;

namespace Plugin.App.Services
{
    public sealed class GeneralConstantsService  : IGeneralConstantsService
    {
        public const int PluginLicense = 21016318;
        public int PluginLicenseModuleId => PluginLicense;
        public const string PaymentKey = "NGeniusPayment";
        public const string PaymentName = "N-Genius payment type";
        public const string PaymentTipKey = "NGeniusTipPayment";
        public const string PaymentTipName = "N-Genius tip payment type";
        /// <summary>
        /// Re-read from the IIKO_USER_PIN environment variable on every access; when it is unset,
        /// the fixed literal is returned.
        /// </summary>
        public string IikoUserPin => Environment.GetEnvironmentVariable("IIKO_USER_PIN") ?? "<USER_PIN>";

        public string SentryDsn => "https://<SENTRY_KEY>@sentry.example/96";
        public string ElkUrl => "https://elk.example";
        public string ProjectName => "iiko-braleria-ngenius";

        public const string Version = "0.1.1.20";
        public string ReleaseVersion => Version;

        public string ReleaseType => "dev";
    }
}
