/*
 * Checks that PaymentService finds the host's payment type by PaymentKey among others, and returns
 * null for an unknown key.
 */
using Plugin.App.Services;
using Xunit;

namespace Plugin.App.Tests
{
    public class PaymentServiceTests
    {
        [Fact]
        public void PaymentTypeIsFoundByItsPaymentSystemKey()
        {
            var front = Host.NewFront();
            front.AddPaymentType("Cash");
            front.AddPaymentType("NGeniusPayment");
            var paymentService = new PaymentService(Host.NewCache(), front);

            var payment = paymentService.GetPayment(GeneralConstantsService.PaymentKey);

            Assert.NotNull(payment);
            // The type found is the one registered as NGeniusPayment, so PaymentKey must be that
            // string.
            Assert.Equal("NGeniusPayment", front.GetPaymentSystemKey(payment));
            Assert.Null(paymentService.GetPayment("Unknown"));
        }
    }
}
