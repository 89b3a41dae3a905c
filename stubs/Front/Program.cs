// Stand-in for iikoFront, the example host: it fills the in-memory Front, creates the plug-in as iikoFront does
// and shows what the plug-in did. `--tips` presses the Tips button (Windows only: WPF).
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using Plugin.App;
using Resto.Front.Api;

internal static class Program
{
    private static void Main(string[] args)
    {
        var front = new Front("front-data", CultureInfo.CurrentCulture);
        var order = front.AddOrder(1, 100m);
        front.AddPaymentType("NGeniusPayment");
        front.AddPaymentType("NGeniusTipPayment");
        PluginContext.Operations = front;
        PluginContext.Integration = front;
        PluginContext.Notifications = front;

        var plugin = new NGeniusPlugin();
        Console.WriteLine("Payment screen buttons: " + string.Join(", ", front.PaymentScreenButtons.Keys));
        if (args.Contains("--tips")) front.PaymentScreenButtons["Tips"](order);
        plugin.Dispose();

        foreach (var log in Directory.GetFiles(front.GetConfigurationFolder(), "*.log"))
        {
            Console.WriteLine(File.ReadAllText(log));
        }
    }
}
