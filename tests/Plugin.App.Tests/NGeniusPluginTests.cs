/*
 * Starts the plug-in against an in-memory host and checks the PIN sign-in, the Tips button, the
 * base config file and the logged address. It then checks that Dispose removes the button.
 */
using System;
using System.IO;
using Resto.Front.Api;
using Xunit;

namespace Plugin.App.Tests
{
    public class NGeniusPluginTests
    {
        [Fact]
        public void StartRegistersTheTipsButtonAndDisposeRemovesIt()
        {
            var front = Host.NewFront();
            PluginContext.Operations = front;
            PluginContext.Integration = front;
            PluginContext.Notifications = front;

            // The PIN set here reaches AuthenticateByPin, as SignedInPin shows; it is cleared so
            // later tests do not inherit it.
            Environment.SetEnvironmentVariable("IIKO_USER_PIN", "4321");
            var plugin = new NGeniusPlugin();
            Environment.SetEnvironmentVariable("IIKO_USER_PIN", null);
            Assert.Equal("4321", front.SignedInPin);
            Assert.Contains("Tips", front.PaymentScreenButtons.Keys);
            Assert.True(File.Exists(Path.Combine(front.GetConfigurationFolder(), "base.n-genius_config.xml")));

            plugin.Dispose();
            Assert.Empty(front.PaymentScreenButtons);
            // The log is read only after Dispose has closed the logger's file.
            var log = File.ReadAllText(Path.Combine(front.GetConfigurationFolder(), "iiko-braleria-ngenius.log"));
            Assert.Contains("localhost", log);
            Assert.Contains("8085", log);
        }
    }
}
