/*
 * Seeds a setting in the role stub, builds a provider, logs the setting names its Changed event
 * reports on a second update, then prints both values.
 */
#:project ../src
using System;
using Microsoft.WindowsAzure.ServiceRuntime;
using Skype.Azure.ConfigReader.AzureConfigurationProvider;

RoleEnvironment.Update(("Greeting", "Hello"));
using var provider = new AzureConfigurationProvider(null);
provider.Changed += (sender, e) => Console.WriteLine("Changed: " + string.Join(", ", e.ChangedSettings));
RoleEnvironment.Update(("Greeting", "Hi"), ("Name", "World"));
Console.WriteLine(provider.GetString("Greeting") + ", " + provider.GetString("Name"));
