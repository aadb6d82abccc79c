// Stand-in for EZ GUI's UVAnimation (no art here): a named run of blank frames at a frame rate, with loop cycles.
using System;

[Serializable]
public class UVAnimation
{
	public enum ANIM_END_ACTION
	{
		Do_Nothing,
		Hide
	}

	public string name = "";
	public int frameCount = 1;
	public float framerate = 15f;
	public int loopCycles;
	public ANIM_END_ACTION onAnimEnd = ANIM_END_ACTION.Do_Nothing;

	internal int curFrame;

	public UVAnimation()
	{
	}

	public UVAnimation(string name, int frameCount, float framerate, int loopCycles = 0)
	{
		this.name = name;
		this.frameCount = frameCount;
		this.framerate = framerate;
		this.loopCycles = loopCycles;
	}

	public int GetCurPosition()
	{
		return curFrame;
	}

	internal UVAnimation Copy()
	{
		UVAnimation copy = (UVAnimation)MemberwiseClone();
		copy.curFrame = 0;
		return copy;
	}
}
