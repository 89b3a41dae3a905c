/*
 * Drives a tip-entry window for one order. A numeric keypad builds the tip as text, the view shows
 * the order sum, the tip and their total, and paying hands the tip to ITipsService before the
 * window closes. The constructor creates the commands and starts the load command, which reads the
 * terminal's UI culture, fills the sum fields and builds the keypad. InsertData takes its decimal
 * separator from that culture, so loading must run before any keypad input. Window closing goes
 * through the view's dispatcher.
 */
using Plugin.App.Models;
using Plugin.Sdk.Extensions;
using Plugin.Sdk.Wpf.ViewModels;
using ReactiveUI;
using ReactiveUI.SourceGenerators;
using Resto.Front.Api;
using Serilog;
using Splat;
using System;
using System.Globalization;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading;
using System.Windows.Threading;
using DynamicData.Binding;
using Plugin.App.Enums;
using Plugin.App.Interfaces;

namespace Plugin.App.Wpf.ViewModels
{
    public partial class TipsViewModel : ReactiveObject, IRoutableViewModel, IEnableLogger
    {
        /// <summary>
        /// Set by LoadWindow from the host terminal settings; used for the decimal separator and
        /// for parsing the tip, but not for currency formatting.
        /// </summary>
        private CultureInfo _cultureInfo;
        private readonly CompositeDisposable _disposables = new CompositeDisposable();
        private readonly ITipsService _tipsService;
        private readonly IOperationService _operationService;
        private readonly ILogger _logger;
        private readonly Resto.Front.Api.Data.Orders.IOrder _order;

        /// <summary>Button collection.</summary>
        [Reactive]
        public partial IObservableCollection<ButtonData> Buttons { get; set; }

        /// <summary>Amount to pay.</summary>
        [Reactive]
        public partial string Amount { get; set; }

        /// <summary>Tip amount.</summary>
        [Reactive]
        public partial string TipAmount { get; set; }
        /// <summary>Order amount.</summary>
        [Reactive]
        public partial string OrderSum { get; set; }

        /// <summary>Tip value.</summary>
        private string _tipValue { get; set; }

        #region Command

        public ReactiveCommand<ButtonData, Unit> InsertDataCommand { get; set; }
        public ReactiveCommand<Unit, Unit> ExactAmountCommand { get; set; }
        public ReactiveCommand<Unit, Unit> PayCommand { get; set; }
        private ReactiveCommand<Unit, Unit> _loadWindowCommand { get;  set; }

        #endregion

        public TipsViewModel(
            ILogger logger,
            IScreen screen,
            ITipsService tipsService,
            IOperationService operationService,
            Resto.Front.Api.Data.Orders.IOrder order
        )
        {
            // Currency strings here and below are formatted with the thread's current culture,
            // which can differ from _cultureInfo.
            TipAmount= string.Format("Tip: {0:C}", 0);
            _logger = logger;
            _operationService = operationService;
            HostScreen = screen;
            _order = order;
            _tipsService = tipsService;
            
            _loadWindowCommand = ReactiveCommand.CreateFromObservable(LoadWindow).DisposeWith(_disposables);
            ExactAmountCommand = ReactiveCommand.CreateFromObservable(ExactAmount).DisposeWith(_disposables);
            InsertDataCommand = ReactiveCommand.CreateFromObservable<ButtonData, Unit>(InsertData).DisposeWith(_disposables);
            PayCommand = ReactiveCommand.CreateFromObservable(PayContinue).DisposeWith(_disposables);

            // Starts loading without waiting for it, so Buttons, OrderSum and Amount may be filled
            // in after the constructor has returned.
            _loadWindowCommand.Execute().RunAsync(CancellationToken.None);
        }
  
