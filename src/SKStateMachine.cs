using System;
using System.Collections.Generic;

public class SKStateMachine<T>
{
	public T context;

	private SKState<T> _currentState;
	private Dictionary<Type, SKState<T>> _states = new Dictionary<Type, SKState<T>>();

	public SKStateMachine(T context, SKState<T> initialState)
	{
		this.context = context;
		_states[initialState.GetType()] = initialState;
		_currentState = initialState;
		_currentState.setMachine(this);
		_currentState.begin();
	}

	public void update(float deltaTime)
	{
		_currentState.reason();
		_currentState.update(deltaTime);
	}

	/// <summary>
	/// Ends the current state and begins the one of type R, made on its first use.
	/// </summary>
	public R changeState<R>() where R : SKState<T>, new()
	{
		SKState<T> state;
		if (!_states.TryGetValue(typeof(R), out state))
		{
			state = new R();
			state.setMachine(this);
			_states[typeof(R)] = state;
		}

		_currentState.end();
		_currentState = state;
		_currentState.begin();

		return (R)state;
	}
}
