// Stand-in for the Unity engine: AudioClip and AudioSource (nothing is heard; play position follows Time.time)
namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		int sampleCount;
		int channelCount = 1;
		int sampleRate = 44100;

		public AudioClip() { }

		/// <summary>A clip of lengthSamples samples per channel at frequency Hz (length = lengthSamples / frequency seconds).</summary>
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, sampleCount = lengthSamples, channelCount = channels, sampleRate = frequency };
		}

		public int samples { get { return sampleCount; } }
		public int channels { get { return channelCount; } }
		public int frequency { get { return sampleRate; } }
		public float length { get { return sampleRate > 0 ? (float)sampleCount / sampleRate : 0f; } }
	}

	/// <summary>
	/// Plays nothing. While playing, <see cref="time"/> advances with Time.time since Play (times pitch);
	/// a clip that is not looped stops once time passes its length. Worked out when asked, so no frame hook is needed.
	/// </summary>
	public sealed class AudioSource : Behaviour
	{
		AudioClip audioClip;
		float audioPitch = 1f;
		float audioVolume = 1f;
		bool looped;
		bool started;
		float startedAt;
		float startOffset;

		public AudioClip clip { get { return audioClip; } set { audioClip = value; } }
		public float volume { get { return audioVolume; } set { audioVolume = Mathf.Clamp01(value); } }
		public bool loop { get { return looped; } set { looped = value; } }

		public float pitch
		{
			get { return audioPitch; }
			set { float t = time; audioPitch = value; Rebase(t); }
		}

		float Raw { get { return startOffset + (Time.time - startedAt) * audioPitch; } }

		public bool isPlaying
		{
			get { return started && audioClip != null && (looped || Raw < audioClip.length); }
		}

		public float time
		{
			get
			{
				if (!isPlaying) return 0f;
				float t = Raw, len = audioClip.length;
				return looped && len > 0f ? t % len : t;
			}
			set { Rebase(value); }
		}

		void Rebase(float t) { startOffset = t; startedAt = Time.time; }

		public void Play()
		{
			if (audioClip == null) return;
			started = true;
			Rebase(0f);
		}

		public void Stop() { started = false; Rebase(0f); }

		public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }
		public void PlayOneShot(AudioClip clip, float volumeScale) { }
	}
}
