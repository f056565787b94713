/*
 * Tells whether a struct value differs from its type's default value.
 */
namespace Broker.Common.Extensions
{
    public static class StructExtensions
    {
        public static bool IsValid<T>(this T self) where T : struct
        {
            return !self.Equals(default(T));
        }
    }
}
