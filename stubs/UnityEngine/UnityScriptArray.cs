// Stand-in for the UnityScript runtime's Array (Unity itself is not available here): written from the game's callers.
using System.Collections;

namespace UnityScript.Lang
{
	public class Array : CollectionBase
	{
		public Array() { }
		public int Push(object value) { List.Add(value); return Count; }
		public void Add(object value) { List.Add(value); }
		public int length { get { return Count; } }
		/// <summary>
		/// The indexer only gets here, unlike UnityScript's Array, which also sets items.
		/// </summary>
		public object this[int index] { get { return List[index]; } }
	}
}
