// Stand-in for the Unity engine's AudioSource and AudioClip (no engine here): silent; a source plays for its clip's length in game time.
using System;

namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		readonly float m_Length;

		// Stand-in only: the host makes silent clips of a given length.
		public AudioClip(string name, float length)
		{
			this.name = name;
			m_Length = length;
		}

		public float length
		{
			get { return m_Length; }
		}
	}

	public sealed class AudioSource : Behaviour
	{
		const double SampleRate = 44100.0;

		public AudioClip clip;
		public bool loop;
		public bool playOnAwake = true;

		float m_Volume = 1f;
		bool m_Playing;
		bool m_Paused;
		double m_Start;
		float m_PausedAt;
		double m_OneShotEnd = double.NegativeInfinity;

		public float volume
		{
			get { return m_Volume; }
			set { m_Volume = Mathf.Clamp01(value); }
		}

		public bool isPlaying
		{
			get { return Engine.s_Time < m_OneShotEnd - 1e-6 || ClipPlaying(); }
		}

		// The playing position in seconds.
		public float time
		{
			get
			{
				if (m_Paused)
				{
					return m_PausedAt;
				}
				if (!ClipPlaying())
				{
					return 0f;
				}
				double at = Math.Max(0.0, Engine.s_Time - m_Start);
				if (loop && clip.length > 0f)
				{
					at %= clip.length;
				}
				return (float)at;
			}
			set
			{
				if (m_Paused)
				{
					m_PausedAt = value;
				}
				else if (ClipPlaying())
				{
					m_Start = Engine.s_Time - value;
				}
			}
		}

		bool ClipPlaying()
		{
			if (!m_Playing || m_Paused)
			{
				return false;
			}
			if (clip == null || (!loop && Engine.s_Time - m_Start >= clip.length - 1e-6))
			{
				m_Playing = false;
				return false;
			}
			return true;
		}

		public void Play()
		{
			Play(0UL);
		}

		// delay is in samples at 44.1 kHz. A paused source goes on from where it was.
		public void Play(ulong delay)
		{
			if (!CanPlay() || clip == null)
			{
				return;
			}
			if (m_Paused)
			{
				m_Start = Engine.s_Time - m_PausedAt;
			}
			else
			{
				m_Start = Engine.s_Time + delay / SampleRate;
			}
			m_Paused = false;
			m_Playing = true;
		}

		public void Pause()
		{
			if (ClipPlaying())
			{
				m_PausedAt = time;
				m_Paused = true;
			}
		}

		public void Stop()
		{
			m_Playing = false;
			m_Paused = false;
			m_OneShotEnd = double.NegativeInfinity;
		}

		public void PlayOneShot(AudioClip clip)
		{
			if (!CanPlay() || clip == null)
			{
				return;
			}
			m_OneShotEnd = Math.Max(m_OneShotEnd, Engine.s_Time + clip.length);
		}

		bool CanPlay()
		{
			if (!m_Enabled || !m_GameObject.activeInHierarchy)
			{
				Debug.LogWarning("Can not play a disabled audio source");
				return false;
			}
			return true;
		}

		internal override void EngineEnabled()
		{
			if (playOnAwake && clip != null)
			{
				Play();
			}
		}

		internal override void EngineDisabled()
		{
			Stop();
		}

		internal override void EngineCloned()
		{
			m_Playing = false;
			m_Paused = false;
			m_OneShotEnd = double.NegativeInfinity;
		}
	}
}
