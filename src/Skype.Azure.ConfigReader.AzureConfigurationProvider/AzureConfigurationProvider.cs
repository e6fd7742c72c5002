/*
 * Exposes the Azure role runtime's configuration settings through IConfigurationProvider: it reads
 * setting values by key and passes the runtime's configuration-change notifications on as its own
 * Changing and Changed events. The constructor subscribes to the static RoleEnvironment events and
 * Dispose unsubscribes, so an instance keeps receiving notifications until it is disposed. Both
 * handlers ignore changes that are not setting changes and raise nothing when none remain.
 */
using System;
using System.Linq;
using Microsoft.Skype.CallingApps.Logging;
using Microsoft.WindowsAzure.ServiceRuntime;
using Skype.Azure.ConfigReader.Dependencies;

namespace Skype.Azure.ConfigReader.AzureConfigurationProvider
{
    public class AzureConfigurationProvider : IConfigurationProvider, IDisposable
    {
        private readonly ILogger logger;

        public AzureConfigurationProvider(ILogger logger)
        {
            // A null logger is swapped for a NullLogger, so later logging calls need no null
            // checks.
            this.logger = logger ?? new NullLogger();
            RoleEnvironment.Changing += OnRoleEnvironmentChanging;
            RoleEnvironment.Changed += OnRoleEnvironmentChanged;

            this.logger.Info("Created Azure configuration provider");
        }

        public string GetString(string key)
        {
            if (string.IsNullOrEmpty(key))
            {
                throw new ArgumentException("Key can not be empty");
            }

            try
            {
                return RoleEnvironment.GetConfigurationSettingValue(key);
            }
            catch (RoleEnvironmentException)
            {
                // A runtime error for a missing setting is rethrown as ArgumentException naming
                // the key, so callers handle one exception type for bad keys.
                throw new ArgumentException("Configuration setting with key '" + key + "' does not exist", nameof(key));
            }
        }

        public void Dispose()
        {
            RoleEnvironment.Changing -= OnRoleEnvironmentChanging;
            RoleEnvironment.Changed -= OnRoleEnvironmentChanged;
        }

        public event EventHandler<ConfigurationChangingEventArgs> Changing;
        public event EventHandler<ConfigurationChangedEventArgs> Changed;

        private void OnRoleEnvironmentChanged(object sender, RoleEnvironmentChangedEventArgs roleEventArgs)
        {
            logger.Info(nameof(OnRoleEnvironmentChanged));

            // Only setting changes count: a change set holding one topology change plus settings A
            // and B yields [A, B].
            var changedSettings =
                roleEventArgs.Changes.OfType<RoleEnvironmentConfigurationSettingChange>().Select(c => c.ConfigurationSettingName)
                    .ToList();

            if (changedSettings.Any())
            {
                Changed?.Invoke(this, new ConfigurationChangedEventArgs(changedSettings));
            }
        }

        private void OnRoleEnvironmentChanging(object sender, RoleEnvironmentChangingEventArgs roleEventArgs)
        {
            logger.Info(nameof(OnRoleEnvironmentChanging));

            // Copying the delegate to a local means the null check and the call use the same
            // handler list, even if a subscriber detaches in between.
            var changing = this.Changing;

            if (changing == null)
            {
                return;
            }

            var changedSettings =
                roleEventArgs.Changes.OfType<RoleEnvironmentConfigurationSettingChange>().Select(c => c.ConfigurationSettingName)
                    .ToList();

            if (changedSettings.Any())
            {
                // Subscribers start from the runtime's current Cancel value, and the NeedRestart
                // they leave is written back; true makes the runtime restart the role instance
                // instead of applying the change live.
                var eventArgs = new ConfigurationChangingEventArgs(changedSettings, roleEventArgs.Cancel);
                changing(this, eventArgs);
                roleEventArgs.Cancel = eventArgs.NeedRestart;
                logger.Info($"{nameof(eventArgs.NeedRestart)}={eventArgs.NeedRestart}");
            }
        }
    }
}
