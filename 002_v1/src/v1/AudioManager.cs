using System.Collections.Generic;
using UnityEngine;

namespace v1
{
	/// <summary>
	/// Sounds and music. Nothing is heard here: each sound is written to the log and the last
	/// ones are kept in Played; looping environment sounds are kept in Playing until stopped.
	/// The options switch music and sound effects off (MusicOn, SoundOn, kept in PlayerPrefs).
	/// </summary>
	public class AudioManager
	{
		private static AudioManager instance;

		public static AudioManager inst
		{
			get
			{
				if (instance == null)
				{
					instance = new AudioManager();
				}
				return instance;
			}
		}

		/// <summary>
		/// The sounds played, oldest first (at most the last 100).
		/// </summary>
		public readonly List<string> Played = new List<string>();

		/// <summary>
		/// Environment sounds playing now.
		/// </summary>
		public readonly List<string> Playing = new List<string>();

		public bool IsBGMPlaying { get; private set; }

		public bool MusicOn
		{
			get { return PlayerPrefs.GetInt("Option/Music", 1) == 1; }
			set
			{
				PlayerPrefs.SetInt("Option/Music", value ? 1 : 0);
				if (value)
				{
					ResumeAmbient();
				}
				else
				{
					FadeOutBGM();
				}
			}
		}

		public bool SoundOn
		{
			get { return PlayerPrefs.GetInt("Option/Sound", 1) == 1; }
			set
			{
				PlayerPrefs.SetInt("Option/Sound", value ? 1 : 0);
				if (!value)
				{
					Playing.Clear();
				}
			}
		}

		public void PlayBoardSfx(BOARD_SFX sfx, float delay)
		{
			Sound("board " + sfx + (delay > 0f ? " after " + delay + " s" : ""));
		}

		public void PlayGUISfx(GUI_SFX sfx, float delay)
		{
			Sound("gui " + sfx + (delay > 0f ? " after " + delay + " s" : ""));
		}

		/// <summary>
		/// The crunch of the fruit a cleared path is made of (bombs crunch as their fruit).
		/// </summary>
		public void PlayCrunchFruitSfx(CubeType type)
		{
			Sound("crunch " + CubeManager.ChangeBombTypeToNormal(type));
		}

		public void PlayEnvironmentSound(string name)
		{
			if (!SoundOn)
			{
				return;
			}
			if (!Playing.Contains(name))
			{
				Playing.Add(name);
			}
			Record("environment " + name);
		}

		public void StopEnvironmentSound(string name)
		{
			Playing.Remove(name);
			Record("stop environment " + name);
		}

		public void FadeOutBGM()
		{
			IsBGMPlaying = false;
			Record("fade out music");
		}

		/// <summary>
		/// Back to the background music after an interruption.
		/// </summary>
		public void ResumeAmbient()
		{
			IsBGMPlaying = MusicOn;
			if (IsBGMPlaying)
			{
				Record("resume music");
			}
		}

		private void Sound(string sound)
		{
			if (SoundOn)
			{
				Record(sound);
			}
		}

		private void Record(string sound)
		{
			Played.Add(sound);
			if (Played.Count > 100)
			{
				Played.RemoveAt(0);
			}
			Debug.Log("Audio " + sound);
		}
	}
}
