/*
 * Checks that NGeniusConfigurationService gives the defaults (localhost, 8085) with no file or a
 * broken one, and reads host and port from a valid file. It also checks that the base file is
 * written every time.
 */
using System.IO;
using Plugin.App.Services;
using Serilog.Core;
using Xunit;

namespace Plugin.App.Tests
{
    public class NGeniusConfigurationServiceTests
    {
        private static Clients.NGenius.Models.NGeniusConfiguration Read(string fileText)
        {
            var front = Host.NewFront();
            // A null text leaves the folder without a configuration file.
            if (fileText != null) File.WriteAllText(Path.Combine(front.GetConfigurationFolder(), "n-genius_config.xml"), fileText);
            // A fresh cache per call keeps one test's cached config from being returned to
            // another.
            var config = new NGeniusConfigurationService(front, Host.NewCache(), Logger.None).GetConfig();
            // The base file holds the defaults whatever the configuration file says.
            Assert.Contains("<Port>8085</Port>", File.ReadAllText(Path.Combine(front.GetConfigurationFolder(), "base.n-genius_config.xml")));
            return config;
        }

        [Fact]
        public void DefaultsWithoutAFileAndTheBaseFileIsWritten()
        {
            var config = Read(null);
            Assert.Equal("localhost", config.Host);
            Assert.Equal(8085, config.Port);
        }

        [Fact]
        public void HostAndPortAreReadFromTheFile()
        {
            var config = Read("<NGeniusConfiguration><Host>terminal.local</Host><Port>9000</Port></NGeniusConfiguration>");
            Assert.Equal("terminal.local", config.Host);
            Assert.Equal(9000, config.Port);
        }

        [Fact]
        public void ABrokenFileGivesTheDefaults()
        {
            var config = Read("<NGeniusConfiguration><Port>nine");
            Assert.Equal("localhost", config.Host);
            Assert.Equal(8085, config.Port);
        }
    }
}
