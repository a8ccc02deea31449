/*
 * Wraps any .NET object in a Java.Lang.Object so it can pass through Android APIs that take Java
 * objects, and unwraps it again. ToJavaObject creates the JavaHolder; ToNetObject casts the stored
 * instance back and disposes the holder.
 */
using Android.Net;
using SyraVex.Core.Resources;
using System;

namespace SyraVex.Droid.Extensions
{
    public class JavaHolder : Java.Lang.Object
    {
        public JavaHolder(object instance)
        {
            GetInstance = instance;
        }

        public object GetInstance { get; }
    }

    public static class ObjectExtensions
    {
        public static TObject ToNetObject<TObject>(this IDisposable value)
        {
            if (value == null)
                return default(TObject);

            if (!(value is JavaHolder holder))
                throw new InvalidOperationException(GeneralStrings.ErrorConvertionExtensions);

            try
            {
                // The finally disposes the holder even when this cast throws InvalidCastException.
                return (TObject)holder.GetInstance;
            }
            finally
            {
                value.Dispose();
            }
        }

        public static Java.Lang.Object ToJavaObject<TObject>(this TObject value)
        {
            // Null references give null, but value types are always wrapped: ToJavaObject(0)
            // returns a holder containing 0.
            if (Equals(value, default(TObject)) && !typeof(TObject).IsValueType)
                return null;

            var holder = new JavaHolder(value);
            return holder;
        }
    }
}
