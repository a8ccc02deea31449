// Stand-in for the Java.Lang / Java.IO bindings of Mono.Android: the Java objects the app
// creates, wraps or passes (Object, Class, String, File, arrays in FilterResults).
using System;
using System.Linq;

namespace Java.Lang
{
    public interface ICharSequence
    {
        int Length();
    }

    public class Object : IDisposable
    {
        public static Object FromArray<T>(T[] items)
        {
            return new JavaArray(items.Cast<object>().ToArray());
        }

        public T[] ToArray<T>()
        {
            return ((JavaArray)this).Items.Cast<T>().ToArray();
        }

        public void Dispose()
        {
        }

        private sealed class JavaArray : Object
        {
            public JavaArray(object[] items)
            {
                Items = items;
            }

            public object[] Items { get; }
        }
    }

    public sealed class String : Object, ICharSequence
    {
        private readonly string value;

        public String(string value)
        {
            this.value = value ?? string.Empty;
        }

        public int Length()
        {
            return value.Length;
        }

        public override string ToString()
        {
            return value;
        }
    }

    /// <summary>A Java class object: here the .NET type it stands for.</summary>
    public sealed class Class : Object
    {
        private Class(Type type)
        {
            Type = type;
        }

        internal Type Type { get; }

        public static Class FromType(Type type)
        {
            return new Class(type);
        }
    }

    public class IndexOutOfBoundsException : Exception
    {
    }
}

namespace Java.IO
{
    public class File : Java.Lang.Object
    {
        public File(string path)
        {
            AbsolutePath = System.IO.Path.GetFullPath(path);
        }

        public string AbsolutePath { get; }
    }
}
