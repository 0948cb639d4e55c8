// Stand-in for the Unity engine: AudioSource and AudioClip (playback state and time only, no sound).
namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length { get; set; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public bool loop { get; set; }
		public float volume { get; set; } = 1;
		public float pitch { get; set; } = 1;
		public float time { get; set; }
		public bool isPlaying { get; private set; }

		public void Play() { if (isPlaying) time = 0; isPlaying = (object)clip != null; }
		public void Stop() { isPlaying = false; time = 0; }

		protected internal override void EngineFrame()
		{
			if (!isPlaying) return;
			time += Time.deltaTime * pitch;
			if (time < clip.length) return;
			if (loop) time %= clip.length;
			else Stop();
		}
	}
}
