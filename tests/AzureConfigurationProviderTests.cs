/*
 * xUnit tests that drive AzureConfigurationProvider through the RoleEnvironment stub, whose
 * settings and events are static, so values persist from one test to the next.
 */
using System;
using System.Collections.Generic;
using Microsoft.WindowsAzure.ServiceRuntime;
using Xunit;

namespace Skype.Azure.ConfigReader.AzureConfigurationProvider
{
    public class AzureConfigurationProviderTests
    {
        [Fact]
        public void GetStringReadsSettingsOrThrows()
        {
            RoleEnvironment.Update(("A", "1"), ("B", "2"));
            using var provider = new AzureConfigurationProvider(null);
            Assert.Equal("1", provider.GetString("A"));
            Assert.Equal("2", provider.GetString("B"));
            // Both bad keys surface as ArgumentException, not the stub's RoleEnvironmentException;
            // for an unknown key the message quotes the key.
            Assert.Throws<ArgumentException>(() => provider.GetString(""));
            Assert.Contains("'Unknown'", Assert.Throws<ArgumentException>(() => provider.GetString("Unknown")).Message);
        }

        [Fact]
        public void ChangesReachChangedUnlessRestartNeeded()
        {
            var changed = new List<string>();
            var provider = new AzureConfigurationProvider(null);
            // An update with no settings must not reach this handler, since index 0 of an empty
            // list would throw.
            provider.Changing += (sender, e) => e.NeedRestart = e.ChangedSettings[0] == "Restart";
            provider.Changed += (sender, e) => changed.AddRange(e.ChangedSettings);
            RoleEnvironment.Update(("A", "1"), ("B", "2"));
            RoleEnvironment.Update(("Restart", "1"));
            RoleEnvironment.Update();
            provider.Dispose();
            RoleEnvironment.Update(("C", "3"));
            // Only the first update arrives: Restart is flagged, the empty update brings nothing,
            // and C comes after Dispose.
            Assert.Equal(new[] { "A", "B" }, changed);
        }
    }
}
