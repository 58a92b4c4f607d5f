// Stand-in for the Unity Ads service: no ad is ever fetched. IsReady() is false until the host or a test
// calls Load(), and Show() counts a showing.
namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		static bool loaded;
		/// <summary>The stand-in's own: how many ads were shown.</summary>
		public static int shown { get; private set; }
		/// <summary>The stand-in's own: loads an ad (true) or clears the loaded one (false).</summary>
		public static void Load(bool ready = true) { loaded = ready; if (!ready) shown = 0; }
		public static bool IsReady() => loaded;
		public static void Show() { shown++; loaded = false; }
	}
}
