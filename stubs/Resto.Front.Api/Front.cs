// Stand-in: the in-memory iikoFront that plays the host for the plug-in (orders, payment types,
// external data per order and key, the terminal's UI culture, the configuration folder). Not iikoFront itself.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Resto.Front.Api.Data.Orders;
using Resto.Front.Api.Data.Payments;
using Resto.Front.Api.Data.Security;

namespace Resto.Front.Api
{
    public class Front : IOperationService, IPluginIntegrationService, INotificationService, IHostTerminalSettings
    {
        private readonly string _configurationFolder;
        private readonly Dictionary<Guid, IOrder> _orders = new Dictionary<Guid, IOrder>();
        private readonly Dictionary<IPaymentType, string> _paymentSystemKeys = new Dictionary<IPaymentType, string>();
        private readonly ConcurrentDictionary<(Guid, string), string> _externalData = new ConcurrentDictionary<(Guid, string), string>();

        public Front(string configurationFolder, CultureInfo uiCulture)
        {
            _configurationFolder = Directory.CreateDirectory(configurationFolder).FullName;
            UICulture = uiCulture;
        }

        public CultureInfo UICulture { get; }

        public Dictionary<string, Action<IOrder>> PaymentScreenButtons { get; } = new Dictionary<string, Action<IOrder>>();

        public IOrder AddOrder(int number, decimal resultSum)
        {
            var order = new Order { Id = Guid.NewGuid(), Number = number, ResultSum = resultSum };
            _orders.Add(order.Id, order);
            return order;
        }

        public void AddPaymentType(string paymentSystemKey) => _paymentSystemKeys.Add(new PaymentType(), paymentSystemKey);

        public IOrder GetOrderById(Guid orderId) => _orders[orderId];

        public void AddOrderExternalData(string key, string value, bool isPublic, IOrder order, ICredentials credentials) => _externalData[(order.Id, key)] = value;

        public void DeleteOrderExternalData(string key, IOrder order, ICredentials credentials) => _externalData.TryRemove((order.Id, key), out _);

        public string TryGetOrderExternalDataByKey(IOrder order, string key) => _externalData.TryGetValue((order.Id, key), out var value) ? value : null;

        public IEnumerable<IPaymentType> GetPaymentTypes() => _paymentSystemKeys.Keys;

        public string GetPaymentSystemKey(IPaymentType paymentType) => _paymentSystemKeys[paymentType];

        public IHostTerminalSettings GetHostTerminalSettings() => this;

        public string GetConfigurationFolder() => _configurationFolder;

        public string SignedInPin { get; private set; }

        /// <summary>The sign-in service is not rebuilt: any PIN signs in.</summary>
        public ICredentials AuthenticateByPin(string pin)
        {
            SignedInPin = pin;
            return new Credentials();
        }

        public IDisposable AddButtonToPaymentScreen(string caption, Action<IOrder> callback)
        {
            PaymentScreenButtons.Add(caption, callback);
            return new Button { Remove = () => PaymentScreenButtons.Remove(caption) };
        }

        private class Button : IDisposable
        {
            public Action Remove { get; set; }
            public void Dispose() => Remove();
        }

        private class Credentials : ICredentials
        {
        }

        private class Order : IOrder
        {
            public Guid Id { get; set; }
            public int Number { get; set; }
            public decimal ResultSum { get; set; }
        }

        private class PaymentType : IPaymentType
        {
        }
    }
}