        private IObservable<Unit> InsertData(ButtonData data)
        {
            return Observable.StartAsync(async () =>
            {
                try
                {
                    // Clear empties the text, and TipAmount then shows a zero tip.
                    if (data.Type == ButtonType.Clear) _tipValue = string.Empty;

                    // Digit rules: once a separator is present, at most two decimals are accepted;
                    // a leading 0 with no separator is replaced by the next digit; otherwise the
                    // digit is appended. With '.' as the separator, '5', '.', '2', '3' gives
                    // '5.23' and a further '4' is ignored, while '0' then '7' gives '7'.
                    if (data.Type == ButtonType.Num)
                    {
                        if (!string.IsNullOrEmpty(_tipValue))
                        {
                            if (_tipValue.Contains(_cultureInfo.NumberFormat.NumberDecimalSeparator))
                            {
                                if (_tipValue.Split(char.Parse(_cultureInfo.NumberFormat.NumberDecimalSeparator))[1].Length< 2)
                                {
                                    _tipValue += data.Content;  
                                }
                            }
                            else if(_tipValue.StartsWith("0"))
                            {
                                _tipValue = data.Content;
                            }
                            else
                            {
                                _tipValue += data.Content;
                            }
                        }
                        else
                        {
                            // This branch also covers the initial null text, since appending a
                            // digit to null yields just that digit.
                            _tipValue += data.Content;
                        }
                    }

                    // The separator added comes from the culture, not from the button's label:
                    // where the culture uses '.', the ',' key adds '.'. Pressing it on empty text
                    // gives '0.', and pressing it again does nothing.
                    if (data.Type == ButtonType.Separation)
                    {
                        if (string.IsNullOrEmpty(_tipValue))
                        {
                            _tipValue = $"0{_cultureInfo.NumberFormat.NumberDecimalSeparator}";
                        }
                        else if (!_tipValue.Contains(_cultureInfo.NumberFormat.NumberDecimalSeparator))
                        {
                            _tipValue += _cultureInfo.NumberFormat.NumberDecimalSeparator;
                        }
                    }
                    var tip = _tipValue.ToDecimal(_cultureInfo);
                    // The total is the order's ResultSum plus the parsed tip, and it is
                    // recalculated after every key.
                    Amount =string.Format("{0:C}",_order.ResultSum + tip);
                    TipAmount = string.IsNullOrEmpty(_tipValue) ?  string.Format("Tip: {0:C}", 0) : string.Format("Tip: {0:C}", tip);
                }
                catch (Exception e)
                {
                    _logger?.Error(e, "{e}", e.Message);
                }
            });
        }

        private IObservable<Unit> PayContinue()
        {
            return Observable.StartAsync(async () =>
            {
                _logger.Information("Run method: {0}", "PayContinue");
                try
                {
                  
                    // The window closes only when the tips service accepts the order id and tip;
                    // when the call returns false, the window stays open for another attempt.
                    if (_tipsService.AddTipsInfo(_order.Id,_tipValue.ToDecimal(_cultureInfo)))
                    {
                        // Closing is invoked through the view's dispatcher; when the host is not
                        // an AppRouterScreen, the dispatcher is null and nothing closes.
                        _dispatcher?.Invoke(RightWindow); 
                    }
                   
                }
                catch (Exception e)
                {
                    _logger?.Error(e, "{e}", e.Message);
                }
            });
        }
        /// <summary>
        /// Closes the window without recording any tip.
        /// </summary>
        private IObservable<Unit> ExactAmount()
        {
            return Observable.StartAsync(async () =>
            {
                _dispatcher?.Invoke(LeftWindow);
            });
        }
        private IObservable<Unit> LoadWindow()
        {
            return Observable.StartAsync(async () =>
            {
                // Must run before any keypad input, because InsertData reads the separator from
                // this culture.
                _cultureInfo= _operationService.GetHostTerminalSettings().UICulture;
                OrderSum = string.Format("Order: {0:C}",_order.ResultSum);
                Amount = string.Format("{0:C}",_order.ResultSum);

                // Twelve keys: digits 1 to 9, then the separator, 0 and clear. InsertData acts on
                // Type, and only Num keys use Content.
                Buttons = new ObservableCollectionExtended<ButtonData>
                {
                    new ButtonData() {Content = "1",IsClean = false,Type=ButtonType.Num},
                    new ButtonData() {Content = "2",IsClean = false,Type=ButtonType.Num},
                    new ButtonData() {Content = "3",IsClean = false,Type=ButtonType.Num},
                    new ButtonData() {Content = "4",IsClean = false,Type=ButtonType.Num},
                    new ButtonData() {Content = "5",IsClean = false,Type=ButtonType.Num},
                    new ButtonData() {Content = "6",IsClean = false,Type=ButtonType.Num},
                    new ButtonData() {Content = "7",IsClean = false,Type=ButtonType.Num},
                    new ButtonData() {Content = "8",IsClean = false,Type=ButtonType.Num},
                    new ButtonData() {Content = "9",IsClean = false,Type=ButtonType.Num},
                    new ButtonData() {Content = ",",IsClean = false,Type=ButtonType.Separation},
                    new ButtonData() {Content = "0",IsClean = false,Type=ButtonType.Num},
                    new ButtonData() {Content = "X",IsClean = true,Type=ButtonType.Clear},
                };
            });
        }

        #region IRoutableViewModel

        /// <summary>
        /// Route segment that identifies this view model in ReactiveUI routing.
        /// </summary>
        public string UrlPathSegment => "TipsViewModel";
        public IScreen HostScreen { set; get; }

        #endregion

        /// <summary>
        /// Resolved on each access from the current HostScreen; null when the host is not an
        /// AppRouterScreen.
        /// </summary>
        private Dispatcher _dispatcher => (HostScreen as AppRouterScreen)?.View.Dispatcher;

        /// <summary>
        /// This method and LeftWindow both close the hosting view; the two paths differ only in
        /// whether a tip was recorded first.
        /// </summary>
        private void RightWindow()
        {
            (HostScreen as AppRouterScreen)?.View.Close();
        }

        private void LeftWindow()
        {
            (HostScreen as AppRouterScreen)?.View.Close();
        }
    }
}
