// Stand-in for UnityScript.Lang (UnityScript's runtime library), which no registry serves: only the
// members that the scripts call.
using System;
using System.Collections.Generic;

namespace UnityScript.Lang
{
	// UnityScript's Array: a growable list of objects.
	[Serializable]
	public class Array
	{
		readonly List<object> items = new List<object>();

		public Array()
		{
		}

		public Array(object[] values)
		{
			items.AddRange(values);
		}

		public int length
		{
			get { return items.Count; }
		}

		public object this[int index]
		{
			get { return items[index]; }
			set { items[index] = value; }
		}

		public void Push(object value)
		{
			items.Add(value);
		}
	}

	public static class UnityBuiltins
	{
		public static int parseInt(string value)
		{
			return int.Parse(value.Trim());
		}
	}
}
