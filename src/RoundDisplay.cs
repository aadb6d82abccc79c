/*
 * Hides its object at start. Then, while unpaused, it raises displayComplete with its object every
 * displayTime seconds, resetting the count each time.
 */
using UnityEngine;

public class RoundDisplay : MonoBehaviour
{
	public float displayTime = 0;
	public bool isPaused = false;
    public event displayCompleteHandler displayComplete;
    private float _displayCount = 0;
	
	void Start () {
		gameObject.SetActiveRecursively(false);
	}
	
	void Update () {
		if(isPaused)
		{
			return;
		}
		
		_displayCount += Time.deltaTime;
		if(_displayCount > displayTime)
		{
			_displayCount = 0;
			if(displayComplete != null)
			{
				displayComplete(gameObject);
			}
		}
	}
}
