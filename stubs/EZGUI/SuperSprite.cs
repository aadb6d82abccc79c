// Stand-in for EZ GUI's SuperSprite (no child sprites here): plays its animations by name on itself; playing one shows the sprite.
using UnityEngine;

public class SuperSprite : AnimatedSprite
{
	public delegate void AnimCompleteDelegate(SuperSprite sprite);

	public void SetAnimCompleteDelegate(AnimCompleteDelegate del)
	{
		Clock.Completed = del == null ? null : () => del(this);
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
}
