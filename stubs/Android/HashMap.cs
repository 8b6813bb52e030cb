// Stand-in for java.util.HashMap, made by the scripts with new AndroidJavaObject("java.util.HashMap")
// and filled through the raw JNI put call, then handed to FlurryAgent.logEvent. Keys compare by
// Equals as in Java; entries are listed in the order they were first put.
using System.Collections.Generic;

namespace java.util
{
    public class HashMap
    {
        private readonly List<object> keys = new List<object>();
        private readonly Dictionary<object, object> values = new Dictionary<object, object>();

        public HashMap()
        {
        }

        /// <summary>
        /// Maps key to value and returns the value it had before, or null.
        /// </summary>
        public object put(object key, object value)
        {
            object previous;
            if (values.TryGetValue(key, out previous))
            {
                values[key] = value;
                return previous;
            }
            keys.Add(key);
            values[key] = value;
            return null;
        }

        public override string ToString()
        {
            List<string> parts = new List<string>();
            foreach (object key in keys)
            {
                object value = values[key];
                parts.Add(key + "=" + (value == null ? "null" : value.ToString()));
            }
            return "{" + string.Join(", ", parts) + "}";
        }
    }
}
