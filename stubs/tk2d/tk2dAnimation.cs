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

// A clip played: which one, and since when.
internal class tk2dClipPlayer
{
	public tk2dSpriteAnimationClip clip;
	float m_StartTime;
	int m_StartFrame;

	public void Play(tk2dSpriteAnimationClip c)
	{
		clip = c;
		m_StartTime = Time.time;
		m_StartFrame = Time.frameCount;
	}

	// A clip that plays once stops after its frames have shown (never in the frame it started).
	public bool Playing
	{
		get
		{
			if (clip == null)
				return false;
			if (clip.Loops || Time.frameCount == m_StartFrame)
				return true;
			return clip.fps > 0f && Time.time - m_StartTime < clip.frameCount / clip.fps;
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

	// Stand-in only: the name of the clip played (for the host's dump).
	public string clipName
	{
		get { return m_Player.clip == null ? null : m_Player.clip.name; }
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
}

// The older tk2d animated sprite: a sprite that is also its own animator. Its clips play on an
// animator of its object, which shows them on this sprite.
public class tk2dAnimatedSprite : tk2dSprite
{
	tk2dSpriteAnimator Animator
	{
		get { return GetComponent<tk2dSpriteAnimator>() ?? gameObject.AddComponent<tk2dSpriteAnimator>(); }
	}

	public void Play(string name)
	{
		Animator.Play(name);
	}

	public bool IsPlaying(string name)
	{
		return Animator.Playing && Animator.clipName == name;
	}
}
