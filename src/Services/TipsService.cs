/*
 * Records a tip by publishing it on RxOrderSubject, not by writing it to the order. It publishes
 * only when the host has a payment type with the tip key. The write happens later, in the service
 * that consumes the stream.
 */
using System;
using Plugin.App.Enums;
using Plugin.App.Helpers;
using Plugin.App.Interfaces;
using Plugin.App.Models;
using Serilog;

namespace Plugin.App.Services
{
    public class TipsService : ITipsService
    {
        private readonly ILogger _logger;
        private readonly IPaymentService _paymentService;

        public TipsService(ILogger logger, IPaymentService paymentService)
        {
            _logger = logger;
            _paymentService = paymentService;
        }

        public bool AddTipsInfo(Guid orderId, decimal tip)
        {
            // Without a tip payment type, nothing is published and the caller gets false.
            if (_paymentService.GetPayment(GeneralConstantsService.PaymentTipKey) == null)
            {
                _logger.Warning("There is no payment type: {0}", GeneralConstantsService.PaymentTipName);
                return false;
            }

            RxOrderSubject.ExternalData.OnNext(new OrderExternalData
            {
                OrderId = orderId,
                Key = GeneralConstantsService.PaymentTipKey,
                ExternalData = tip,
                Operation = ExternalDataOperation.Add
            });
            // True means the tip was published, not that it is already on the order.
            return true;
        }
    }
}
