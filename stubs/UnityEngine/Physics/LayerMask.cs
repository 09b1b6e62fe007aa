// Stand-in for the Unity engine's LayerMask (a bit mask of layers plus the layer name table).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	[Serializable]
	public struct LayerMask
	{
		static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI" };
		static readonly Dictionary<string, int> added = new Dictionary<string, int>();
		int mask;

		public int value { get { return mask; } set { mask = value; } }

		public static implicit operator int(LayerMask m) { return m.mask; }
		public static implicit operator LayerMask(int v) { return new LayerMask { mask = v }; }

		/// <summary>Built-in names keep Unity's indices; any other name gets the next free index from 8 on (-1 once all 32 are used).</summary>
		public static int NameToLayer(string name)
		{
			if (string.IsNullOrEmpty(name)) return -1;
			int i = Array.IndexOf(names, name);
			if (i >= 0) return i;
			if (added.TryGetValue(name, out i)) return i;
			if (8 + added.Count > 31) return -1;
			i = 8 + added.Count;
			added[name] = i;
			return i;
		}
	}
}
