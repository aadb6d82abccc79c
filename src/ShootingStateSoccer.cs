/*
 * Shooting state for Soccer. Each update calls WindUp until it returns true, then calls
 * StartShootBall once. m_WindUpDone, cleared in begin, stops later updates from repeating either
 * call.
 */
using UnityEngine;

public class ShootingStateSoccer : SKState<Soccer>
{
	private bool m_WindUpDone;
	
    //===================================================
    public ShootingStateSoccer() : base() {}

    //===================================================
    public override void begin() {
		m_WindUpDone = false;
	}

    //===================================================
    public override void update (float deltaTime) {
		Soccer soccer = getContext();
		
		if(soccer == null) {
			Debug.LogError("ERROR: null soccer context");
			return;
		}
		
		
		if(!m_WindUpDone)
		{
			if(soccer.WindUp())
			{
				m_WindUpDone = true;
				soccer.StartShootBall(); // blocking call
			}
		}
	}

    //===================================================
    public override void end() {
    }
}
