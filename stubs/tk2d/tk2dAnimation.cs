// Stand-in for 2D Toolkit (tk2d) sprite animation, written for this project: the animators keep the clip played and its timing, and show the clip's sprite; frames are not drawn.
using System;
using UnityEngine;

public class tk2dSpriteAnimationClip
{
	public enum WrapMode
	{
		Loop,
		LoopSection,
		Once,
		PingPong,
		RandomFrame,
		RandomLoop,
		Single
	}

	public string name = "";
	public int frameCount = 1;
	public float fps = 30f;
	public WrapMode wrapMode = WrapMode.Once;

	public bool Loops
	{
		get { return wrapMode == WrapMode.Loop || wrapMode == WrapMode.LoopSection || wrapMode == WrapMode.PingPong || wrapMode == WrapMode.RandomLoop; }
	}
}

// A library learns the clip names asked of it: an unknown name gets a one-frame clip that plays once.
public class tk2dSpriteAnimation : MonoBehaviour
{
	static tk2dSpriteAnimation s_Shared;

	public tk2dSpriteAnimationClip[] clips = new tk2dSpriteAnimationClip[0];

	// The library of animators that were given none.
	internal static tk2dSpriteAnimation Shared
	{
		get
		{
			if (s_Shared == null)
				s_Shared = new GameObject("SpriteAnimation", false).AddComponent<tk2dSpriteAnimation>();
			return s_Shared;
		}
	}

	internal tk2dSpriteAnimationClip Learn(string name)
	{
		foreach (tk2dSpriteAnimationClip c in clips)
			if (c != null && c.name == name)
				return c;
		Array.Resize(ref clips, clips.Length + 1);
		clips[clips.Length - 1] = new tk2dSpriteAnimationClip { name = name };
		return clips[clips.Length - 1];
	}
}

// Clip timing shared by the two tk2d animator kinds.
internal class tk2dClipPlayer
{
	public tk2dSpriteAnimationClip clip;
	public float fps;
	float m_StartTime;
	int m_StartFrame;
	bool m_Playing;

	public void Play(tk2dSpriteAnimationClip c)
	{
		clip = c;
		fps = c.fps;
		m_StartTime = Time.time;
		m_StartFrame = Time.frameCount;
		m_Playing = true;
	}

	public void Stop()
	{
		m_Playing = false;
	}

	// A clip that plays once stops after its frames have shown (never in the frame it started).
	public bool Playing
	{
		get
		{
			if (!m_Playing || clip == null)
				return false;
			if (clip.Loops || Time.frameCount == m_StartFrame)
				return true;
			return fps > 0f && Time.time - m_StartTime < clip.frameCount / fps;
		}
	}
}

public class tk2dSpriteAnimator : MonoBehaviour
{
	[SerializeField]
	tk2dSpriteAnimation library;

	tk2dClipPlayer m_Player = new tk2dClipPlayer();

	public tk2dSpriteAnimation Library
	{
		get
		{
			if (library == null)
				library = tk2dSpriteAnimation.Shared;
			return library;
		}
		set { library = value; }
	}

	public tk2dBaseSprite Sprite
	{
		get { return GetComponent<tk2dBaseSprite>(); }
	}

	public tk2dSpriteAnimationClip CurrentClip
	{
		get { return m_Player.clip; }
	}

	// Stand-in only: the name of the clip played (for the host's dump).
	public string clipName
	{
		get { return m_Player.clip == null ? null : m_Player.clip.name; }
	}

	public float ClipFps
	{
		get { return m_Player.fps; }
		set { m_Player.fps = value; }
	}

	public bool Playing
	{
		get { return m_Player.Playing; }
	}

	internal override void AfterClone()
	{
		m_Player = new tk2dClipPlayer();
	}

	public void Play(string name)
	{
		Play(Library.Learn(name));
	}

	// The sprite shows the clip's frame, which is the sprite of the clip's name.
	public void Play(tk2dSpriteAnimationClip clip)
	{
		if (clip == null)
			return;
		m_Player.Play(clip);
		tk2dBaseSprite s = Sprite;
		if (s != null)
			s.SetSprite(clip.name);
	}

	public void Stop()
	{
		m_Player.Stop();
	}

	public bool IsPlaying(string name)
	{
		return Playing && m_Player.clip.name == name;
	}

	public bool IsPlaying(tk2dSpriteAnimationClip clip)
	{
		return Playing && m_Player.clip == clip;
	}
}

// The older tk2d animated sprite: a sprite that is also its own animator.
public class tk2dAnimatedSprite : tk2dSprite
{
	public tk2dSpriteAnimation anim;

	tk2dClipPlayer m_Player = new tk2dClipPlayer();

	tk2dSpriteAnimation Library
	{
		get
		{
			if (anim == null)
				anim = tk2dSpriteAnimation.Shared;
			return anim;
		}
	}

	public tk2dSpriteAnimationClip CurrentClip
	{
		get { return m_Player.clip; }
	}

	// Stand-in only: the name of the clip played (for the host's dump).
	public string clipName
	{
		get { return m_Player.clip == null ? null : m_Player.clip.name; }
	}

	public float ClipFps
	{
		get { return m_Player.fps; }
		set { m_Player.fps = value; }
	}

	public bool Playing
	{
		get { return m_Player.Playing; }
	}

	internal override void AfterClone()
	{
		m_Player = new tk2dClipPlayer();
	}

	public void Play(string name)
	{
		Play(Library.Learn(name));
	}

	public void Play(tk2dSpriteAnimationClip clip)
	{
		if (clip == null)
			return;
		m_Player.Play(clip);
		SetSprite(clip.name);
	}

	public void Stop()
	{
		m_Player.Stop();
	}

	public bool IsPlaying(string name)
	{
		return Playing && m_Player.clip.name == name;
	}

	public bool IsPlaying(tk2dSpriteAnimationClip clip)
	{
		return Playing && m_Player.clip == clip;
	}
}
