// Stand-in for Unity's bridge to Java: AndroidJavaClass and AndroidJavaObject find the Java
// stand-in (stubs/Android) whose full C# name is the Java class name and call its members by name
// and argument count; the raw JNI calls reach the same objects through handles.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public delegate void AndroidJavaRunnable();

    public struct jvalue
    {
        public IntPtr l;
    }

    public class AndroidJavaObject : IDisposable
    {
        internal Type javaClass;
        internal object instance;

        protected AndroidJavaObject() { }

        public AndroidJavaObject(string className, params object[] args)
        {
            javaClass = AndroidJava.FindClass(className);
            instance = Activator.CreateInstance(javaClass, AndroidJava.Unwrap(args));
        }

        internal static AndroidJavaObject Wrap(object instance)
        {
            if (instance == null) return null;
            AndroidJavaObject o = new AndroidJavaObject();
            o.javaClass = instance.GetType();
            o.instance = instance;
            return o;
        }

        /// <summary>
        /// Methods are matched only by name and argument count, and the first public one found is
        /// called; Unity instead matches the JNI signature built from the argument types.
        /// </summary>
        public void Call(string methodName, params object[] args) { AndroidJava.Invoke(javaClass, instance, methodName, args); }

        public ReturnType Call<ReturnType>(string methodName, params object[] args)
        {
            return AndroidJava.Convert<ReturnType>(AndroidJava.Invoke(javaClass, instance, methodName, args));
        }

        public IntPtr GetRawObject() { return AndroidJava.Handle(instance); }
        public IntPtr GetRawClass() { return AndroidJava.Handle(javaClass); }

        /// <summary>
        /// Dispose does nothing in this stub, while Unity's Dispose releases the Java reference the
        /// object holds.
        /// </summary>
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className)
        {
            javaClass = AndroidJava.FindClass(className);
        }

        public void CallStatic(string methodName, params object[] args) { AndroidJava.Invoke(javaClass, null, methodName, args); }

        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
        {
            return AndroidJava.Convert<ReturnType>(AndroidJava.Invoke(javaClass, null, methodName, args));
        }

        public FieldType GetStatic<FieldType>(string fieldName)
        {
            FieldInfo f = javaClass.GetField(fieldName, BindingFlags.Public | BindingFlags.Static);
            object value = f != null ? f.GetValue(null) : javaClass.GetProperty(fieldName, BindingFlags.Public | BindingFlags.Static).GetValue(null);
            return AndroidJava.Convert<FieldType>(value);
        }
    }

    public static class AndroidJNIHelper
    {
        public static bool debug;

        /// <summary>
        /// The signature is ignored here, so the handle stands only for the class and method name;
        /// Unity looks the method up by its JNI signature.
        /// </summary>
        public static IntPtr GetMethodID(IntPtr javaClass, string methodName, string signature)
        {
            return AndroidJava.Handle(new KeyValuePair<Type, string>((Type)AndroidJava.Target(javaClass), methodName));
        }

        public static jvalue[] CreateJNIArgArray(object[] args)
        {
            object[] plain = AndroidJava.Unwrap(args);
            jvalue[] values = new jvalue[plain.Length];
            for (int i = 0; i < plain.Length; i++) values[i].l = AndroidJava.Handle(plain[i]);
            return values;
        }
    }

    public static class AndroidJNI
    {
        public static IntPtr CallObjectMethod(IntPtr obj, IntPtr methodID, jvalue[] args)
        {
            KeyValuePair<Type, string> method = (KeyValuePair<Type, string>)AndroidJava.Target(methodID);
            object[] plain = new object[args.Length];
            for (int i = 0; i < args.Length; i++) plain[i] = AndroidJava.Target(args[i].l);
            return AndroidJava.Handle(AndroidJava.Invoke(method.Key, AndroidJava.Target(obj), method.Value, plain));
        }
    }

    static class AndroidJava
    {
        static readonly List<object> handles = new List<object> { null };

        internal static Type FindClass(string className)
        {
            Type t = typeof(AndroidJava).Assembly.GetType(className);
            // This stub throws a plain Exception with a Java-style message, where Unity throws
            // AndroidJavaException.
            if (t == null) throw new Exception("java.lang.ClassNotFoundException: " + className);
            return t;
        }

        internal static IntPtr Handle(object o)
        {
            if (o == null) return IntPtr.Zero;
            lock (handles)
            {
                int i = handles.IndexOf(o);
                if (i < 0)
                {
                    handles.Add(o);
                    i = handles.Count - 1;
                }
                return new IntPtr(i);
            }
        }

        internal static object Target(IntPtr handle)
        {
            lock (handles) return handles[handle.ToInt32()];
        }

        internal static object[] Unwrap(object[] args)
        {
            object[] plain = new object[args == null ? 0 : args.Length];
            for (int i = 0; i < plain.Length; i++)
            {
                AndroidJavaObject o = args[i] as AndroidJavaObject;
                plain[i] = o != null ? o.instance : args[i];
            }
            return plain;
        }

        internal static object Invoke(Type type, object target, string name, object[] args)
        {
            object[] plain = Unwrap(args);
            BindingFlags flags = BindingFlags.Public | (target == null ? BindingFlags.Static : BindingFlags.Instance);
            foreach (MethodInfo m in type.GetMethods(flags))
            {
                if (m.Name == name && m.GetParameters().Length == plain.Length)
                {
                    try
                    {
                        return m.Invoke(target, plain);
                    }
                    catch (TargetInvocationException e)
                    {
                        System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                    }
                }
            }
            // A missing method ends in a plain Exception here, whereas Unity raises
            // AndroidJavaException.
            throw new Exception("java.lang.NoSuchMethodError: " + type.FullName + "." + name + " with " + plain.Length + " arguments");
        }

        internal static T Convert<T>(object value)
        {
            if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)AndroidJavaObject.Wrap(value);
            return value == null ? default(T) : (T)value;
        }
    }
}
