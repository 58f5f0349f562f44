// Stand-in for Firebase (Firebase, Firebase.Analytics), used by MainMenuControl and FBManagerEvent.
// No server is reached: the dependency check answers what the host set (Available by default) and
// an analytics event is printed.
using System;
using System.Threading.Tasks;

namespace Firebase
{
    public enum DependencyStatus
    {
        Available,
        UnavailableOther
    }

    public class FirebaseApp
    {
        /// <summary>Set by the host: what the dependency check answers.</summary>
        public static DependencyStatus dependencyStatus = DependencyStatus.Available;

        public static Task<DependencyStatus> CheckAndFixDependenciesAsync()
        {
            return Task.FromResult(dependencyStatus);
        }
    }
}

namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        public static void LogEvent(string name)
        {
            Console.WriteLine("analytics: " + name);
        }
    }
}
