// Stand-in for the game's servers: which protocol class the client sends under each opcode,
// read from the client's own NetSender (each request method makes one sg object and sets the
// packet's opcode), so that an answer can take over the request's same-named fields.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Reflection.Emit;

public static class RequestTypes
{
    static readonly Dictionary<short, OpCode> s_opcodes = new Dictionary<short, OpCode>();

    static RequestTypes()
    {
        foreach (FieldInfo f in typeof(OpCodes).GetFields(BindingFlags.Public | BindingFlags.Static))
        {
            OpCode op = (OpCode)f.GetValue(null);
            s_opcodes[op.Value] = op;
        }
    }

    public static Dictionary<int, Type> Read()
    {
        Dictionary<int, Type> types = new Dictionary<int, Type>();
        FieldInfo packetType = typeof(Packet).GetField("m_packetType");
        foreach (MethodInfo m in typeof(NetSender).GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
        {
            MethodBody body = m.GetMethodBody();
            if (body == null) continue;
            byte[] il = body.GetILAsByteArray();
            Type made = null;
            int lastConst = -1;
            int i = 0;
            while (i < il.Length)
            {
                short value = il[i] == 0xFE ? (short)(0xFE00 | il[i + 1]) : il[i];
                OpCode op;
                if (!s_opcodes.TryGetValue(value, out op)) break;
                i += op.Size;
                int operandSize = OperandSize(op, il, i);
                if (op == OpCodes.Newobj)
                {
                    // The request is the sg object the method makes for the packet; other sg
                    // objects it makes (its parts) are not requests.
                    MethodBase ctor = m.Module.ResolveMethod(BitConverter.ToInt32(il, i));
                    Type t = ctor.DeclaringType;
                    if (t.Namespace == "sg" && !t.IsNested && (made == null || (!IsRequestName(made.Name) && IsRequestName(t.Name)))) made = t;
                }
                else if (op == OpCodes.Ldc_I4) lastConst = BitConverter.ToInt32(il, i);
                else if (op == OpCodes.Ldc_I4_S) lastConst = (sbyte)il[i];
                else if (op.Value >= OpCodes.Ldc_I4_0.Value && op.Value <= OpCodes.Ldc_I4_8.Value) lastConst = op.Value - OpCodes.Ldc_I4_0.Value;
                else if (op == OpCodes.Stfld && made != null)
                {
                    FieldInfo f = m.Module.ResolveField(BitConverter.ToInt32(il, i));
                    if (f == packetType && lastConst >= 0 && !types.ContainsKey(lastConst)) types[lastConst] = made;
                }
                i += operandSize;
            }
        }
        return types;
    }

    static bool IsRequestName(string name)
    {
        return name.StartsWith("C2") || name.StartsWith("CS2G") || name.EndsWith("_Req");
    }

    static int OperandSize(OpCode op, byte[] il, int at)
    {
        switch (op.OperandType)
        {
            case OperandType.InlineNone: return 0;
            case OperandType.ShortInlineBrTarget:
            case OperandType.ShortInlineI:
            case OperandType.ShortInlineVar: return 1;
            case OperandType.InlineVar: return 2;
            case OperandType.InlineI8:
            case OperandType.InlineR: return 8;
            case OperandType.InlineSwitch: return 4 + 4 * BitConverter.ToInt32(il, at);
            default: return 4;
        }
    }
}
