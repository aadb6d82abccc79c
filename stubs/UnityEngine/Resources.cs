// Stand-in for the Unity engine's Resources (no engine here): assets the host registers under a path.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly Dictionary<string, Object> s_Assets = new Dictionary<string, Object>();

		public static Object Load(string path)
		{
			return s_Assets.TryGetValue(path, out Object asset) && !Object.IsNull(asset) ? asset : null;
		}

		public static Object Load(string path, Type systemTypeInstance)
		{
			Object asset = Load(path);
			return asset is not null && systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
		}

		public static void UnloadUnusedAssets()
		{
		}

		// Stand-in only: takes the asset out of the scene and keeps it under path.
		public static void Register(string path, Object asset)
		{
			Engine.MakeAsset(asset);
			s_Assets[path] = asset;
		}

		internal static void Clear()
		{
			s_Assets.Clear();
		}
	}
}
