/*
 * Keeps reusable instances of prefabs, one list per prefab. Lists are matched to prefabs by index
 * and to objects by name. Start fills each list with a buffer of inactive copies. GetObjectForType
 * hands out a pooled copy, or a new one, and activates and re-initialises it. PoolObject
 * deactivates an object and parks it under a shared container. PoolObjectLater queues objects
 * until PoolNow returns them in order.
 */
using UnityEngine;
using System.Collections.Generic;

public class TPObjectPool : TPSingleton<TPObjectPool>
{
	public GameObject[] ObjectPrefabs;
	/// <summary>
	/// PooledObjects[i] belongs to ObjectPrefabs[i]; slots for null prefabs stay null.
	/// </summary>
	public List<GameObject>[] PooledObjects;
	private List<GameObject> _objectsToBePooledLater;
	
	public int DefaultBufferAmount = 3;
	/// <summary>
	/// Example: three prefabs with AmountToBuffer {5} buffer 5, 3 and 3 copies, the missing entries
	/// falling back to DefaultBufferAmount.
	/// </summary>
	public int[] AmountToBuffer;
	
	/// <summary>
	/// Static, so every pool instance parks objects under the same container.
	/// </summary>
	protected static GameObject _containerObject;
	
	protected override void Awake()
	{
		_objectsToBePooledLater = new List<GameObject>();
		
		if(_containerObject == null)
		{
			_containerObject = new GameObject("ObjectPool");
		}
		
		// instantiate pools based on prefabs size
		PooledObjects = new List<GameObject>[ObjectPrefabs.Length];

	}
	
	protected override void Start()
	{
		// buffer objects on each pool
		int i = 0;
		foreach(GameObject ob in ObjectPrefabs)
		{
			if(ob == null) { i++; continue; }
			
			PooledObjects[i] = new List<GameObject>();
			
			int amount;
			if(i < AmountToBuffer.Length)
			{
				amount = AmountToBuffer[i];
			}
			else
			{
				amount = DefaultBufferAmount;
			}
			
			for(int buffer = 0; buffer < amount; buffer++)
			{
				GameObject obj = Instantiate(ob, TPHelpers.__VECTOR3_ERROR, Quaternion.identity) as GameObject;
				// The clone gets the prefab's exact name, because PoolObject finds an object's
				// list by name and the usual "(Clone)" suffix would never match.
				obj.name = ob.name;
				PoolObject(obj);
			}
			i++;
		}
	}
	
	public GameObject GetObjectForType(string objectType, bool onlyPooled = false)
	{
		for(int i = 0; i < ObjectPrefabs.Length; i++)
		{
			GameObject go = ObjectPrefabs[i];
			if(go == null) continue;
			
			if(go.name == objectType)
			{
				GameObject retVal = null;
				// The copy at the front of the list, which has waited longest, is handed out
				// first.
				if(PooledObjects[i].Count > 0)
				{
					retVal = PooledObjects[i][0];
					PooledObjects[i].RemoveAt(0);
					retVal.transform.position = TPHelpers.__VECTOR3_ERROR;
				}
				else if(!onlyPooled)
				{
					retVal = Instantiate(ObjectPrefabs[i], TPHelpers.__VECTOR3_ERROR, Quaternion.identity) as GameObject;
					retVal.name = ObjectPrefabs[i].name;
				}
				
				if(retVal != null)
				{
					retVal.transform.parent = null;
					retVal.SetActive(true);

					TPEntity component;
					// Init on the first TPEntity found lets a reused object reset its state.
					if((component = retVal.GetComponentInChildren<TPEntity>()) != null)
						component.Init();
				}
				return retVal;
			}
		}
		return null;
	}
	
	public bool PoolObject(GameObject obj)
	{
		for(int i = 0; i < ObjectPrefabs.Length; i++)
		{
			if(ObjectPrefabs[i] == null) continue;
			
			// The first prefab with a matching name wins; an object matching none is left
			// untouched, and false is returned.
			if(ObjectPrefabs[i].name == obj.name)
			{
				TPEntity component;
				if((component = obj.GetComponentInChildren<TPEntity>()) != null)
					component._transform.position = TPHelpers.__VECTOR3_ERROR;
				
				obj.SetActive(false);
				obj.transform.parent = _containerObject.transform;
				PooledObjects[i].Add(obj);
				return true;
			}
		}
		return false;
	}
	
	public void PoolObjectLater(GameObject obj)
	{
		_objectsToBePooledLater.Add(obj);
	}
	
	public void PoolNow()
	{
		// Objects are pooled in the order they were queued.
		while(_objectsToBePooledLater.Count > 0)
		{
			PoolObject(_objectsToBePooledLater[0]);
			_objectsToBePooledLater.RemoveAt(0);
		}
	}
}
