/*
 * Contract for a settings source: a string lookup by key, plus Changing and Changed events that
 * carry the names of the affected settings.
 */
using System;

namespace Skype.Azure.ConfigReader.Dependencies
{
    public interface IConfigurationProvider
    {
        event EventHandler<ConfigurationChangingEventArgs> Changing;
        event EventHandler<ConfigurationChangedEventArgs> Changed;

        string GetString(string key);
    }
}
