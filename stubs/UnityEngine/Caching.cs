// Stand-in for UnityEngine's Caching (Unity is not rebuilt): the bundle cache that WWW.LoadFromCacheOrDownload
// fills, kept in memory (the whole URL, plus version -> bytes).
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Caching
	{
		internal static readonly Dictionary<string, byte[]> s_bundles = new Dictionary<string, byte[]>();

		public static bool CleanCache()
		{
			lock (s_bundles) s_bundles.Clear();
			return true;
		}
	}
}
