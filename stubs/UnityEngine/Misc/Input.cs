// Stand-in for the Unity engine: Input, KeyCode, Screen and device enums (a key is only let go, and the screen only tapped, when the host says so).
namespace UnityEngine
{
	public enum KeyCode { None = 0, Escape = 27, A = 97 }

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public enum SystemLanguage { English = 10 }

	public static class Input
	{
		public static bool multiTouchEnabled { get; set; } = true;
		public static bool GetKeyDown(KeyCode key) { return false; }
		internal static KeyCode s_Released;
		public static bool GetKeyUp(KeyCode key) { return key != KeyCode.None && key == s_Released; }
		public static bool GetKeyUp(string name) { return false; }
		public static bool GetButtonUp(string buttonName) { return false; }
		internal static bool s_Tapped;
		public static bool GetMouseButtonDown(int button) { return button == 0 && s_Tapped; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && s_Tapped; }
	}

	public static partial class EngineHost
	{
		// A key let go during one frame (the phone's back key is Escape).
		public static void ReleaseKey(KeyCode key)
		{
			Input.s_Released = key;
			Step();
			Input.s_Released = KeyCode.None;
		}

		// A tap on the screen: the first mouse button (a finger) pressed and let go during one frame.
		public static void Tap()
		{
			Input.s_Tapped = true;
			Step();
			Input.s_Tapped = false;
		}
	}

	public sealed class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public sealed class Screen
	{
		public static int width { get { return 1920; } }
		public static int height { get { return 1080; } }
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
		public static bool autorotateToPortrait { get; set; }
		public static bool autorotateToPortraitUpsideDown { get; set; }
		public static bool autorotateToLandscapeLeft { get; set; }
		public static bool autorotateToLandscapeRight { get; set; }
	}
}
