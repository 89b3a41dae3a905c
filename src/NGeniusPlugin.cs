/*
 * Starts the plug-in inside iikoFront. It builds a file logger in the host's configuration folder,
 * reads and logs the N-Genius configuration, signs in by PIN, starts the order service and adds a
 * Tips button to the payment screen. Pressing that button opens the tips window for the order on a
 * thread of its own. Dispose undoes the start in turn: order service, button, then logger.
 */
using System;
using System.IO;
using System.Threading;
using LazyCache;
using Plugin.App.Interfaces;
using Plugin.App.Services;
using Plugin.App.Wpf.ViewModels;
using Plugin.App.Wpf.Views;
using Plugin.Sdk.Wpf.ViewModels;
using Resto.Front.Api;
using Resto.Front.Api.Data.Orders;
using Serilog;
using Serilog.Core;

namespace Plugin.App
{
    /// <summary>The plug-in's start: iikoFront creates it and disposes it.</summary>
    public class NGeniusPlugin : IFrontPlugin
    {
        private readonly Logger _logger;
        private readonly OrderService _orderService;
        private readonly IDisposable _tipsButton;

        public NGeniusPlugin()
        {
            var constants = new GeneralConstantsService();
            _logger = new LoggerConfiguration()
                .WriteTo.File(Path.Combine(PluginContext.Integration.GetConfigurationFolder(), $"{constants.ProjectName}.log"))
                .CreateLogger();
            var cache = new CachingService();

            // Reading the configuration here also writes its base file into the configuration
            // folder.
            var config = new NGeniusConfigurationService(PluginContext.Integration, cache, _logger).GetConfig();
            _logger.Information("N-Genius terminal: {Host}:{Port}", config.Host, config.Port);

            var credentials = PluginContext.Operations.AuthenticateByPin(constants.IikoUserPin);
            _orderService = new OrderService(_logger, credentials, PluginContext.Operations, PluginContext.Notifications);
            // The payment lookup uses the same cache as the configuration service.
            var tipsService = new TipsService(_logger, new PaymentService(cache, PluginContext.Operations));
            _tipsButton = PluginContext.Operations.AddButtonToPaymentScreen("Tips", order => ShowTips(tipsService, order));
        }

        /// <summary>iikoFront calls the button off the UI thread: the window gets an STA thread of its own.</summary>
        private void ShowTips(ITipsService tipsService, IOrder order)
        {
            var thread = new Thread(() =>
            {
                var screen = new AppRouterScreen();
                var viewModel = new TipsViewModel(_logger, screen, tipsService, PluginContext.Operations, order);
                screen.View = new TipsView { DataContext = viewModel };
                screen.View.ShowDialog();
            });
            // WPF windows need a single-threaded apartment thread.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            // Join blocks the button callback until the window closes.
            thread.Join();
        }

        public void Dispose()
        {
            _orderService.Dispose();
            _tipsButton.Dispose();
            // The logger is disposed last, which flushes and closes the log file after the other
            // disposals.
            _logger.Dispose();
        }
    }
}
