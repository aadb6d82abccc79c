/*
 * Idle state for Soccer. begin calls StartIdle once, and each update switches to the aim state
 * when an object tagged "foot" or "canon" is clicked. Both methods log an error and stop if the
 * context is null.
 */
using UnityEngine;

public class IdleStateSoccer : SKState<Soccer>
{
    //===================================================
    public IdleStateSoccer():base() {}

    //===================================================
    public override void begin() {
		Soccer soccer = getContext();
		
		if(soccer == null) {
			Debug.LogError("ERROR: null soccer context");
			return;
		}
		
		soccer.StartIdle();
	}

    //===================================================
    public override void update (float deltaTime) {
		Soccer soccer = getContext();
		
		if(soccer == null) {
			Debug.LogError("ERROR: null soccer context");
			return;
		}
		
		if(soccer.IsTaggedObjectClicked("foot") || 
			soccer.IsTaggedObjectClicked("canon"))
			soccer.GoToAimState();
	}

    //===================================================
    public override void end() {
    }
}
