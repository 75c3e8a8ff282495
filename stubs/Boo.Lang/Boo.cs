// Stand-in for Boo.Lang (the Boo runtime UnityScript compiles against), which no registry serves:
// only the members that the scripts call.
using System;

namespace Boo.Lang
{
	// A Hashtable under Boo's name.
	[Serializable]
	public class Hash : System.Collections.Hashtable
	{
	}
}

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		// UnityScript's "text" + value: the string and the value joined into a string.
		public static string op_Addition(string lhs, object rhs)
		{
			return lhs + rhs;
		}

		// The value, converted to the type.
		public static object Coerce(object value, Type toType)
		{
			if (value == null || toType.IsInstanceOfType(value)) return value;
			return Convert.ChangeType(value, toType);
		}
	}
}
