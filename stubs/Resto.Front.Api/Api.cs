// Stand-in for iikoFront's plug-in API (Resto.Front.Api): only the members this plug-in calls. iikoFront is not rebuilt.
using System;
using System.Collections.Generic;
using System.Globalization;
using Resto.Front.Api.Data.Orders;
using Resto.Front.Api.Data.Payments;
using Resto.Front.Api.Data.Security;

namespace Resto.Front.Api
{
    public interface IOperationService
    {
        IOrder GetOrderById(Guid orderId);
        void AddOrderExternalData(string key, string value, bool isPublic, IOrder order, ICredentials credentials);
        void DeleteOrderExternalData(string key, IOrder order, ICredentials credentials);
        string TryGetOrderExternalDataByKey(IOrder order, string key);
        IEnumerable<IPaymentType> GetPaymentTypes();
        string GetPaymentSystemKey(IPaymentType paymentType);
        IHostTerminalSettings GetHostTerminalSettings();
        ICredentials AuthenticateByPin(string pin);
        IDisposable AddButtonToPaymentScreen(string caption, Action<IOrder> callback);
    }

    /// <summary>The class of a plug-in that iikoFront creates.</summary>
    public interface IFrontPlugin : IDisposable
    {
    }

    /// <summary>Set by the host before it creates the plug-in.</summary>
    public static class PluginContext
    {
        public static IOperationService Operations { get; set; }
        public static IPluginIntegrationService Integration { get; set; }
        public static INotificationService Notifications { get; set; }
    }

    public interface IHostTerminalSettings
    {
        CultureInfo UICulture { get; }
    }

    public interface IPluginIntegrationService
    {
        string GetConfigurationFolder();
    }

    public interface INotificationService
    {
    }
}

namespace Resto.Front.Api.Extensions
{
    public static class OperationServiceExtensions
    {
        /// <summary>The order, or null when the host has none with that id.</summary>
        public static IOrder TryGetOrderById(this IOperationService operationService, Guid orderId)
        {
            try
            {
                return operationService.GetOrderById(orderId);
            }
            catch (KeyNotFoundException)
            {
                return null;
            }
        }
    }
}

namespace Resto.Front.Api.Data.Orders
{
    public interface IOrder
    {
        Guid Id { get; }
        int Number { get; }
        decimal ResultSum { get; }
    }
}

namespace Resto.Front.Api.Data.Payments
{
    public interface IPaymentType
    {
    }
}

namespace Resto.Front.Api.Data.Security
{
    public interface ICredentials
    {
    }
}
