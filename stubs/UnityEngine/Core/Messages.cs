// Stand-in for the way Unity calls script messages (Unity can't be had here): methods found by name on the class and its bases, any visibility.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Calls messages (Awake, Update, OnTriggerEnter, ...) by name; the lookup is kept per class. An exception
    /// thrown by a message is logged with Debug.LogException and goes no further.
    /// </summary>
    internal static class Messages
    {
        private static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();
        private static readonly Dictionary<(Type, string), MethodInfo> parameterless = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>
        /// Whether the class (or a base class) has a parameterless method of that name.
        /// </summary>
        internal static bool Has(Type type, string name)
        {
            return Parameterless(type, name) != null;
        }

        /// <summary>
        /// Calls the parameterless method of that name if the class has one.
        /// </summary>
        internal static void Send(object target, string name)
        {
            MethodInfo method = Parameterless(target.GetType(), name);
            if (method != null)
            {
                Invoke(target, method, null);
            }
        }

        /// <summary>
        /// Calls the method of that name: with the value if it takes one parameter that accepts it, else without.
        /// </summary>
        internal static void Send(object target, string name, object value)
        {
            MethodInfo[] found = Find(target.GetType(), name);
            foreach (MethodInfo method in found)
            {
                ParameterInfo[] parameters = method.GetParameters();
                if (parameters.Length == 1 && (value == null ? !parameters[0].ParameterType.IsValueType : parameters[0].ParameterType.IsInstanceOfType(value)))
                {
                    Invoke(target, method, new[] { value });
                    return;
                }
            }
            Send(target, name);
        }

        private static void Invoke(object target, MethodInfo method, object[] arguments)
        {
            try
            {
                object result = method.Invoke(target, arguments);
                if (result is System.Collections.IEnumerator routine && target is MonoBehaviour behaviour)
                {
                    behaviour.StartCoroutine(routine);
                }
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
        }

        private static MethodInfo Parameterless(Type type, string name)
        {
            if (!parameterless.TryGetValue((type, name), out MethodInfo found))
            {
                found = Array.Find(Find(type, name), method => method.GetParameters().Length == 0);
                parameterless[(type, name)] = found;
            }
            return found;
        }

        // the methods of that name, the most derived class's first
        private static MethodInfo[] Find(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out MethodInfo[] found))
            {
                List<MethodInfo> list = new List<MethodInfo>();
                for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                {
                    foreach (MethodInfo method in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (method.Name == name && !method.IsGenericMethodDefinition)
                        {
                            list.Add(method);
                        }
                    }
                }
                found = list.ToArray();
                methods[(type, name)] = found;
            }
            return found;
        }
    }
}
