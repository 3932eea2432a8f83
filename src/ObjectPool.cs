using UnityEngine;

public class ObjectPool<T> where T : Component
{
	private T[] _instances;
	private int _next;

	/// <summary>
	/// Makes size instances of the prefab under parent, inactive until handed out if startInactive.
	/// </summary>
	public ObjectPool(T prefab, int size, Transform parent, bool startInactive)
	{
		_instances = new T[size];
		for(int i = 0; i < size; ++i)
		{
			_instances[i] = Object.Instantiate(prefab, parent);
			if(startInactive)
			{
				_instances[i].gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Hands out the instances in turn, the oldest again once all have been handed out.
	/// </summary>
	public T Get()
	{
		T instance = _instances[_next];
		_next = (_next + 1) % _instances.Length;
		instance.gameObject.SetActive(true);
		return instance;
	}
}
