// Stand-in for the Unity engine's Java bridge. A Java class is reached by its Java name as a C#
// class of the same full name ('$' for a nested class becomes '+'), looked up in the loaded
// assemblies and in the Android device stand-in (assembly AndroidDevice). Calls go by reflection
// on name and arguments; Java enums are C# enums whose name() the bridge answers.
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public delegate void AndroidJavaRunnable();

    public class AndroidJavaObject : IDisposable
    {
        private const string DeviceAssemblyName = "AndroidDevice";
        private static readonly ConcurrentDictionary<string, Type> Classes = new ConcurrentDictionary<string, Type>();

        /// <summary>The Java object: a stand-in instance, a string, a boxed value, or a class (System.Type).</summary>
        internal readonly object JavaObject;

        public AndroidJavaObject(string className, params object[] args)
        {
            JavaObject = Construct(FindClass(className), Unwrap(args));
        }

        internal AndroidJavaObject(object javaObject)
        {
            JavaObject = javaObject;
        }

        private Type ClassType => JavaObject as Type ?? JavaObject.GetType();

        public void Call(string methodName, params object[] args) => Invoke(JavaObject, ClassType, methodName, args, false);
        public T Call<T>(string methodName, params object[] args) => FromJava<T>(Invoke(JavaObject, ClassType, methodName, args, true));
        public void CallStatic(string methodName, params object[] args) => Invoke(null, ClassType, methodName, args, false);
        public T CallStatic<T>(string methodName, params object[] args) => FromJava<T>(Invoke(null, ClassType, methodName, args, true));
        public T Get<T>(string fieldName) => FromJava<T>(GetField(JavaObject, ClassType, fieldName));
        public T GetStatic<T>(string fieldName) => FromJava<T>(GetField(null, ClassType, fieldName));

        /// <summary>Releases only this reference; the Java object lives on while Java holds it.</summary>
        public void Dispose()
        {
        }

        internal static Type FindClass(string className)
        {
            return Classes.GetOrAdd(className, name =>
            {
                var typeName = name.Replace('$', '+');
                var type = AppDomain.CurrentDomain.GetAssemblies()
                    .Select(a => a.GetType(typeName))
                    .FirstOrDefault(t => t != null) ?? Type.GetType($"{typeName}, {DeviceAssemblyName}");
                return type ?? throw new TypeLoadException($"java.lang.ClassNotFoundException: {name}");
            });
        }

        internal static object Wrap(object javaObject) => javaObject switch
        {
            null => null,
            AndroidJavaObject or AndroidJavaProxy => javaObject,
            _ => new AndroidJavaObject(javaObject),
        };

        private static object[] Unwrap(object[] args) =>
            (args ?? Array.Empty<object>()).Select(a => a switch
            {
                AndroidJavaObject o => o.JavaObject,
                AndroidJavaObject[] objects => JavaArray(objects.Select(o => o?.JavaObject).ToArray()),
                _ => a,
            }).ToArray();

        /// <summary>An array of Java objects reaches Java as one array of their common class, else of Object.</summary>
        private static Array JavaArray(object[] items)
        {
            var classes = items.Where(x => x != null).Select(x => x.GetType()).Distinct().ToList();
            var array = Array.CreateInstance(classes.Count == 1 ? classes[0] : typeof(object), items.Length);
            Array.Copy(items, array, items.Length);
            return array;
        }

        private static T FromJava<T>(object result)
        {
            if (typeof(T) == typeof(AndroidJavaObject))
            {
                return (T)Wrap(result);
            }
            if (typeof(T) == typeof(AndroidJavaObject[]))
            {
                return result is Array array ? (T)(object)array.Cast<object>().Select(x => (AndroidJavaObject)Wrap(x)).ToArray() : default;
            }
            if (result is null)
            {
                return default;
            }
            return result is T value ? value : (T)Convert.ChangeType(result, typeof(T));
        }

        private static object Construct(Type type, object[] args)
        {
            foreach (var constructor in type.GetConstructors())
            {
                if (Binds(constructor.GetParameters(), args))
                {
                    return Run(() => constructor.Invoke(args));
                }
            }
            throw new MissingMethodException($"java.lang.NoSuchMethodError: {type.FullName}.<init> with {args.Length} argument(s)");
        }

        /// <summary>JNI finds a method by its whole signature, so a call that expects a result finds no void method.</summary>
        private static object Invoke(object target, Type type, string methodName, object[] args, bool returnsValue)
        {
            var unwrapped = Unwrap(args);
            if (target != null && unwrapped.Length == 0 && !(target is Type))
            {
                if (methodName == "name" && target is Enum)
                {
                    return target.ToString();
                }
                if (methodName == "toString" && type.GetMethod("toString", Type.EmptyTypes) == null)
                {
                    return target.ToString();
                }
            }

            var flags = BindingFlags.Public | BindingFlags.FlattenHierarchy | (target == null ? BindingFlags.Static : BindingFlags.Instance);
            foreach (var method in type.GetMethods(flags).Where(m => m.Name == methodName && !(returnsValue && m.ReturnType == typeof(void))))
            {
                if (Binds(method.GetParameters(), unwrapped))
                {
                    return Run(() => method.Invoke(target, unwrapped));
                }
            }
            throw new MissingMethodException($"java.lang.NoSuchMethodError: {type.FullName}.{methodName} with {unwrapped.Length} argument(s)");
        }

        private static object GetField(object target, Type type, string fieldName)
        {
            if (target == null && type.IsEnum)
            {
                return Enum.Parse(type, fieldName);
            }
            var flags = BindingFlags.Public | BindingFlags.FlattenHierarchy | (target == null ? BindingFlags.Static : BindingFlags.Instance);
            var field = type.GetField(fieldName, flags) ??
                        throw new MissingFieldException($"java.lang.NoSuchFieldError: {type.FullName}.{fieldName}");
            return field.GetValue(target);
        }

        /// <summary>
        /// Java signatures are exact: a primitive goes only to a parameter of its own type, and each
        /// argument is one Java argument, so a varargs method takes its array as one argument.
        /// </summary>
        private static bool Binds(ParameterInfo[] parameters, object[] args) =>
            parameters.Length == args.Length && parameters.Select((p, i) => Fits(p.ParameterType, args[i])).All(x => x);

        private static bool Fits(Type parameterType, object arg) =>
            arg is null ? !parameterType.IsValueType || Nullable.GetUnderlyingType(parameterType) != null : (Nullable.GetUnderlyingType(parameterType) ?? parameterType).IsInstanceOfType(arg);

        internal static object Run(Func<object> call)
        {
            try
            {
                return call();
            }
            catch (TargetInvocationException e) when (e.InnerException != null)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(FindClass(className))
        {
        }
    }

    /// <summary>
    /// A C# object passed to Java as an implementation of a Java interface. Java calls it back
    /// through Invoke, which finds this object's own method of that name and argument count.
    /// </summary>
    public class AndroidJavaProxy
    {
        public readonly AndroidJavaClass javaInterface;

        public AndroidJavaProxy(string javaInterface)
        {
            this.javaInterface = new AndroidJavaClass(javaInterface);
        }

        public virtual AndroidJavaObject Invoke(string methodName, object[] args)
        {
            args ??= Array.Empty<object>();
            var method = GetType()
                .GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == args.Length) ??
                throw new MissingMethodException($"No such proxy method: {GetType().Name}.{methodName} with {args.Length} argument(s)");

            var parameters = method.GetParameters();
            var wrapped = args.Select((a, i) => parameters[i].ParameterType == typeof(AndroidJavaObject) ? AndroidJavaObject.Wrap(a) : a).ToArray();
            return (AndroidJavaObject)AndroidJavaObject.Wrap(AndroidJavaObject.Run(() => method.Invoke(this, wrapped)));
        }
    }
}
