// Stand-in for UnityScript's dynamic array (UnityScript.Lang.Array): an empty one, and one made from
// a GameObject[] by a cast.
using System.Collections.Generic;

namespace UnityScript.Lang
{
	public class Array
	{
		readonly List<object> items;
		public Array() { items = new List<object>(); }
		Array(object[] values) { items = new List<object>(values); }
		public static explicit operator Array(object[] values) => new Array(values);
	}
}
