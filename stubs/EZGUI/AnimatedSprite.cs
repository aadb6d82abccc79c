// Stand-in only (no such class in EZ GUI): what SpriteBase and SuperSprite share, their animations on one frame clock, and hiding, which turns the renderer off.
using UnityEngine;

public abstract class AnimatedSprite : MonoBehaviour
{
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

	public virtual void Hide(bool tf)
	{
		Renderer r = GetComponent<Renderer>();
		if (r != null)
		{
			r.enabled = !tf;
		}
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
		Clock.Update(Hide);
	}
}
