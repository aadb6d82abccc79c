using UnityEngine;

/// <summary>
/// This is a marker component carrying a lane band; it has no per-frame behaviour.
/// </summary>
public class FightTarget : MonoBehaviour
{
	public enum TargetPosition { LOWER, MIDDLE, UPPER };
	public TargetPosition targetPos;
	
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	public void Selected()
	{
	}
}
