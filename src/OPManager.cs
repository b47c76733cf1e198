/*
 * Keeps static pools of inactive GameObjects, each keyed by a type name string. Create fills a
 * stack with copies of a loaded resource, the getters pop one and activate it, and Release
 * deactivates an object and pushes it back.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class OPManager
{
	public static Hashtable objectpools = new Hashtable();
	
	#region resource type object type
	
	public static void Create <T> (string _resourcePath, int _size)
	{
		Object resource = Resources.Load (_resourcePath);
		
		Stack<GameObject> pool = new Stack<GameObject>(_size);
		
		for(int i=0; i<_size; i++)
		{
			GameObject gameObj = Object.Instantiate(resource, Vector3.zero, Quaternion.identity) as GameObject;
			gameObj.SetActive(false);
			pool.Push(gameObj);
		}
		
		// Hashtable.Add throws if a pool for the same T already exists.
		objectpools.Add(typeof(T).ToString(), pool);
	}

	public static GameObject getGameObject<T>()
	{
		Stack<GameObject> pools = (Stack<GameObject>)objectpools[typeof(T).ToString()];
		// Pop throws once every pooled object is out, because the pool never grows beyond the size
		// given to Create.
		GameObject gameObj = pools.Pop();
		gameObj.SetActive(true);

		return gameObj;
	}
	
	public static void Release<T>(GameObject _gameObj)
	{
		Stack<GameObject> pools = (Stack<GameObject>)objectpools[typeof(T).ToString()];
		pools.Push(_gameObj);
		_gameObj.SetActive(false);
		
	}
	#endregion

	/// <summary>
	/// kind must equal the typeof(T).ToString() string that Create used as the key.
	/// </summary>
	public static GameObject getGameObject(string kind)
	{
		Stack<GameObject> pools = (Stack<GameObject>)objectpools[kind];
		GameObject gameObj = pools.Pop();
		gameObj.SetActive(true);
		
		return gameObj;
	}

	public static void setClear()
	{
		// This only empties the table; pooled objects stay in the scene.
		objectpools.Clear();
	}
}
