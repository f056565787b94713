/*
 * Offers a null check, an exact-type test, BinaryFormatter serialization round trips and a
 * reflection walk down a chain of property names. The serialization methods never throw to the
 * caller. On null input they return an empty array or null, and on a caught exception they log
 * through Logger and return the same fallback.
 */
namespace Broker.Common.Extensions
{
    using Broker.Common.Types;
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    public static class ObjectExtensions
    {
        /// <summary>
        /// Expression-bodied, so Utilities.CreateLogger runs on every access.
        /// </summary>
        static Broker.DaemonLib.Services.LogPipe.ILogPipeService Logger => Utilities.CreateLogger();

        public static bool IsValid<T>([NotNullWhen(true)] this T self)
            where T : class
        {
            return self != null;
        }

        public static bool IsExactType<T>(this object self)
        {
            // Compares runtime types exactly, so an instance of a subclass of T returns false.
            return self.IsValid() && (self.GetType() == typeof(T));
        }

        public static byte[] BinarySerialize<T>(this T data)
            where T : class
        {
            byte[] serializedData = Array.Empty<byte>();
            if (!data.IsValid())
                return serializedData;

            try
            {
                System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new ();
                using var ms = new MemoryStream();
                bf.Serialize(ms, data);
                serializedData = ms.ToArray();
            }
            catch (Exception e)
            {
                Logger.LogError(e, "Threw while BinarySerialize");
            }

            return serializedData;
        }

        public static T? BinaryDeserialize<T>(this byte[] buffer)
            where T : class
        {
            T result = default;
            if (!buffer.IsValid())
                return result;

            try
            {
                System.Runtime.Serialization.Formatters.Binary.BinaryFormatter? binaryFormatter = new();
                using var ms = new MemoryStream(buffer);
                // as T yields null when the deserialized object is not a T.
                result = binaryFormatter.Deserialize(ms) as T;
            }
            catch (Exception e)
            {
                Logger.LogError(e, "Threw while BinaryDeserialize");
            }
            return result;
        }
        /// <summary>
        /// Example: the chain "A", "B" on x returns x.A.B, reading public or non-public instance
        /// properties. A null link, a missing property or an empty chain gives null.
        /// </summary>
        public static object GetPropertyValue(object target, params string[] propertyChain)
        {
            if (!target.IsValid() || !propertyChain.IsValid() || propertyChain.Length == 0)
                return default;

            object currentValue = target;

            foreach (string propertyName in propertyChain)
            {
                if (!currentValue.IsValid())
                    return default;

                PropertyInfo property = currentValue.GetType().GetProperty(propertyName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);

                if (!property.IsValid())
                    return default;

                currentValue = property.GetValue(currentValue);
            }

            return currentValue;
        }
    }
}
