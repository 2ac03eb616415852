// What Unity's inspector does for a scene file: sets serialized fields, private ones too, and adds
// persistent listeners to UnityEvents.
using System;
using System.Reflection;
using UnityEngine.Events;

public static class Inspector
{
    private static FieldInfo Field(Type type, string name) =>
        type.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) ?? Field(type.BaseType, name);

    public static object Get(this object target, string field) => Field(target.GetType(), field).GetValue(target);

    public static T Set<T>(this T target, string field, object value)
    {
        Field(target.GetType(), field).SetValue(target, value);
        return target;
    }

    public static T On<T>(this T source, string unityEvent, UnityEngine.Object target, string method, params object[] args)
    {
        ((UnityEventBase)source.Get(unityEvent)).AddPersistentListener(target, method, args);
        return source;
    }
}
