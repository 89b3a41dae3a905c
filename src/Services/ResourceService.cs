/*
 * Gives the SDK resource loader the dark and light color dictionaries and a fixed IsDarkTheme of
 * false; the constructor calls Load, so the resources load as soon as the service is created.
 */
using Plugin.Sdk.Wpf.Services;

namespace Plugin.App.Services
{
    public class ResourceService : Sdk.Wpf.Services.ResourceService
    {
        protected override string DarkThemeUri => "/Plugin.Sdk.Wpf;component/Styles/theme.colors.dark.xaml";
        protected override string LightThemeUri => "/Plugin.Sdk.Wpf;component/Styles/theme.colors.light.xaml";
        public ResourceService()
        {
            Load();
        }

        protected override bool IsDarkTheme => false;
    }
}
