// UnityScript runtime stand-in: the script language's growable Array.
using System.Collections.Generic;

namespace UnityScript.Lang
{
	public class Array : List<object>
	{
		public void Push(object value) { Add(value); }
	}
}
