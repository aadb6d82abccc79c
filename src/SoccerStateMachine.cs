/*
 * State machine bound to a Soccer context; init only logs, and getContext returns the context
 * field, null if unset.
 */
using UnityEngine;

public class SoccerStateMachine : SKStateMachine<Soccer> {

	public SoccerStateMachine (Soccer context, SKState<Soccer> initialState) : base(context, initialState)
	{

	}

    public void init(Soccer soccer)
	{
		Debug.Log ("SoccerStateMachine Init");		
	}

    public Soccer getContext()
    {
        if (context == null)
        {
            return null;
        }

		return context;
	}

}
