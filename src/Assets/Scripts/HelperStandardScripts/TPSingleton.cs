/*
 * Gives a TPBehavior subclass a static Get that finds and caches the scene's instance on first
 * use. Kill clears the cache so the next Get searches again, and justCheck suppresses the error
 * when none exists.
 */
using UnityEngine;

public class TPSingleton<T> : TPBehavior where T: TPBehavior
{
	// Code
	private static T _instance;
	public static T Get(bool justCheck = false)
	{
		if(_instance == null)
		{
			_instance = GameObject.FindObjectOfType(typeof(T)) as T;
			if(_instance == null && !justCheck)
			{
				Debug.LogError("Need to have an instance within the scene in order to make a singleton.\nPlease add a [" + typeof(T).ToString() + "] to the scene.");
			}
		}
		
		return _instance;
	}
	
	public static void Kill()
	{
		_instance = null;
	}
}
