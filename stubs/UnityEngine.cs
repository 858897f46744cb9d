// Plain stand-in for UnityEngine, the game's engine: only what the plug-in and its API use.
using System;

namespace UnityEngine
{
	public class MonoBehaviour
	{
	}

	public class GameObject
	{
		public string name;

		public GameObject(string name)
		{
			this.name = name;
		}
	}

	public static class SystemInfo
	{
		// The host name stands for the machine's id: it stays the same from run to run.
		public static string deviceUniqueIdentifier => Environment.MachineName;
	}

	public static class Mathf
	{
		public static int Max(int a, int b) => Math.Max(a, b);
	}

	public enum FilterMode
	{
		Point
	}

	public class Texture2D
	{
		public int width;
		public int height;
		public FilterMode filterMode;

		// Reads the width and height from the PNG header.
		public bool LoadImage(byte[] data)
		{
			width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
			height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
			return true;
		}
	}
}
