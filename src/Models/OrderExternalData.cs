/*
 * A change to an order's external data, published on RxOrderSubject, that writes or deletes one
 * key.
 */
using System;
using Plugin.App.Enums;

namespace Plugin.App.Models
{
    public class OrderExternalData
    {
        public Guid OrderId { get; set; }
        public string Key { get; set; }
        public object ExternalData { get; set; }
        public ExternalDataOperation Operation { get; set; }
    }
}
