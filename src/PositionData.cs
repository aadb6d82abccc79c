/*
 * Declares an empty class with no fields or behaviour.
 */
using UnityEngine;

public class PositionData {
	public PositionData() {
		
	}
}
