using System;
using System.Reflection;
using ProtoBuf;
using ProtoBuf.Meta;

/// <summary>
/// Base of the serializer models MySerialize1..8: each names the message types it serializes by
/// its static Read methods (PacketManager.ReflectSerializerType maps their return types to the
/// model) and hands the encoding on to protobuf-net's runtime model of the sg classes.
/// </summary>
public abstract class PacketTypeModel : TypeModel
{
    private static readonly RuntimeTypeModel s_runtime = RuntimeTypeModel.Default;
    private static readonly MethodInfo s_getKey = typeof(RuntimeTypeModel).GetMethod("GetKeyImpl", BindingFlags.Instance | BindingFlags.NonPublic);
    private static readonly MethodInfo s_serialize = typeof(RuntimeTypeModel).GetMethod("Serialize", BindingFlags.Instance | BindingFlags.NonPublic, null, new Type[] { typeof(int), typeof(object), typeof(ProtoWriter) }, null);
    private static readonly MethodInfo s_deserialize = typeof(RuntimeTypeModel).GetMethod("Deserialize", BindingFlags.Instance | BindingFlags.NonPublic, null, new Type[] { typeof(int), typeof(object), typeof(ProtoReader) }, null);

    protected override int GetKeyImpl(Type key)
    {
        return (int)s_getKey.Invoke(s_runtime, new object[] { key });
    }

    protected override void Serialize(int key, object value, ProtoWriter dest)
    {
        Invoke(s_serialize, new object[] { key, value, dest });
    }

    protected override object Deserialize(int key, object value, ProtoReader source)
    {
        return Invoke(s_deserialize, new object[] { key, value, source });
    }

    private static object Invoke(MethodInfo method, object[] args)
    {
        try
        {
            return method.Invoke(s_runtime, args);
        }
        catch (TargetInvocationException e)
        {
            throw e.InnerException;
        }
    }

    /// <summary>
    /// Reads one message of type T from the reader into obj (or a new T).
    /// </summary>
    protected static T ReadMessage<T>(T obj, ProtoReader source) where T : class
    {
        int key = (int)s_getKey.Invoke(s_runtime, new object[] { typeof(T) });
        return (T)Invoke(s_deserialize, new object[] { key, obj, source });
    }
}
