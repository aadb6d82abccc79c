// Stand-in for EZ GUI's IUIObject (no touch input here): a control the host can tap; disabled or inactive controls ignore taps.
using UnityEngine;

public delegate void EZValueChangedDelegate(IUIObject obj);

public interface IUIObject
{
	GameObject gameObject { get; }
	Transform transform { get; }
	bool controlIsEnabled { get; set; }
	MonoBehaviour scriptWithMethodToInvoke { get; set; }
	string methodToInvoke { get; set; }
	void Tap();
}
