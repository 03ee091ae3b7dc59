// Stand-in for UnityEngine (Unity engine): AudioSource. No sound: it holds its clip and whether it plays,
// and remembers the last one-shot clip.
namespace UnityEngine
{
	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public bool isPlaying { get; private set; }
		public AudioClip lastOneShot { get; private set; }

		public void Play() { isPlaying = clip != null; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip shot) { lastOneShot = shot; }
	}
}
