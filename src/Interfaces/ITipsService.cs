/*
 * Records a tip on an order; returns false when it cannot.
 */
using System;

namespace Plugin.App.Interfaces
{
    public interface ITipsService
    {
        bool AddTipsInfo(Guid orderId, decimal tip);
    }
}
