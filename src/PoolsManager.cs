/*
 * Collects each pool made while it exists, so PrintPoolsSizes can log each pool's free and active
 * counts; pools destroyed since then are skipped.
 */
using System.Collections.Generic;
using UnityEngine;

public class PoolsManager : MonoBehaviour
{
	public static PoolsManager instance;

	List<ObjectPool> pools = new List<ObjectPool>();

	void Awake()
	{
		instance = this;
	}

	public void AddPool(ObjectPool pool)
	{
		pools.Add(pool);
	}

	public void PrintPoolsSizes()
	{
		foreach (ObjectPool pool in pools)
		{
			if (pool)
				Debug.Log(pool.name + ": " + pool.FreeCount + " free, " + pool.ActiveCount + " active");
		}
	}
}
