/*
 * Queues requests to write or delete external data on orders, applies them on a five-second timer,
 * and reads such data back as typed objects. Items arrive from RxOrderSubject.ExternalData, are
 * routed by their Operation through the _operation table, and land in one of two pending lists,
 * each guarded by locking the list itself. Each tick copies a list, makes the front API call for
 * every item, and removes only the items that succeeded, so failures stay queued for the next
 * tick. Disposing stops both the subscription and the timer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using DynamicData;
using Newtonsoft.Json;
using Plugin.App.Enums;
using Plugin.App.Helpers;
using Plugin.App.Interfaces;
using Plugin.Sdk.Extensions;
using Resto.Front.Api;
using Resto.Front.Api.Data.Orders;
using Resto.Front.Api.Data.Security;
using Resto.Front.Api.Extensions;
using Serilog;


namespace Plugin.App.Services
{
    public class OrderService : IOrderService, IDisposable
    {
        private readonly CompositeDisposable _disposables = new CompositeDisposable();

        private readonly IOperationService _operationService;
        private readonly ICredentials _credentials;
        private readonly ILogger _logger;
        /// <summary>
        /// Pending writes, at most one entry per OrderId; the subscription and the timer both use
        /// it, and every access takes a lock on this list.
        /// </summary>
        private readonly List<Models.OrderExternalData> _orderExternalDataAddList = new List<Models.OrderExternalData>();
        /// <summary>
        /// Pending deletions, kept under the same rules as the write list.
        /// </summary>
        private readonly List<Models.OrderExternalData> _orderExternalDataRemoveList = new List<Models.OrderExternalData>();
        /// <summary>
        /// Maps each operation to its queueing handler; an operation with no entry is ignored.
        /// </summary>
        private readonly Dictionary<ExternalDataOperation, OperationHandler> _operation;

        public OrderService(
            ILogger logger, 
            ICredentials credentials, 
            IOperationService operationService, 
            INotificationService notificationService
        )
        {
            _logger = logger;
            _operationService = operationService;
            _credentials = credentials;

            RxOrderSubject.ExternalData
             .Subscribe(OperationExternalDataHandler)
             .DisposeWith(_disposables);
            
            _operation = new Dictionary<ExternalDataOperation, OperationHandler>
            {
                {ExternalDataOperation.Add, AddExternalDataHandler},
                {ExternalDataOperation.Remove, RemoveExternalDataHandler}
            };

            // Writes run before deletions on each tick, so when a write and a deletion for the
            // same order are both pending, the write is applied first.
            Observable.Interval(TimeSpan.FromSeconds(5)).Subscribe(_ =>
            {
                WriteExternalData();
                RemoveExternalData();
            }).DisposeWith(_disposables);
        }

       
        private void WriteExternalData()
        {
            var list = new List<Models.OrderExternalData>();
            List<Models.OrderExternalData> pending;
            // Works on a copy so the front API calls run outside the lock, and new items can be
            // queued in the meantime.
            lock (_orderExternalDataAddList) pending = _orderExternalDataAddList.ToList();
            foreach (var data in pending)
            {
                try
                {
                    // A missing order throws here and lands in the catch, which leaves the item
                    // queued; it is retried on every tick until the order is found.
                    var order = _operationService.TryGetOrderById(data.OrderId) ?? throw new ArgumentNullException();
                    _operationService.AddOrderExternalData(data.Key, data.ExternalData.ToJson(Formatting.Indented), false, order, _credentials);
                    _logger.Information("Adding external data to order - №{0} is success", order.Number);
                    
                    list.Add(data);
                }
                catch (Exception e)
                {
                    _logger.Error(e, "There was a problem adding external data: {exMessage}", e.Message);
                }
            }

            if (list.Count > 0)
            {
                // Removes only the processed items; anything queued after the copy was taken stays
                // for the next tick.
                lock (_orderExternalDataAddList) _orderExternalDataAddList.Remove(list);
            }
        }
        
        /// <summary>
        /// Does the same as WriteExternalData, but for deletions: the same copy, the same per-item
        /// try, and removal of the items that succeeded.
        /// </summary>
        private void RemoveExternalData()
        {
            var list = new List<Models.OrderExternalData>();
            List<Models.OrderExternalData> pending;
            lock (_orderExternalDataRemoveList) pending = _orderExternalDataRemoveList.ToList();
            foreach (var data in pending)
            {
                try
                {
                    var order = _operationService.TryGetOrderById(data.OrderId) ?? throw new ArgumentNullException();
                    _operationService.DeleteOrderExternalData(data.Key, order, _credentials);
                    _logger.Information("Remove external data to order - №{0} is success", order.Number);
                    
                    list.Add(data);
                }
                catch (Exception e)
                {
                    _logger.Error(e, "There was a problem Removing external data: {exMessage}", e.Message);
                }
            }

            if (list.Count > 0)
            {
                lock (_orderExternalDataRemoveList) _orderExternalDataRemoveList.Remove(list);
            }
        }

        #region External order

        

        private void OperationExternalDataHandler(Models.OrderExternalData data)
        {
            if (_operation.ContainsKey(data.Operation))
            {
                _operation[data.Operation].Invoke(data);
            }
        }

        private void AddExternalDataHandler(Models.OrderExternalData data)
        {
            lock (_orderExternalDataAddList)
            {
                // Deduplicates by OrderId only: if order A already has a pending write under key
                // K1, a new write for A under key K2 is dropped, not merged.
                if (!_orderExternalDataAddList.Any(q => q.OrderId.Equals(data.OrderId)))
                {
                    _orderExternalDataAddList.Add(data);
                }
            }
        }

        private void RemoveExternalDataHandler(Models.OrderExternalData data)
        {
            lock (_orderExternalDataRemoveList)
            {
                if (!_orderExternalDataRemoveList.Any(q => q.OrderId.Equals(data.OrderId)))
                {
                    _orderExternalDataRemoveList.Add(data);
                }
            }
        }

        /// <summary>
        /// Looks up the order, reads the string stored under key and deserializes it from JSON into
        /// T. A missing order, a missing key or a JSON failure is logged and yields default(T), for
        /// example null for a class or 0 for an int.
        /// </summary>
        public T GetExternalData<T>(Guid orderId, string key)
        {
            try
            {
                var order = _operationService.TryGetOrderById(orderId) ?? throw new ArgumentNullException();
                var data = _operationService.TryGetOrderExternalDataByKey(order, key) ?? throw new ArgumentNullException();
                _logger.Information("Get external data:\r\n{0}", data);
                
                return JsonConvert.DeserializeObject<T>(data);
            }
            catch (Exception e)
            {
                _logger?.Error(e, e.Message);
                return default;
            }
        }
        #endregion


        #region IDisposable

        /// <summary>
        /// Ends the input subscription and the timer; items still queued at that point are not
        /// applied.
        /// </summary>
        public void Dispose()
        {
            _disposables?.Dispose();
        }

        #endregion

        private delegate void OperationHandler(Models.OrderExternalData data);
    }
}
