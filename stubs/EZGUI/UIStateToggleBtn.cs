// Stand-in for EZ GUI's UIStateToggleBtn (no touch input here): a tap moves it to its next state, then it calls its method.
using UnityEngine;

public class UIStateToggleBtn : AutoSpriteControlBase
{
	public int stateCount = 2;

	int m_State;

	public int StateNum
	{
		get { return m_State; }
	}

	public void SetToggleState(int s)
	{
		if (s < 0 || s >= stateCount)
		{
			Debug.LogWarning(name + ": no toggle state " + s);
			return;
		}
		m_State = s;
	}

	public override void Tap()
	{
		if (!CanTap())
		{
			return;
		}
		m_State = stateCount > 0 ? (m_State + 1) % stateCount : 0;
		Invoked();
	}
}
