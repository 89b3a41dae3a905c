/*
 * Tips window; the theme resources are merged before InitializeComponent so its XAML can find
 * them.
 */
using System.Windows;
using Plugin.App.Services;

namespace Plugin.App.Wpf.Views
{
    public partial class TipsView : Window
    {
        public TipsView()
        {
            Resources.MergedDictionaries.Add(new ResourceService().Resources);
            InitializeComponent();
        }
    }
}
