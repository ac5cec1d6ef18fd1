// Stand-in for the Unity engine's Animation, Animator and ParticleSystem, written for this project: they record what is played, nothing moves.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode
	{
		Default = 0,
		Once = 1,
		Clamp = 1,
		Loop = 2,
		PingPong = 4,
		ClampForever = 8
	}

	public class AnimationClip : Object
	{
		public float length { get; set; }
		public WrapMode wrapMode { get; set; }
	}

	public class AnimationState
	{
		public AnimationClip clip { get; internal set; }
		public string name { get; set; }
		public float time { get; set; }
		public float speed { get; set; } = 1f;
		public bool enabled { get; set; }
		public WrapMode wrapMode { get; set; }

		public float length
		{
			get { return clip == null ? 0f : clip.length; }
		}

		public float normalizedTime
		{
			get { return length > 0f ? time / length : 0f; }
			set { time = value * length; }
		}
	}

	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> m_States = new Dictionary<string, AnimationState>();
		string m_Playing;
		float m_PlayStart;
		int m_PlayFrame = -1;

		// There is no clip data: a clip known only by its name lasts a third of a second, about as
		// long as the game's interface animations; an Animation with no clip set has a default one.
		const float NamedClipLength = 1f / 3f;
		AnimationClip m_Clip;

		public AnimationClip clip
		{
			get { return m_Clip ?? (m_Clip = new AnimationClip { name = "Default", length = NamedClipLength }); }
			set { m_Clip = value; }
		}

		public WrapMode wrapMode { get; set; }

		// Stand-in only: the name of the clip last played (null when stopped).
		public string PlayingClip
		{
			get { return isPlaying ? m_Playing : null; }
		}

		internal override void AfterClone()
		{
			Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
			foreach (KeyValuePair<string, AnimationState> p in m_States)
				states[p.Key] = new AnimationState { clip = p.Value.clip, name = p.Key, speed = p.Value.speed, wrapMode = p.Value.wrapMode };
			m_States = states;
			m_Playing = null;
			m_PlayFrame = -1;
		}

		AnimationState State(string name)
		{
			AnimationState s;
			if (!m_States.TryGetValue(name, out s))
			{
				AnimationClip c = clip.name == name ? clip : new AnimationClip { name = name, length = NamedClipLength };
				s = new AnimationState { clip = c, name = name, wrapMode = c.wrapMode };
				m_States[name] = s;
			}
			return s;
		}

		public AnimationState this[string name]
		{
			get { return State(name); }
		}

		public AnimationClip GetClip(string name)
		{
			return State(name).clip;
		}

		public bool Play()
		{
			if (clip == null && m_States.Count == 0)
				return false;
			return Play(clip != null ? clip.name : new List<string>(m_States.Keys)[0]);
		}

		public bool Play(string animation)
		{
			if (m_Playing != null && m_Playing != animation)
				State(m_Playing).enabled = false;
			AnimationState s = State(animation);
			s.enabled = true;
			s.time = 0f;
			m_Playing = animation;
			m_PlayStart = Time.time;
			m_PlayFrame = Time.frameCount;
			return true;
		}

		public void CrossFade(string animation)
		{
			Play(animation);
		}

		/// <summary>
		/// The fade length is ignored and the clip switches at once, whereas Unity's CrossFade
		/// blends the new clip in over fadeLength seconds while the old one fades out.
		/// </summary>
		public void CrossFade(string animation, float fadeLength)
		{
			Play(animation);
		}

		public void Stop()
		{
			if (m_Playing != null)
				State(m_Playing).enabled = false;
			m_Playing = null;
		}

		public void Stop(string name)
		{
			if (m_Playing == name)
				Stop();
		}

		public bool isPlaying
		{
			get
			{
				if (m_Playing == null)
					return false;
				AnimationState s = State(m_Playing);
				WrapMode w = s.wrapMode != WrapMode.Default ? s.wrapMode : wrapMode;
				if (w == WrapMode.Loop || w == WrapMode.PingPong || w == WrapMode.ClampForever)
					return true;
				if (Time.frameCount == m_PlayFrame)
					return true;
				return (Time.time - m_PlayStart) * Math.Abs(s.speed) < s.length;
			}
		}

		public bool IsPlaying(string name)
		{
			return m_Playing == name && isPlaying;
		}
	}

	public class Animator : Behaviour
	{
		Dictionary<string, object> m_Parameters = new Dictionary<string, object>();

		// Stand-in only: the last state asked for by Play, and the triggers set.
		public string CurrentState { get; private set; }
		public List<string> Triggers { get; private set; } = new List<string>();

		internal override void AfterClone()
		{
			m_Parameters = new Dictionary<string, object>(m_Parameters);
			Triggers = new List<string>();
		}

		/// <summary>
		/// The trigger stays set in the parameters, whereas Unity resets a trigger once a
		/// transition consumes it.
		/// </summary>
		public void SetTrigger(string name)
		{
			m_Parameters[name] = true;
			Triggers.Add(name);
		}

		public void SetBool(string name, bool value)
		{
			m_Parameters[name] = value;
		}

		public void SetFloat(string name, float value)
		{
			m_Parameters[name] = value;
		}

		public float GetFloat(string name)
		{
			object v;
			return m_Parameters.TryGetValue(name, out v) && v is float ? (float)v : 0f;
		}

		/// <summary>
		/// This only records the state name. No state machine runs here, so the triggers, bools and
		/// floats set above change nothing, whereas Unity's Animator moves to the named state and
		/// then follows its transitions.
		/// </summary>
		public void Play(string stateName)
		{
			CurrentState = stateName;
		}
	}

	public class ParticleSystem : Component
	{
		public struct Particle
		{
			public float remainingLifetime { get; set; }
		}

		public bool isPlaying { get; private set; }
		public float startSize { get; set; } = 1f;
		public float startSpeed { get; set; } = 5f;
		public float gravityModifier { get; set; }
		public int maxParticles { get; set; } = 1000;

		public void Play()
		{
			isPlaying = true;
		}

		public void Stop()
		{
			isPlaying = false;
		}

		// No particles are simulated, so none are alive.
		public int GetParticles(Particle[] particles)
		{
			return 0;
		}
	}
}
