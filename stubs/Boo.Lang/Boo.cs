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
