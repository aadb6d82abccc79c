// Stand-in for EZ GUI's SuperSprite (no child sprites here): plays its animations by name on itself; playing one shows the sprite.
using UnityEngine;

public class SuperSprite : MonoBehaviour
{
	public delegate void AnimCompleteDelegate(SuperSprite sprite);

	public UVAnimation[] animations = new UVAnimation[0];

	SpriteClock m_Clock;

	SpriteClock Clock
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

	public void SetAnimCompleteDelegate(AnimCompleteDelegate del)
	{
		Clock.Completed = del;
	}

	public void Hide(bool tf)
	{
		Renderer r = GetComponent<Renderer>();
		if (r != null)
		{
			r.enabled = !tf;
		}
	}

	public void PlayAnim(string anim)
	{
		int index = Clock.IndexOf(anim);
		if (index < 0)
		{
			Debug.LogWarning(name + ": no animation \"" + anim + "\"");
			return;
		}
		Hide(false);
		Clock.Play(index, false);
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
