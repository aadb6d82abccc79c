// Stand-in for EZ GUI's AutoSpriteBase (no art here): a sprite that finds its animations by name and shows chosen frames.
using UnityEngine;

public class AutoSpriteBase : SpriteBase
{
	public void DoAnim(string anim)
	{
		UVAnimation cur = GetCurAnim();
		if (cur != null && cur.name == anim && IsAnimating())
		{
			return;
		}
		PlayAnim(anim);
	}

	public void SetFrame(string anim, int frame)
	{
		int index = Clock.IndexOf(anim);
		if (index < 0)
		{
			Debug.LogWarning(name + ": no animation \"" + anim + "\"");
			return;
		}
		Clock.Show(index, frame);
	}

	public void SetCurFrame(int frame)
	{
		Clock.SetFrame(frame);
	}

	public UVAnimation GetAnim(string anim)
	{
		return Clock.Get(Clock.IndexOf(anim));
	}
}
