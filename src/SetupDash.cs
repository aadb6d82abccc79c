/*
 * Awake calls setupEventData, whose body has no statements.
 */
using UnityEngine;

public class SetupDash : MonoBehaviour {

	void Awake () {
		setupEventData();
	}
	
	public void setupEventData()
	{
	}
}
