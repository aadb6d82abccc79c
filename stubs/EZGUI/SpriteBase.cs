// Stand-in for EZ GUI's SpriteBase (no art here): plays its animations' blank frames in game time and reports the end of each one.
using UnityEngine;

public class SpriteBase : SpriteRoot
{
	public delegate void AnimCompleteDelegate(SpriteBase sprite);

	public int CurAnimIndex
	{
		get { return Clock.CurrentIndex; }
	}

	public void SetAnimCompleteDelegate(AnimCompleteDelegate del)
	{
		Clock.Completed = del == null ? null : () => del(this);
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

	public bool IsAnimating()
	{
		return Clock.Playing && !Clock.Paused;
	}
}
