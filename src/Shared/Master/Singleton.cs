namespace Shared.Master
{
    /// <summary>
    /// One lazily created instance of a plain class.
    /// </summary>
    public class Singleton<T> where T : class, new()
    {
        private static T _instance;

        public static T Instance => _instance ??= new T();
    }
}
