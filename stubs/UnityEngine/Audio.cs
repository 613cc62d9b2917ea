// Stand-in for UnityEngine's AudioSource, AudioClip and AudioListener (Unity is not rebuilt; nothing is heard): they
// hold the volume, and a source plays from Play until Stop (isPlaying).
namespace UnityEngine
{
	public class AudioClip : Object {}

	public class AudioSource : Behaviour
	{
		public float volume = 1f;
		bool m_playing;

		public bool isPlaying { get { return m_playing; } }
		public void Play() { m_playing = true; }
		public void Stop() { m_playing = false; }
	}

	public static class AudioListener
	{
		public static float volume = 1f;
	}
}
