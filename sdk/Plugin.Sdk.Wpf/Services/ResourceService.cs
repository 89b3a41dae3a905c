/*
 * Loads one resource dictionary from a relative URI, picked by the subclass's theme flag.
 * Resources stays null until a subclass calls Load.
 */
using System;
using System.Windows;

namespace Plugin.Sdk.Wpf.Services
{
    public abstract class ResourceService
    {
        protected abstract string DarkThemeUri { get; }
        protected abstract string LightThemeUri { get; }
        protected abstract bool IsDarkTheme { get; }

        public ResourceDictionary Resources { get; private set; }

        protected void Load()
        {
            Resources = new ResourceDictionary { Source = new Uri(IsDarkTheme ? DarkThemeUri : LightThemeUri, UriKind.Relative) };
        }
    }
}
