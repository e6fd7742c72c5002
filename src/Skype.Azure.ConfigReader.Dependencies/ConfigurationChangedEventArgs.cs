/*
 * Event data listing the names of changed settings; the constructor stores the given list as is,
 * with no null check.
 */
using System;
using System.Collections.Generic;

namespace Skype.Azure.ConfigReader.Dependencies
{
    public class ConfigurationChangedEventArgs : EventArgs
    {
        public ConfigurationChangedEventArgs(IReadOnlyList<string> changedSettings)
        {
            ChangedSettings = changedSettings;
        }

        public IReadOnlyList<string> ChangedSettings { get; }
    }
}
