/*
 * Drives the tips keypad for a de-DE terminal and checks the texts it shows. Digits and the comma
 * build the tip, X clears it, and the amount adds the tip to the order total.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using Plugin.App.Wpf.ViewModels;
using Serilog.Core;
using Xunit;

namespace Plugin.App.Tests
{
    public class TipsViewModelTests
    {
        [Fact]
        public void KeypadBuildsTheTipInTheTerminalCulture()
        {
            var front = Host.NewFront("de-DE");
            var order = front.AddOrder(1, 100m);
            var viewModel = new TipsViewModel(Logger.None, null, null, front, order);
            var changed = new List<string>();
            viewModel.PropertyChanged += (_, e) => changed.Add(e.PropertyName);
            void Press(string keys)
            {
                foreach (var key in keys)
                {
                    // Wait blocks until the command finishes, so each key is applied before the
                    // next one.
                    viewModel.InsertDataCommand.Execute(viewModel.Buttons.Single(b => b.Content == key.ToString())).Wait();
                }
            }

            Assert.Equal(string.Format("Order: {0:C}", 100m), viewModel.OrderSum);
            // Pressing 12,507 gives a tip of 12.50: the digit after the second decimal does not
            // count.
            Press("12,507");
            Assert.Equal(string.Format("Tip: {0:C}", 12.50m), viewModel.TipAmount);
            Assert.Equal(string.Format("{0:C}", 112.50m), viewModel.Amount);
            Assert.Contains("Amount", changed);
            Assert.Contains("TipAmount", changed);

            Press("X");
            Assert.Equal(string.Format("Tip: {0:C}", 0), viewModel.TipAmount);
            Assert.Equal(string.Format("{0:C}", 100m), viewModel.Amount);

            // A leading 0 after clearing still gives a tip of 3.
            Press("03");
            Assert.Equal(string.Format("Tip: {0:C}", 3m), viewModel.TipAmount);

            // Clearing and then pressing the comma and 5 gives a tip of 0.5, so the amount is
            // 100.5.
            Press("X,5");
            Assert.Equal(string.Format("{0:C}", 100.5m), viewModel.Amount);
        }
    }
}
