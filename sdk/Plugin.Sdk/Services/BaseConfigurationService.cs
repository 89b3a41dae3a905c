/*
 * Loads an XML configuration of type T from the host's configuration folder and caches it under
 * the configuration file name, so the file is read only when the cache misses. Each read first
 * rewrites a base file holding the defaults. It then deserializes the configuration file, and
 * falls back to the defaults when that file is missing or cannot be read.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using LazyCache;
using Resto.Front.Api;
using Serilog;

namespace Plugin.Sdk.Services
{
    public abstract class BaseConfigurationService<T> where T : class
    {
        private readonly IPluginIntegrationService _integrationService;
        private readonly IAppCache _appCache;
        private readonly ILogger _logger;

        protected BaseConfigurationService(IPluginIntegrationService integrationService, IAppCache appCache, ILogger logger)
        {
            _integrationService = integrationService;
            _appCache = appCache;
            _logger = logger;
        }

        protected abstract T GetDefaultConfig();

        protected abstract string BaseConfigFileName { get; }

        protected abstract string ConfigFileName { get; }

        /// <summary>
        /// GetOrAdd runs ReadConfig only when the cache has no entry for the key; two services with
        /// the same ConfigFileName on one cache share that entry.
        /// </summary>
        public T GetConfig() => _appCache.GetOrAdd(ConfigFileName, ReadConfig);

        private T ReadConfig()
        {
            var folder = _integrationService.GetConfigurationFolder();
            var serializer = new XmlSerializer(typeof(T));
            // File.Create truncates any existing base file, so the base file always shows the
            // current defaults.
            using (var baseFile = File.Create(Path.Combine(folder, BaseConfigFileName)))
            {
                serializer.Serialize(baseFile, GetDefaultConfig());
            }

            var path = Path.Combine(folder, ConfigFileName);
            if (!File.Exists(path)) return GetDefaultConfig();
            try
            {
                using (var file = File.OpenRead(path))
                {
                    return (T)serializer.Deserialize(file);
                }
            }
            catch (Exception e)
            {
                _logger.Error(e, "Can't read {ConfigFileName}, the defaults are taken", ConfigFileName);
                return GetDefaultConfig();
            }
        }
    }
}
