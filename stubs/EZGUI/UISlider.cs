// Stand-in for EZ GUI's UISlider (no touch input here): a value from 0 to 1 that the host slides, calling the slider's method.
using System;

public class UISlider : AutoSpriteControlBase
{
	float m_Value;

	public float Value
	{
		get { return m_Value; }
		set { m_Value = Math.Max(0f, Math.Min(1f, value)); }
	}

	public void SetValue(float value)
	{
		if (!CanTap())
		{
			return;
		}
		Value = value;
		Invoked();
	}
}
