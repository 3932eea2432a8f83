using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Turns the pointer into touches each frame and hands them to the handlers, highest priority first.
/// </summary>
public class SimplyTouch : SingleBehaviour<SimplyTouch>
{
	private List<STTouch> _touches = new List<STTouch>();
	private List<System.Action<List<STTouch>>> _handlers = new List<System.Action<List<STTouch>>>();
	private List<int> _priorities = new List<int>();

	public void AddTouchDelegate(System.Action<List<STTouch>> handler, int priority)
	{
		int index = 0;
		while(index < _priorities.Count && _priorities[index] >= priority)
		{
			++index;
		}
		_priorities.Insert(index, priority);
		_handlers.Insert(index, handler);
	}

	/// <summary>
	/// The first touch in that state that no handler has used yet, or null.
	/// </summary>
	public static STTouch FilterTouch(STTouchState state)
	{
		List<STTouch> touches = Instance._touches;
		for(int i = 0; i < touches.Count; ++i)
		{
			if(touches[i].State == state && !touches[i].Used)
			{
				return touches[i];
			}
		}
		return null;
	}

	void Update()
	{
		// A released touch lives one frame; the pointer keeps its touch from press to release.
		if(_touches.Count > 0 && _touches[0].State == STTouchState.Release)
		{
			_touches.Clear();
		}
		if(Input.GetMouseButton(0))
		{
			if(_touches.Count == 0)
			{
				_touches.Add(new STTouch());
			}
			else
			{
				_touches[0].State = STTouchState.Hold;
			}
			_touches[0].position = Input.mousePosition;
		}
		else if(_touches.Count > 0)
		{
			_touches[0].State = STTouchState.Release;
		}
		for(int i = 0; i < _handlers.Count; ++i)
		{
			_handlers[i](_touches);
		}
	}
}
