/*
 * Drives OrderService through the shared RxOrderSubject stream. Pushed changes must reach the
 * in-memory host within a few seconds, since the service writes in rounds. Data pushed while a
 * round is writing must not be lost.
 */
using System;
using Plugin.App.Enums;
using Plugin.App.Helpers;
using Plugin.App.Models;
using Plugin.App.Services;
using Resto.Front.Api.Data.Orders;
using Serilog;
using Serilog.Core;
using Serilog.Events;
using Xunit;

namespace Plugin.App.Tests
{
    public class OrderServiceTests
    {
        /// <summary>
        /// Every push carries 2.5 under key tip; only the order and the operation vary.
        /// </summary>
        private static void Push(IOrder order, ExternalDataOperation operation) => RxOrderSubject.ExternalData.OnNext(
            new OrderExternalData { OrderId = order.Id, Key = "tip", ExternalData = 2.5m, Operation = operation });

        [Fact]
        public void ExternalDataIsWrittenReadBackAndRemoved()
        {
            var front = Host.NewFront();
            var order = front.AddOrder(7, 50m);
            // Null credentials pass because the in-memory host ignores them.
            using (var orderService = new OrderService(Logger.None, null, front, front))
            {
                Push(order, ExternalDataOperation.Add);
                Assert.True(Host.Within(TimeSpan.FromSeconds(7), () => front.TryGetOrderExternalDataByKey(order, "tip") != null));
                Assert.Equal(2.5m, orderService.GetExternalData<decimal>(order.Id, "tip"));
                // A missing key gives null and an unknown order gives 0: the default of each type.
                Assert.Null(orderService.GetExternalData<string>(order.Id, "missing"));
                Assert.Equal(0m, orderService.GetExternalData<decimal>(Guid.NewGuid(), "tip"));

                Push(order, ExternalDataOperation.Remove);
                Assert.True(Host.Within(TimeSpan.FromSeconds(7), () => front.TryGetOrderExternalDataByKey(order, "tip") == null));
            }
        }

        [Fact]
        public void DataArrivingWhileTheRoundWritesIsKept()
        {
            var front = Host.NewFront();
            var second = front.AddOrder(2, 20m);
            var arrives = new OnWritten { Arrive = () => Push(second, ExternalDataOperation.Add) };
            using (new OrderService(new LoggerConfiguration().WriteTo.Sink(arrives).CreateLogger(), null, front, front))
            {
                Push(front.AddOrder(1, 10m), ExternalDataOperation.Add);
                // Twelve seconds covers more than two 5-second rounds, so the second order can
                // land in the round after the one that triggered it.
                Assert.True(Host.Within(TimeSpan.FromSeconds(12), () => front.TryGetOrderExternalDataByKey(second, "tip") != null));
            }
        }

        /// <summary>Data arrives while the round writes: the moment it logs that an order is written.</summary>
        private class OnWritten : ILogEventSink
        {
            public Action Arrive { get; set; }
            /// <summary>
            /// Emit runs for every event this logger gets, so each service log line pushes again;
            /// repeated adds of one key just overwrite it in the host.
            /// </summary>
            public void Emit(LogEvent logEvent) => Arrive();
        }
    }
}
