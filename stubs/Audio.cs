// Stand-in for the Unity engine: sound. Nothing is heard; each sound started is reported to the
// host, and a source plays for its clip's length.
using System;
using System.IO;

namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		internal float m_Length;

		public float length { get { return m_Length; } }

		/// <summary>A clip from a sound file: the length of a WAV file's data, else none.</summary>
		internal static AudioClip FromBytes(byte[] data)
		{
			AudioClip clip = new AudioClip();
			for (int i = 12; i + 8 <= data.Length && data.Length >= 44; )
			{
				string id = System.Text.Encoding.ASCII.GetString(data, i, 4);
				int size = BitConverter.ToInt32(data, i + 4);
				int byteRate = BitConverter.ToInt32(data, 28);
				if (id == "data" && byteRate > 0) { clip.m_Length = (float)size / byteRate; break; }
				i += 8 + Math.Max(size, 0);
			}
			return clip;
		}
	}

	public sealed class AudioListener : Behaviour
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public bool playOnAwake = true;
		public float volume = 1f;
		public float pitch = 1f;
		[NonSerialized] private bool playing;
		[NonSerialized] private float startedAt;

		public bool isPlaying
		{
			get
			{
				if (!playing || clip == null) return false;
				return loop || Time.time < startedAt + clip.length / Math.Max(Math.Abs(pitch), 0.01f);
			}
		}

		public void Play()
		{
			if (clip == null) return;
			playing = true;
			startedAt = Time.time;
			Host.Print("sound", clip.name + (loop ? " (loop)" : "") + Volume());
		}

		/// <summary>A volume below full is shown on the sound's line.</summary>
		private string Volume()
		{
			return volume < 1f ? string.Format(System.Globalization.CultureInfo.InvariantCulture, " (volume {0:0.00})", volume) : "";
		}

		/// <summary>Plays over the source's own clip; isPlaying tells only of that clip.</summary>
		public void PlayOneShot(AudioClip clip)
		{
			if (clip != null) Host.Print("sound", clip.name + Volume());
		}

		public void Stop() { playing = false; }

		public void Pause() { playing = false; }

		internal override void EngineAwake()
		{
			if (playOnAwake && enabled) Play();
		}
	}
}
