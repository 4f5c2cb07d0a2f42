/*
 * Recycles clones of one PooledObject prefab: GetPool makes the pool on a new GameObject and
 * registers it with PoolsManager if there is one, GetObject pops a free clone or makes one, and
 * AddObject deactivates a returned clone and lists it as free. instances keeps each clone made,
 * for ActiveCount.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectPool : MonoBehaviour
{
	PooledObject prefab;
	List<PooledObject> availableObjects = new List<PooledObject>();
	List<PooledObject> instances = new List<PooledObject>();

	public static ObjectPool GetPool(PooledObject prefab)
	{
		GameObject obj = new GameObject(prefab.name + " Pool");
		ObjectPool pool = obj.AddComponent<ObjectPool>();
		pool.prefab = prefab;
		if (PoolsManager.instance)
		{
			PoolsManager.instance.AddPool(pool);
		}
		return pool;
	}

	public int FreeCount
	{
		get { return availableObjects.Count; }
	}

	public int ActiveCount
	{
		get
		{
			int count = 0;
			foreach (PooledObject o in instances)
			{
				if (o && o.gameObject.activeSelf)
					count++;
			}
			return count;
		}
	}

	public PooledObject GetObject()
	{
		PooledObject obj = null;
		// skip instances destroyed while out of the pool
		while (!obj && availableObjects.Count > 0)
		{
			int last = availableObjects.Count - 1;
			obj = availableObjects[last];
			availableObjects.RemoveAt(last);
		}

		if (obj)
		{
			// A reused clone is put back under the pool's transform, as Instantiate does for new
			// ones.
			obj.transform.SetParent(transform);
		}
		else
		{
			obj = Instantiate(prefab, transform);
			obj.Pool = this;
			instances.Add(obj);
		}
		obj.gameObject.SetActive(true);
		return obj;
	}

	public void AddObject(PooledObject obj)
	{
		// Stops a double return, which would later hand the same clone out twice.
		if (availableObjects.Contains(obj))
			return;

		obj.gameObject.SetActive(false);
		availableObjects.Add(obj);
	}
}
