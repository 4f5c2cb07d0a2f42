using UnityEngine;

public class PooledObject : MonoBehaviour
{
	// Set on a prefab: the scene pool its instances come from. Not serialized, so clones don't copy it.
	[System.NonSerialized]
	ObjectPool poolForPrefab;

	[field: System.NonSerialized]
	public ObjectPool Pool { get; set; }

	public T GetPooledInstance<T>() where T : PooledObject
	{
		// The pool dies with its scene while the prefab lives on, so test with the engine's null.
		if (!poolForPrefab)
		{
			poolForPrefab = ObjectPool.GetPool(this);
		}
		return (T)poolForPrefab.GetObject();
	}

	public void ReturnToPool()
	{
		if (Pool)
		{
			Pool.AddObject(this);
		}
		else
		{
			Destroy(gameObject);
		}
	}
}
