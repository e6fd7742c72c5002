// Stand-in for the maker's logging library.
namespace Microsoft.Skype.CallingApps.Logging
{
    public interface ILogger { void Info(string message); }
    public class NullLogger : ILogger { public void Info(string message) { } }
}
