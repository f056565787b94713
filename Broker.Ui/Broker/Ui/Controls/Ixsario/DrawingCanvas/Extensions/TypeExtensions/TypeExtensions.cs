namespace Broker.Ui.Controls.Ixsario.DrawingCanvas.Extensions.TypeExtensions;

public static class TypeExtensions
{
    #region Type

    /// <summary>
    /// Determines whether a System.Type is of or inherits from another System.Type.
    /// </summary>
    /// <param name="thisType">The this type.</param>
    /// <returns>
    ///   <c>true</c> if [is a] [the specified compare type]; otherwise, <c>false</c>.
    /// </returns>
    public static bool IsA<T>(this Type thisType)
    {
        var compareType = typeof(T);
        return thisType.IsA(compareType);
    }

    /// <summary>
    /// Determines whether a System.Type is of or inherits from another System.Type.
    /// </summary>
    /// <param name="thisType">The this type.</param>
    /// <param name="compareType">The compare type.</param>
    /// <returns>
    ///   <c>true</c> if [is a] [the specified compare type]; otherwise, <c>false</c>.
    /// </returns>
    public static bool IsA(this Type thisType, Type compareType)
    {
        if (thisType == compareType)
        {
            return true;
        }

        return compareType.IsAssignableFrom(thisType);
    }

    #endregion Type

    #region Object

    /// <summary>
    /// Determines whether an object is of or is derived from type T.
    /// </summary>
    /// <typeparam name="T">The type to check this instance against.</typeparam>
    /// <param name="obj">The object.</param>
    /// <returns>
    ///   <c>true</c> if the specified obj is a; otherwise, <c>false</c>.
    /// </returns>
    public static bool IsA<T>(this object obj)
    {
        return obj != null && obj.GetType().IsA<T>();
    }

    /// <summary>
    /// Determines whether an object is of or is derived from type T.
    /// </summary>
    /// <typeparam name="T">The type to check this instance against.</typeparam>
    /// <param name="obj">The object.</param>
    /// <returns>
    ///   <c>true</c> if the specified obj is a; otherwise, <c>false</c>.
    /// </returns>
    public static bool IsA(this object obj, Type compareType)
    {
        return obj != null && compareType != null && obj.GetType().IsA(compareType);
    }

    #endregion Object

    #region Not A

    /// <summary>
    /// Determines whether a System.Type is not of or does not inherit from another System.Type.
    /// </summary>
    /// <param name="thisType">The this type.</param>
    /// <returns>
    ///   <c>true</c> if [is a] [the specified compare type]; otherwise, <c>false</c>.
    /// </returns>
    public static bool IsNotA<T>(this Type thisType)
    {
        return thisType != null && !thisType.IsA<T>();
    }

    /// <summary>
    /// Determines whether a System.Type is not of or does not inherit from another System.Type.
    /// </summary>
    /// <param name="thisType">The this type.</param>
    /// <param name="compareType">The compare type.</param>
    /// <returns>
    ///   <c>true</c> if [is a] [the specified compare type]; otherwise, <c>false</c>.
    /// </returns>
    public static bool IsNotA(this Type thisType, Type compareType)
    {
        return !thisType.IsA(compareType);
    }

    /// <summary>
    /// Determines whether an object is not of or is not derived from type T.
    /// </summary>
    /// <typeparam name="T">The type to check this instance against.</typeparam>
    /// <param name="obj">The object.</param>
    /// <returns>
    ///   <c>true</c> if the specified obj is a; otherwise, <c>false</c>.
    /// </returns>
    public static bool IsNotA<T>(this object obj)
    {
        return obj != null && !obj.IsA<T>();
    }

    /// <summary>
    /// Determines whether an object is not of or is not derived from type T.
    /// </summary>
    /// <typeparam name="T">The type to check this instance against.</typeparam>
    /// <param name="obj">The object.</param>
    /// <returns>
    ///   <c>true</c> if the specified obj is a; otherwise, <c>false</c>.
    /// </returns>
    public static bool IsNotA(this object obj, Type compareType)
    {
        return obj != null && compareType != null && !obj.IsA(compareType);
    }

    #endregion Not A

    #region Object

    public static string AsString(this object value, string nullValue = null)
    {
        return value == null ? nullValue ?? string.Empty : value as string ?? value.ToString();
    }

    public static bool IsString(this Type type)
    {
        return type.IsTypeOf<string>();
    }

    #endregion Object

    #region Strict

    /// <summary>
    /// Determines whether a Type IS a type of compare type.
    /// This is "strict" in that it must be the exact same type.
    /// </summary>
    /// <param name="thisType">The this type.</param>
    /// <returns>
    ///   <c>true</c> if [is type of] [the specified compare type]; otherwise, <c>false</c>.
    /// </returns>
    public static bool IsTypeOf(this Type thisType, Type compareType)
    {
        return thisType != null && thisType == compareType;
    }

    /// <summary>
    /// Determines whether the type of T is the exact type as the Type parameter.
    /// This is "strict" in that it must be the exact same type.
    /// </summary>
    /// <typeparam name="T">The type of to check.</typeparam>
    /// <param name="thisType">The this type.</param>
    /// <returns>
    ///   <c>true</c> if [is type of] [the specified compare type]; otherwise, <c>false</c>.
    /// </returns>
    public static bool IsTypeOf<T>(this Type thisType)
    {
        var compareType = typeof(T);

        return thisType.IsTypeOf(compareType);
    }

    /// <summary>
    /// Determines whether an object if of T by strict comparison.
    /// </summary>
    /// <typeparam name="T">The type to check this instance against.</typeparam>
    /// <param name="obj">The object.</param>
    /// <returns>
    ///   <c>true</c> if the specified obj is a; otherwise, <c>false</c>.
    /// </returns>
    public static bool IsTypeOf<T>(this object obj)
    {
        return obj.GetType().IsTypeOf<T>();
    }

    public static bool IsTypeOf(this object obj, Type type)
    {
        return type == obj.GetType();
    }

    #endregion Strict

    public static T ValueOrDefault<TSource, T>(this TSource source, Func<TSource, T> accessor, T defaultValue = default)
    {
        return source != null ? accessor(source) : defaultValue;
    }

    public static T As<T>(this object value, T defaultValue = default)
    {
        return value is T t ? t : defaultValue;
    }

    private static T Cast<T>(object obj) => (T)obj;

    public static object DynamicCast(this Type type, object obj) => typeof(TypeExtensions)
        .GetMethod(nameof(Cast), System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static)?
        .MakeGenericMethod(type)
        .Invoke(null, [obj]);
}
