/*
 * Reads an order's external data by key as T; missing data gives the default of T.
 */
using System;

namespace Plugin.App.Interfaces
{
    public interface IOrderService
    {
        T GetExternalData<T>(Guid orderId, string key);
    }
}
