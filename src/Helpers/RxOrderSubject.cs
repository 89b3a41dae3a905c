/*
 * Shared stream: TipsService publishes external-data changes here, and the order service writes
 * them to orders.
 */
using System.Reactive.Subjects;
using Plugin.App.Models;

namespace Plugin.App.Helpers
{
    public static class RxOrderSubject
    {
        public static Subject<OrderExternalData> ExternalData { get; } = new Subject<OrderExternalData>();
    }
}
