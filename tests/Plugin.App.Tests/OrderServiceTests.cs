using System;
using Plugin.App.Enums;
using Plugin.App.Helpers;
using Plugin.App.Models;
using Plugin.App.Services;
using Serilog.Core;
using Xunit;

namespace Plugin.App.Tests
{
    public class OrderServiceTests
    {
        [Fact]
        public void ExternalDataIsWrittenReadBackAndRemoved()
        {
            var front = Host.NewFront();
            var order = front.AddOrder(7, 50m);
            using (var orderService = new OrderService(Logger.None, null, front, front))
            {
                void Push(ExternalDataOperation operation) => RxOrderSubject.ExternalData.OnNext(
                    new OrderExternalData { OrderId = order.Id, Key = "tip", ExternalData = 2.5m, Operation = operation });

                Push(ExternalDataOperation.Add);
                Assert.True(Host.Within(TimeSpan.FromSeconds(7), () => front.TryGetOrderExternalDataByKey(order, "tip") != null));
                Assert.Equal(2.5m, orderService.GetExternalData<decimal>(order.Id, "tip"));
                Assert.Null(orderService.GetExternalData<string>(order.Id, "missing"));
                Assert.Equal(0m, orderService.GetExternalData<decimal>(Guid.NewGuid(), "tip"));

                Push(ExternalDataOperation.Remove);
                Assert.True(Host.Within(TimeSpan.FromSeconds(7), () => front.TryGetOrderExternalDataByKey(order, "tip") == null));
            }
        }
    }
}
