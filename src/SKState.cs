/*
 * Base for states run by an SKStateMachine: the machine is attached through setMachine, and
 * subclasses implement begin, update and end.
 */
using UnityEngine;

public abstract class SKState<T> {
	
	protected SKStateMachine<T> _machine;
	
    public abstract void begin();
	
    public abstract void update(float deltaTime);
	
	// Called by the State Machine before the state is changed
    public abstract void end();
	
	public void setMachine( SKStateMachine<T> machine ) {
		_machine = machine;
	}
	
	public SKStateMachine<T> getMachine() {
		return this._machine;	
	}
	public T getContext()
	{		
		// Returns default(T) while no machine is attached.
		return this._machine == null ? default(T) : this._machine.context;
	}
	
	public virtual void reason(){}
}
