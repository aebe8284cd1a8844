// Stand-in for Boo's runtime (Boo.Lang.Runtime), which the scripts compiled from UnityScript call;
// it is not served by NuGet.
using System;

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        public static string op_Addition(string lhs, string rhs) { return lhs + rhs; }
        public static int UnboxInt32(object value) { return Convert.ToInt32(value); }
        public static float UnboxSingle(object value) { return Convert.ToSingle(value); }
    }
}
