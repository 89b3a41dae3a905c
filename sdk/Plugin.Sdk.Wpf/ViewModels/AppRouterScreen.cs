/*
 * Gives ReactiveUI navigation a routing state and keeps the window the screen is shown in.
 */
using System.Windows;
using ReactiveUI;

namespace Plugin.Sdk.Wpf.ViewModels
{
    public class AppRouterScreen : ReactiveObject, IScreen
    {
        public RoutingState Router { get; } = new RoutingState();

        public Window View { get; set; }
    }
}
