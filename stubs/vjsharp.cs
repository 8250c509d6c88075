// Stand-in for the J# runtime (com.ms.vjsharp.lang, java.lang): only the members Util.cs calls.
using System.Reflection;

namespace com.ms.vjsharp.lang
{
    public class ObjectImpl
    {
        // object's own MemberwiseClone, so a class that hides it with a public one is not called back.
        private static readonly MethodInfo memberwiseClone =
            typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        public static object clone(object o)
        {
            return memberwiseClone.Invoke(o, null);
        }

        // FULL.TYPE.NAME@hash-code-in-hex
        public static string jloToString(object o)
        {
            return o.GetType().FullName + "@" + o.GetHashCode().ToString("x");
        }
    }
}

namespace java.lang
{
    public class System
    {
        // Milliseconds since 1970-01-01 UTC.
        public static long currentTimeMillis()
        {
            return global::System.DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
        }
    }
}
