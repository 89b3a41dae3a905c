/*
 * Adapts BaseConfigurationService to NGeniusConfiguration by supplying the default settings and
 * the two configuration file names that the base class works with.
 */
using Clients.NGenius.Models;
using LazyCache;
using Plugin.Sdk.Services;
using Resto.Front.Api;
using Serilog;

namespace Plugin.App.Services
{
    public class NGeniusConfigurationService : BaseConfigurationService<NGeniusConfiguration>
    {
        public NGeniusConfigurationService(IPluginIntegrationService integrationService, IAppCache appCache, ILogger logger) : base(integrationService, appCache, logger)
        {
        }
        /// <summary>
        /// Builds a new instance on each call, so callers never share one default object; host is
        /// localhost and port is 8085.
        /// </summary>
        protected override NGeniusConfiguration GetDefaultConfig()
        {
            return new NGeniusConfiguration
            {
                Host = "localhost",
                Port = 8085
            };
        }

        protected override string BaseConfigFileName => "base.n-genius_config.xml";

        protected override string ConfigFileName => "n-genius_config.xml";
    }
}
