// Stand-in for the Azure role host.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.WindowsAzure.ServiceRuntime
{
    public class RoleEnvironmentException : Exception { }
    public record RoleEnvironmentConfigurationSettingChange(string ConfigurationSettingName);
    public class RoleEnvironmentChangedEventArgs : EventArgs { public List<RoleEnvironmentConfigurationSettingChange> Changes { get; init; } }
    public class RoleEnvironmentChangingEventArgs : RoleEnvironmentChangedEventArgs { public bool Cancel { get; set; } }

    public static class RoleEnvironment
    {
        private static readonly Dictionary<string, string> values = new();

        public static event EventHandler<RoleEnvironmentChangingEventArgs> Changing;
        public static event EventHandler<RoleEnvironmentChangedEventArgs> Changed;

        public static string GetConfigurationSettingValue(string name) => values.TryGetValue(name, out var value) ? value : throw new RoleEnvironmentException();

        /// <summary>
        /// Update exists only in this stub; where Azure restarts the role after a cancelled
        /// Changing, this one applies the values and only skips Changed.
        /// </summary>
        public static void Update(params (string Name, string Value)[] settings)
        {
            var changing = new RoleEnvironmentChangingEventArgs { Changes = settings.Select(setting => new RoleEnvironmentConfigurationSettingChange(setting.Name)).ToList() };
            Changing?.Invoke(null, changing);
            Array.ForEach(settings, setting => values[setting.Name] = setting.Value);

            // Cancel restarts the role on the new values.
            if (!changing.Cancel)
            {
                Changed?.Invoke(null, changing);
            }
        }
    }
}
