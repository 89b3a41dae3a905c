/*
 * Holds the N-Genius terminal's host and port, which the plug-in reads from XML configuration.
 */
namespace Clients.NGenius.Models
{
    public class NGeniusConfiguration
    {
        public string Host { get; set; }
        public int Port { get; set; }
    }
}
