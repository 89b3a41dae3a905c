/*
 * Checks that a tip is refused while the host has no tip payment type. Once the type is added, the
 * tip reaches the order through OrderService.
 */
using System;
using Plugin.App.Services;
using Serilog.Core;
using Xunit;

namespace Plugin.App.Tests
{
    public class TipsServiceTests
    {
        [Fact]
        public void TipIsRecordedOnTheOrderOnlyWithTheTipPaymentType()
        {
            var front = Host.NewFront();
            var unpaid = front.AddOrder(1, 10m);
            var paid = front.AddOrder(2, 20m);
            using (var orderService = new OrderService(Logger.None, null, front, front))
            {
                // Each call builds its own PaymentService on a new cache, so the lookup made
                // before the tip type exists cannot affect the one made after.
                Assert.False(new TipsService(Logger.None, new PaymentService(Host.NewCache(), front)).AddTipsInfo(unpaid.Id, 1m));

                front.AddPaymentType(GeneralConstantsService.PaymentTipKey);
                Assert.True(new TipsService(Logger.None, new PaymentService(Host.NewCache(), front)).AddTipsInfo(paid.Id, 2.5m));

                Assert.True(Host.Within(TimeSpan.FromSeconds(7), () => orderService.GetExternalData<decimal>(paid.Id, GeneralConstantsService.PaymentTipKey) == 2.5m));
                // The refused tip was never published, so the first order has no tip.
                Assert.Null(front.TryGetOrderExternalDataByKey(unpaid, GeneralConstantsService.PaymentTipKey));
            }
        }
    }
}
