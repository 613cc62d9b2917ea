// Stand-in for UnityEngine's AudioSource, AudioClip and AudioListener (Unity is not rebuilt; nothing is heard): they
// hold the volume.
namespace UnityEngine
{
	public class AudioClip : Object {}

	public class AudioSource : Behaviour
	{
		public float volume = 1f;

		public void Play() {}
		public void Stop() {}
	}

	public static class AudioListener
	{
		public static float volume = 1f;
	}
}
