using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Stack of game states whose top is the current state. Each transition runs OnExit on the old
/// state before OnEnter on the new one.
/// </summary>
public class StateManager 
{
	private IGameState currentState;
	private Stack<IGameState> stateStack = new Stack<IGameState>();

	public StateManager () 
	{
		// nothing
	}
	
	/// <summary>
	/// The previous state gets OnExit but stays on the stack. It gets OnEnter again when this one
	/// is popped.
	/// </summary>
	public void PushState(IGameState newState)
	{
		if (currentState != null)
		{
			currentState.OnExit();
		}
		
		stateStack.Push (newState);
		currentState = newState;
		currentState.OnEnter();
	}
	
	/// <summary>
	/// Callers must keep at least two states on the stack, because Peek on an empty Stack throws
	/// InvalidOperationException.
	/// </summary>
	public IGameState PopState()
	{
		currentState.OnExit();
		stateStack.Pop ();

		if (stateStack.Count <= 0)
		{
			Debug.Log("Popeando estado:  " + currentState);
			Debug.Log(" Se pudre todo ");
		}
			
		currentState = stateStack.Peek ();
		
		if (currentState != null)
		{
			currentState.OnEnter();
		}

		return currentState;
	}

	public void SetState(IGameState newState)
	{
        if (currentState != null)
		{
			currentState.OnExit();
		}

		// Stacked states already got OnExit when they were covered, so they are only cleared here.
		while (stateStack.Count > 0)
		{
			stateStack.Pop ();
		}
		
		currentState = newState;
		
		// yes, we must push it or the tree gets incoherent
		stateStack.Push (currentState);
		currentState.OnEnter();
	}
	
	public IGameState GetCurrentState ()
	{
		return currentState;
	}
	
	public Stack<IGameState> GetStateStack ()
	{
		return stateStack;
	}
}
