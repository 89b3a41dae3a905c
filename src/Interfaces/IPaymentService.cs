/*
 * Looks up a payment type by its payment system key; an unknown key gives null.
 */
using Resto.Front.Api.Data.Payments;

namespace Plugin.App.Interfaces
{
    public interface IPaymentService
    {
        IPaymentType GetPayment(string paymentKey);
    }
}
