// Part of the Android stand-in: Java.Lang.Object, the base of the bound Java types, and the boxed Java values.
using System;
using System.Reflection;

namespace Java.Lang
{
    public class Object : Android.Runtime.IJavaObject
    {
        public Class Class => new Class(GetType());

        /// <summary>
        /// Does nothing, whereas Xamarin's Dispose releases the Java peer of the object.
        /// </summary>
        public void Dispose() { }

        public static implicit operator Object(int value) => new Integer(value);

        public static implicit operator Object(string value) => value == null ? null : new String(value);

        public static explicit operator int(Object value) => Convert.ToInt32(value);

        internal static Object From(object value) => value as Object ?? (value is int i ? i : (Object)value?.ToString());
    }

    public interface ICharSequence : Android.Runtime.IJavaObject { }

    // A Java boxed value: equal by value, and IConvertible so that Convert.ToInt32(view.Tag) works.
    internal interface IBoxed : IConvertible
    {
        object Value { get; }
        TypeCode IConvertible.GetTypeCode() => Type.GetTypeCode(Value.GetType());
        bool IConvertible.ToBoolean(IFormatProvider p) => Convert.ToBoolean(Value, p);
        byte IConvertible.ToByte(IFormatProvider p) => Convert.ToByte(Value, p);
        char IConvertible.ToChar(IFormatProvider p) => Convert.ToChar(Value, p);
        DateTime IConvertible.ToDateTime(IFormatProvider p) => Convert.ToDateTime(Value, p);
        decimal IConvertible.ToDecimal(IFormatProvider p) => Convert.ToDecimal(Value, p);
        double IConvertible.ToDouble(IFormatProvider p) => Convert.ToDouble(Value, p);
        short IConvertible.ToInt16(IFormatProvider p) => Convert.ToInt16(Value, p);
        int IConvertible.ToInt32(IFormatProvider p) => Convert.ToInt32(Value, p);
        long IConvertible.ToInt64(IFormatProvider p) => Convert.ToInt64(Value, p);
        sbyte IConvertible.ToSByte(IFormatProvider p) => Convert.ToSByte(Value, p);
        float IConvertible.ToSingle(IFormatProvider p) => Convert.ToSingle(Value, p);
        string IConvertible.ToString(IFormatProvider p) => Convert.ToString(Value, p);
        object IConvertible.ToType(Type t, IFormatProvider p) => Convert.ChangeType(Value, t, p);
        ushort IConvertible.ToUInt16(IFormatProvider p) => Convert.ToUInt16(Value, p);
        uint IConvertible.ToUInt32(IFormatProvider p) => Convert.ToUInt32(Value, p);
        ulong IConvertible.ToUInt64(IFormatProvider p) => Convert.ToUInt64(Value, p);
    }

    public sealed class String : Object, ICharSequence, IBoxed
    {
        readonly string value;

        public String(string s) { value = s; }

        object IBoxed.Value => value;
        public override string ToString() => value;
        public override bool Equals(object o) => o is String s && s.value == value;
        public override int GetHashCode() => value.GetHashCode();
    }

    public sealed class Integer : Object, IBoxed
    {
        readonly int value;

        public Integer(int i) { value = i; }

        object IBoxed.Value => value;
        public override string ToString() => value.ToString();
        public override bool Equals(object o) => o is Integer i && i.value == value;
        public override int GetHashCode() => value;
    }

    public sealed class Class : Object
    {
        readonly Type type;

        internal Class(Type type) { this.type = type; }

        /// <summary>
        /// Parameter types are ignored and names match in any case; Java matches both exactly and
        /// throws NoSuchMethodException when nothing fits, where here GetMethod gives null for a
        /// missing name.
        /// </summary>
        public Reflect.Method GetMethod(string name, params Class[] parameterTypes) =>
            new Reflect.Method(type.GetMethod(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase));
    }
}

namespace Java.Lang.Reflect
{
    public sealed class Method : Java.Lang.Object
    {
        readonly System.Reflection.MethodInfo method;

        internal Method(System.Reflection.MethodInfo method) { this.method = method; }

        /// <summary>
        /// A bool or long result comes back as a String here, not as Java's Boolean or Long, since
        /// From boxes only ints.
        /// </summary>
        public Java.Lang.Object Invoke(Java.Lang.Object obj, params Java.Lang.Object[] args) => From(method.Invoke(obj, args));
    }
}

namespace Android.Runtime
{
    public interface IJavaObject : System.IDisposable { }

    public sealed class GeneratedEnumAttribute : System.Attribute { }

    public sealed class PreserveAttribute : System.Attribute
    {
        public bool Conditional;
    }

    public static class ResourceIdManager
    {
        public static void UpdateIdValues() { }
    }
}
