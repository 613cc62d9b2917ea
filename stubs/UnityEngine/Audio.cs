// Stand-in for UnityEngine's AudioSource, AudioClip and AudioListener (Unity is not rebuilt; nothing is heard): they
// hold the clip, the volume and whether it plays.
namespace UnityEngine
{
	public class AudioClip : Object {}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		[System.NonSerialized] bool m_playing;

		public bool isPlaying { get { return m_playing; } }
		public void Play() { m_playing = true; }
		public void Stop() { m_playing = false; }
	}

	public static class AudioListener
	{
		public static float volume = 1f;
	}
}
