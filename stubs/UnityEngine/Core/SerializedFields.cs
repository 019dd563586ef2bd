// Stand-in for Unity's serializer (Unity can't be had here): which fields Unity serializes, filling their nulls, and copying them for Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    /// <summary>
    /// Fields that Unity serializes: instance fields, public or [SerializeField], not readonly, const or [NonSerialized],
    /// of a type Unity can keep (primitives, enums, strings, UnityEngine.Object references, structs, [Serializable]
    /// classes, and lists or arrays of those).
    /// </summary>
    internal static class SerializedFields
    {
        // the deepest [Serializable] class nesting that is filled
        private const int maxDepth = 7;

        private static readonly Assembly standIn = typeof(Object).Assembly;
        private static readonly Dictionary<Type, FieldInfo[]> serialized = new Dictionary<Type, FieldInfo[]>();
        private static readonly Dictionary<Type, FieldInfo[]> copied = new Dictionary<Type, FieldInfo[]>();

        /// <summary>
        /// Gives every null serialized list, array, string or [Serializable] class field an empty value, as Unity does when it loads an object.
        /// </summary>
        internal static void Fill(object obj)
        {
            Fill(obj, 0);
        }

        private static void Fill(object obj, int depth)
        {
            foreach (FieldInfo field in Serialized(obj.GetType()))
            {
                Type type = field.FieldType;
                object value = field.GetValue(obj);
                if (value == null)
                {
                    if (type == typeof(string))
                    {
                        value = "";
                    }
                    else if (type.IsArray)
                    {
                        value = Array.CreateInstance(type.GetElementType(), 0);
                    }
                    else if (IsList(type))
                    {
                        value = Activator.CreateInstance(type);
                    }
                    else if (IsSerializableClass(type) && depth < maxDepth)
                    {
                        value = Create(type);
                    }
                    field.SetValue(obj, value);
                }
                if (value != null && IsSerializableClass(type) && depth < maxDepth)
                {
                    Fill(value, depth + 1);
                }
            }
        }

        /// <summary>
        /// Copies the fields of one object to another of the same type (see <see cref="Copy(object, Dictionary{Object, Object})"/>):
        /// for classes of the stand-in every field that is not [NonSerialized], for the project's the serialized ones.
        /// </summary>
        internal static void CopyFields(object from, object to, Dictionary<Object, Object> copies)
        {
            foreach (FieldInfo field in Copied(from.GetType()))
            {
                field.SetValue(to, Copy(field.GetValue(from), copies));
            }
        }

        // a value for a copy: references to copied objects point at the copies, [Serializable] classes, lists and arrays are copied
        private static object Copy(object value, Dictionary<Object, Object> copies)
        {
            if (value == null)
            {
                return null;
            }
            if (value is Object obj)
            {
                return copies.TryGetValue(obj, out Object copy) ? copy : obj;
            }
            Type type = value.GetType();
            if (value is Array array)
            {
                Array arrayCopy = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    arrayCopy.SetValue(Copy(array.GetValue(i), copies), i);
                }
                return arrayCopy;
            }
            if (IsList(type))
            {
                IList listCopy = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value)
                {
                    listCopy.Add(Copy(item, copies));
                }
                return listCopy;
            }
            if (IsSerializableClass(type))
            {
                object classCopy = Create(type);
                CopyFields(value, classCopy, copies);
                return classCopy;
            }
            return value;
        }

        private static FieldInfo[] Serialized(Type type)
        {
            if (!serialized.TryGetValue(type, out FieldInfo[] fields))
            {
                fields = AllFields(type).Where(IsSerialized).ToArray();
                serialized[type] = fields;
            }
            return fields;
        }

        private static FieldInfo[] Copied(Type type)
        {
            if (!copied.TryGetValue(type, out FieldInfo[] fields))
            {
                fields = AllFields(type)
                    .Where(field => field.DeclaringType.Assembly == standIn ? !field.IsNotSerialized && !field.IsLiteral : IsSerialized(field))
                    .ToArray();
                copied[type] = fields;
            }
            return fields;
        }

        private static IEnumerable<FieldInfo> AllFields(Type type)
        {
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    yield return field;
                }
            }
        }

        private static bool IsSerialized(FieldInfo field)
        {
            return !field.IsInitOnly && !field.IsLiteral && !field.IsNotSerialized
                && (field.IsPublic || field.IsDefined(typeof(SerializeField), false))
                && IsSerializable(field.FieldType);
        }

        private static bool IsSerializable(Type type)
        {
            if (type.IsArray)
            {
                return type.GetArrayRank() == 1 && IsElement(type.GetElementType());
            }
            if (IsList(type))
            {
                return IsElement(type.GetGenericArguments()[0]);
            }
            return IsElement(type);
        }

        private static bool IsElement(Type type)
        {
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || typeof(Object).IsAssignableFrom(type)
                || (type.IsValueType && (type.Assembly == standIn || type.IsSerializable))
                || IsSerializableClass(type);
        }

        private static bool IsList(Type type)
        {
            return type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>);
        }

        // a [Serializable] class of the project or the stand-in (not a delegate, not one of .NET's)
        private static bool IsSerializableClass(Type type)
        {
            return type.IsClass && type.IsSerializable && !type.IsAbstract && !typeof(Delegate).IsAssignableFrom(type)
                && !typeof(Object).IsAssignableFrom(type) && !type.Assembly.GetName().Name.StartsWith("System");
        }

        private static object Create(Type type)
        {
            if (type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
            {
                return Activator.CreateInstance(type, true);
            }
            return RuntimeHelpers.GetUninitializedObject(type);
        }
    }
}
