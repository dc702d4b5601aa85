// Stand-in for the Firebase Unity SDK's app and dependency check: the dependencies always report Available.
using System.Threading.Tasks;

namespace Firebase
{
    public enum DependencyStatus { Available, UnavailableOther }

    public sealed class FirebaseApp
    {
        static FirebaseApp defaultInstance;

        public static FirebaseApp DefaultInstance => defaultInstance ?? (defaultInstance = new FirebaseApp());

        public static Task<DependencyStatus> CheckAndFixDependenciesAsync() => Task.FromResult(DependencyStatus.Available);
    }
}
