// Stand-in for the Boo runtime calls the converted scripts make (Boo.Lang.Hash,
// Boo.Lang.Runtime.RuntimeServices): a field set by name.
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
		/// <summary>Sets a field by name, converting the value to its type.</summary>
		public static void SetProperty(object target, string name, object value)
		{
			FieldInfo f = target.GetType().GetField(name);
			f.SetValue(target, Convert.ChangeType(value, f.FieldType));
		}
	}
}
