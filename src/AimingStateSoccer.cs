/*
 * Aiming state for Soccer. begin clears the wind-up flag. Until input is released, each update
 * tracks the current locator. Once winding has begun, each update calls WindUp and calls
 * StartShootBall whenever WindUp returns true.
 */
using UnityEngine;

public class AimingStateSoccer : SKState<Soccer>
{
	private bool m_FootWinding;
	
	//===================================================
	public AimingStateSoccer():base() {}
	
	//===================================================
	public override void begin() {
		m_FootWinding = false;
	}
	
	//===================================================
	public override void update (float deltaTime) {
		Soccer soccer = getContext();
		
		if(soccer == null) {
			Debug.LogError("ERROR: null soccer context");
			return;
		}
		
		if(!m_FootWinding)
		{
			soccer.UpdateCurLocator();
			
			// Winding begins only if StartBallShooting returns true; otherwise the release changes
			// nothing and aiming continues.
			if(soccer.IsInputUp())
				m_FootWinding = soccer.StartBallShooting();
		}
		else
		{
			if(soccer.WindUp())
				soccer.StartShootBall(); // blocking state, but nothing else to do
		}
	}
	
	//===================================================
	public override void end() {
	}
}
