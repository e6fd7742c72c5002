/*
 * Adds a NeedRestart flag to the changed-settings data; its setter is public, so Changing handlers
 * can set it after the object is built.
 */
using System.Collections.Generic;

namespace Skype.Azure.ConfigReader.Dependencies
{
    public class ConfigurationChangingEventArgs : ConfigurationChangedEventArgs
    {
        public ConfigurationChangingEventArgs(IReadOnlyList<string> changedSettings, bool needRestart)
            : base(changedSettings)
        {
            NeedRestart = needRestart;
        }

        public bool NeedRestart { get; set; }
    }
}
