// Stand-in for EZ GUI's SpriteBase (no art here): plays its animations' blank frames in game time and reports the end of each one.
using System;
using UnityEngine;

public class SpriteBase : SpriteRoot
{
	public delegate void AnimCompleteDelegate(SpriteBase sprite);

	public UVAnimation[] animations = new UVAnimation[0];

	SpriteClock m_Clock;

	internal SpriteClock Clock
	{
		get
		{
			if (m_Clock == null || !ReferenceEquals(m_Clock.Owner, this))
			{
				m_Clock = new SpriteClock(this);
			}
			m_Clock.Sync(animations);
			return m_Clock;
		}
	}

	public int CurAnimIndex
	{
		get { return Clock.CurrentIndex; }
	}

	public void SetAnimCompleteDelegate(AnimCompleteDelegate del)
	{
		Clock.Completed = del;
	}

	public void PlayAnim(int index)
	{
		if (Clock.Get(index) == null)
		{
			Debug.LogWarning(name + ": no animation " + index);
			return;
		}
		Clock.Play(index, false);
	}

	public void PlayAnim(string anim)
	{
		int index = Clock.IndexOf(anim);
		if (index < 0)
		{
			Debug.LogWarning(name + ": no animation \"" + anim + "\"");
			return;
		}
		Clock.Play(index, false);
	}

	public void PlayAnimInReverse(int index)
	{
		if (Clock.Get(index) == null)
		{
			Debug.LogWarning(name + ": no animation " + index);
			return;
		}
		Clock.Play(index, true);
	}

	public void PauseAnim()
	{
		Clock.Paused = true;
	}

	public void UnpauseAnim()
	{
		Clock.Paused = false;
	}

	public void StopAnim()
	{
		Clock.Stop();
	}

	public bool IsAnimating()
	{
		return Clock.Playing && !Clock.Paused;
	}

	public UVAnimation GetCurAnim()
	{
		return Clock.Current;
	}

	protected virtual void Update()
	{
		AnimCompleteDelegate del = Clock.Update(Hide) as AnimCompleteDelegate;
		if (del != null)
		{
			del(this);
		}
	}
}
