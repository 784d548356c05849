// Stand-in for Master Audio (Dark Tonic): only the namespace, which CameraIntroHandler and InGameAnimationHandler imports and uses nothing from.
namespace DarkTonic.MasterAudio
{
	internal static class MasterAudioStandIn
	{
	}
}
