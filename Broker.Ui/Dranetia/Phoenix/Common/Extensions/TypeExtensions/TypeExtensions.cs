/*
 * Type tests and conversions: the IsA family asks whether a type, or an object's type, can be
 * assigned to another, so base classes and interfaces match, while the IsTypeOf family demands the
 * exact type. ValueOrDefault, As and AsString read or convert values with fallbacks. DynamicCast
 * casts to a Type known only at run time through reflection.
 */
using System;

namespace Dranetia.Phoenix.Common.Extensions.TypeExtensions
{
    public static class TypeExtensions
    {
        // this functionality is similar to VB's " TypeOf x Is y ".. it doesn't check to see if one object type is deirived from another. Only for class instances.

        public static bool IsA<T>(this Type thisType)
        {
            return thisType.IsA(typeof (T));
        }

        /// <summary>
        /// Uses IsAssignableFrom, so derived and implementing types match:
        /// typeof(string).IsA&lt;object&gt;() is true and typeof(object).IsA&lt;string&gt;() is
        /// false.
        /// </summary>
        public static bool IsA(this Type thisType, Type compareType)
        {
            if (thisType == compareType) return true;

            return compareType.IsAssignableFrom(thisType);
        }

        public static bool IsA<T>(this object obj)
        {
            return obj != null && IsA<T>(obj.GetType());
        }

        public static bool IsA(this object obj, Type compareType)
        {
            return obj != null && compareType != null && IsA(obj.GetType(), compareType);
        }

        /// <summary>
        /// A null type is neither A nor not-A: both IsA&lt;T&gt; and this return false.
        /// </summary>
        public static bool IsNotA<T>(this Type thisType)
        {
            return thisType != null && !IsA<T>(thisType);
        }

        public static bool IsNotA(this Type thisType, Type compareType)
        {
            return !IsA(thisType, compareType);
        }

        public static bool IsNotA<T>(this object obj)
        {
            return obj != null && !IsA<T>(obj);
        }

        public static bool IsNotA(this object obj, Type compareType)
        {
            return obj != null && compareType != null && !IsA(obj, compareType);
        }

        public static string AsString(this object value, string nullValue = null)
        {
            return (value == null ? nullValue ?? string.Empty : value as string ?? value.ToString());
        }

        public static bool IsString(this Type type)
        {
            return type.IsTypeOf<string>();
        }

        // this functionality is similar to TypeInfo.GUID ... it checks to see if the types are equal.. it also checks for equal underlying types (types of types)

        public static bool IsTypeOf(this Type thisType, Type compareType)
        {
            return thisType != null && thisType == compareType;
        }

        public static bool IsTypeOf<T>(this Type thisType)
        {
            return thisType.IsTypeOf(typeof (T));
        }

        /// <summary>
        /// Unlike the Type overloads, a null obj throws here.
        /// </summary>
        public static bool IsTypeOf<T>(this object obj)
        {
            return obj.GetType().IsTypeOf<T>();
        }

        public static bool IsTypeOf(this object obj, Type type)
        {
            return type == obj.GetType();
        }

        /// <summary>
        /// Retrieves a property or value from a source or returns a default value.
        /// </summary>
        public static T ValueOrDefault<TSource, T>(this TSource source, Func<TSource, T> accessor, T defaultValue = default(T))
        {
            return source == null ? defaultValue : accessor(source);
        }

        /// <summary>
        /// Attempts to convert the value to a target type or returns a default value.
        /// </summary>
        public static T As<T>(this object value, T defaultValue = default(T))
        {
            // Uses the is test, so no numeric or user-defined conversion happens: a boxed int
            // asked As<long>() returns the default, as null does.
            return value is T ? (T) value : defaultValue;
        }

        /// <summary>
        /// Performs a static cast to create a dynamic message.
        /// </summary>
        public static object DynamicCast(this Type type, object obj)
        {
            // Closes the private Cast over type and invokes it; a cast from object only unboxes or
            // converts references, so a mismatch throws inside Invoke and arrives wrapped in
            // TargetInvocationException.
            return typeof(TypeExtensions)
                .GetMethod("Cast", 
                    System.Reflection.BindingFlags.NonPublic | 
                    System.Reflection.BindingFlags.Static)
                .MakeGenericMethod(type)
                .Invoke(null, new[] { obj });
        }

        private static T Cast<T>(object obj)
        {
            return (T) obj;
        }
    }
}
