// Plain stand-in for BepInEx, the mod loader: only what the plug-in uses. The loader itself is not
// rebuilt; example/ plays its part.
using System;
using UnityEngine;

namespace BepInEx
{
	[AttributeUsage(AttributeTargets.Class)]
	public class BepInPlugin : Attribute
	{
		public BepInPlugin(string GUID, string Name, string Version)
		{
		}
	}

	public class BaseUnityPlugin : MonoBehaviour
	{
	}
}
