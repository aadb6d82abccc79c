// Stand-in for the frame clock inside EZ GUI's sprites (no art here): steps a sprite's own copies of its animations in game time.
using System;

internal class SpriteClock
{
	internal readonly object Owner;
	internal UVAnimation Current;
	internal int CurrentIndex = -1;
	internal bool Playing;
	internal bool Paused;
	internal Action Completed;

	UVAnimation[] m_Source;
	UVAnimation[] m_Anims = new UVAnimation[0];
	int m_Step = 1;
	int m_LoopsLeft;
	float m_Time;

	internal SpriteClock(object owner)
	{
		Owner = owner;
	}

	internal void Sync(UVAnimation[] source)
	{
		if (source == m_Source)
		{
			return;
		}
		m_Source = source;
		m_Anims = new UVAnimation[source == null ? 0 : source.Length];
		for (int i = 0; i < m_Anims.Length; i++)
		{
			m_Anims[i] = source[i] == null ? null : source[i].Copy();
		}
		Current = null;
		CurrentIndex = -1;
		Playing = false;
		Paused = false;
	}

	internal int IndexOf(string name)
	{
		for (int i = 0; i < m_Anims.Length; i++)
		{
			if (m_Anims[i] != null && m_Anims[i].name == name)
			{
				return i;
			}
		}
		return -1;
	}

	internal UVAnimation Get(int index)
	{
		return index >= 0 && index < m_Anims.Length ? m_Anims[index] : null;
	}

	internal void Play(int index, bool reverse)
	{
		Current = m_Anims[index];
		CurrentIndex = index;
		m_Step = reverse ? -1 : 1;
		Current.curFrame = reverse ? Math.Max(0, Current.frameCount - 1) : 0;
		m_LoopsLeft = Current.loopCycles;
		m_Time = 0f;
		Playing = true;
		Paused = false;
	}

	internal void Show(int index, int frame)
	{
		Current = m_Anims[index];
		CurrentIndex = index;
		Current.curFrame = Clamp(frame);
		Playing = false;
		Paused = false;
	}

	internal void SetFrame(int frame)
	{
		if (Current != null)
		{
			Current.curFrame = Clamp(frame);
		}
	}

	internal void Stop()
	{
		Playing = false;
		Paused = false;
		if (Current != null)
		{
			Current.curFrame = 0;
		}
	}

	// The sprite's frame: at the end of an animation, hides the sprite if the animation says so and
	// calls the complete delegate.
	internal void Update(Action<bool> hide)
	{
		if (!Advance(UnityEngine.Time.deltaTime))
		{
			return;
		}
		if (Current.onAnimEnd == UVAnimation.ANIM_END_ACTION.Hide)
		{
			hide(true);
		}
		if (Completed != null)
		{
			Completed();
		}
	}

	// True when the animation ran out during this step.
	bool Advance(float deltaTime)
	{
		if (!Playing || Paused || Current == null)
		{
			return false;
		}
		if (Current.framerate <= 0f)
		{
			return Step();
		}
		float frameTime = 1f / Current.framerate;
		m_Time += deltaTime;
		while (m_Time >= frameTime)
		{
			m_Time -= frameTime;
			if (Step())
			{
				return true;
			}
		}
		return false;
	}

	bool Step()
	{
		int next = Current.curFrame + m_Step;
		if (next >= 0 && next < Current.frameCount)
		{
			Current.curFrame = next;
			return false;
		}
		if (m_LoopsLeft != 0)
		{
			if (m_LoopsLeft > 0)
			{
				m_LoopsLeft--;
			}
			Current.curFrame = m_Step > 0 ? 0 : Math.Max(0, Current.frameCount - 1);
			return false;
		}
		Playing = false;
		return true;
	}

	int Clamp(int frame)
	{
		return Math.Max(0, Math.Min(frame, Current.frameCount - 1));
	}
}
