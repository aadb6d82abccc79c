// Stand-in for EZ GUI's UIButton (no touch input here): a tapped button calls its method by name and its value-changed delegates.
public class UIButton : AutoSpriteControlBase
{
	public enum CONTROL_STATE
	{
		NORMAL
	}

	public void SetControlState(CONTROL_STATE s)
	{
	}
}
