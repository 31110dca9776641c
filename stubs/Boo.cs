// Stand-in for the Boo and UnityScript runtime calls the converted scripts make (Boo.Lang.Hash,
// Boo.Lang.Runtime.RuntimeServices, UnityScript.Lang.UnityRuntimeServices): late-bound operators and
// fields or properties reached by name.
using System;
using System.Reflection;

namespace Boo.Lang
{
	public class Hash : System.Collections.Hashtable { }
}

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		/// <summary>Calls the named operator (such as "op_Subtraction") of the operands' type.</summary>
		public static object InvokeBinaryOperator(string operatorName, object lhs, object rhs)
		{
			MethodInfo op = lhs.GetType().GetMethod(operatorName, BindingFlags.Public | BindingFlags.Static, new[] { lhs.GetType(), rhs.GetType() });
			return op.Invoke(null, new[] { lhs, rhs });
		}

		public static float UnboxSingle(object value) => Convert.ToSingle(value);

		/// <summary>Sets a field or property by name, converting the value to its type.</summary>
		public static void SetProperty(object target, string name, object value)
		{
			FieldInfo f = target.GetType().GetField(name);
			if (f != null) f.SetValue(target, Convert.ChangeType(value, f.FieldType));
			else
			{
				PropertyInfo p = target.GetType().GetProperty(name);
				p.SetValue(target, Convert.ChangeType(value, p.PropertyType));
			}
		}
	}
}

namespace UnityScript.Lang
{
	public static class UnityRuntimeServices
	{
		public static object GetProperty(object target, string name)
		{
			FieldInfo f = target.GetType().GetField(name);
			return f != null ? f.GetValue(target) : target.GetType().GetProperty(name).GetValue(target);
		}
	}
}
