// Small working replacement for the pack manager (Infiniscryption.PackManagement): only the
// members that the plug-in and the start call.
using System.Collections.Generic;
using UnityEngine;

namespace Infiniscryption.PackManagement
{
	public class PackInfo
	{
		public enum PackMetacategory
		{
			LeshyPack
		}

		public string Title;
		public string Description;
		public List<PackMetacategory> ValidFor = new List<PackMetacategory>();
		public Texture2D Texture { get; private set; }

		public void SetTexture(Texture2D texture) => Texture = texture;
	}

	public static class PackManager
	{
		private static readonly Dictionary<string, PackInfo> packs = new Dictionary<string, PackInfo>();

		// The pack of a prefix is made on first ask.
		public static PackInfo GetPackInfo(string modPrefix)
		{
			if (!packs.TryGetValue(modPrefix, out PackInfo pack))
			{
				packs[modPrefix] = pack = new PackInfo();
			}
			return pack;
		}
	}
}
