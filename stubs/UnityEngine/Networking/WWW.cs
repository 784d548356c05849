// Stand-in for the Unity engine: web requests (WWW, UnityEngine.Networking); there is no network, every request ends at once with an error.
namespace UnityEngine
{
	public class WWW : CustomYieldInstruction
	{
		public WWW(string url) { this.url = url; }

		public string url { get; private set; }
		public bool isDone { get { return true; } }
		public string error { get { return "offline"; } }
		public Texture2D texture { get { return null; } }
		public override bool keepWaiting { get { return false; } }
	}
}

namespace UnityEngine.Networking
{
	// Named by `using UnityEngine.Networking;` in src; no request is made through it.
	public class UnityWebRequest { }
}
