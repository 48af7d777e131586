// Stand-in for the Firebase Unity SDK's app: log level and the dependency check (always available).
using System.Threading.Tasks;

namespace Firebase
{
    public sealed class FirebaseApp
    {
        public static LogLevel LogLevel { get; set; } = LogLevel.Info;

        public static Task<DependencyStatus> CheckAndFixDependenciesAsync() => Task.FromResult(DependencyStatus.Available);
    }

    public enum LogLevel { Verbose, Debug, Info, Warning, Error, Assert }

    public enum DependencyStatus { Available, UnavailableOther }
}
