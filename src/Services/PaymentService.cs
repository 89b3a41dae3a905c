/*
 * Finds a front payment type by its payment system key and memoizes the result in the app cache
 * under that key.
 */
using LazyCache;
using Resto.Front.Api;
using Resto.Front.Api.Data.Payments;
using Plugin.Sdk.Extensions;
using System.Linq;
using Plugin.App.Interfaces;



namespace Plugin.App.Services
{
    public class PaymentService : IPaymentService
    {
        private readonly IAppCache _cache;
        private readonly IOperationService _operationService;

        public PaymentService(
            IAppCache cache,
            IOperationService operationService)
        {
            _cache = cache;
            _operationService = operationService;  
        }

        public IPaymentType GetPayment(string paymentKey)
        {
            // The factory scans every payment type and keeps the last one whose system key matches
            // through ToContains. A match sets a one-hour lifetime; when nothing matches, the null
            // result is cached under the cache's default policy.
            return _cache.GetOrAdd(paymentKey, cacheEntry =>
            {
                IPaymentType result = null;
                _operationService.GetPaymentTypes().ToList().ForEach(payment =>
                {
                    if (_operationService.GetPaymentSystemKey(payment).ToContains(paymentKey))
                    {
                        cacheEntry.AbsoluteExpirationRelativeToNow = System.TimeSpan.FromHours(1);
                        result = payment;
                    }
                });
                return result;
            });
        }
    }
}
