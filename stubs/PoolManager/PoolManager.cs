// Stand-in for PoolManager (Path-o-logical Games), written for this project: named pools of spawned copies of prefabs.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

// PoolManager.Pools["name"]: the pool of that name, made on first use (in Unity the scene holds it).
public static class PoolManager
{
	public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
}

public class SpawnPoolsDict
{
	private readonly Dictionary<string, SpawnPool> pools = new Dictionary<string, SpawnPool>();

	// A pool whose object was destroyed (with the scene it was moved into) is made again.
	public SpawnPool this[string poolName]
	{
		get
		{
			SpawnPool pool;
			if (!pools.TryGetValue(poolName, out pool) || pool == null)
			{
				GameObject go = new GameObject(poolName);
				pool = go.AddComponent<SpawnPool>();
				pool.poolName = poolName;
				pools[poolName] = pool;
			}
			return pool;
		}
	}

	public bool ContainsKey(string poolName)
	{
		SpawnPool pool;
		return pools.TryGetValue(poolName, out pool) && pool != null;
	}
}

// A pool: Spawn reuses a despawned copy of the prefab or instantiates one, puts it under the pool at the
// position given and sends it OnSpawned; Despawn deactivates it and sends OnDespawned.
public class SpawnPool : MonoBehaviour
{
	public string poolName = "";

	private readonly Dictionary<Transform, Transform> prefabOf = new Dictionary<Transform, Transform>();
	private readonly List<Transform> spawned = new List<Transform>();
	private readonly List<Transform> despawned = new List<Transform>();

	public List<Transform> Spawned
	{
		get
		{
			spawned.RemoveAll(t => t == null);
			return new List<Transform>(spawned);
		}
	}

	public Transform Spawn(Transform prefab)
	{
		return Spawn(prefab, prefab.position, prefab.rotation);
	}

	public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot)
	{
		Transform inst = null;
		despawned.RemoveAll(t => t == null);
		foreach (Transform t in despawned)
		{
			if (prefabOf[t] == prefab)
			{
				inst = t;
				break;
			}
		}
		if (inst != null)
		{
			despawned.Remove(inst);
		}
		else
		{
			inst = (Transform)Object.Instantiate(prefab);
			prefabOf[inst] = prefab;
		}
		inst.parent = transform;
		inst.position = pos;
		inst.rotation = rot;
		inst.gameObject.SetActive(true);
		spawned.Add(inst);
		Send(inst, "OnSpawned");
		return inst;
	}

	public void Despawn(Transform instance)
	{
		if (instance == null || !spawned.Remove(instance))
		{
			return;
		}
		Send(instance, "OnDespawned");
		instance.gameObject.SetActive(false);
		instance.parent = transform;
		despawned.Add(instance);
	}

	public void DespawnAll()
	{
		spawned.RemoveAll(t => t == null);
		foreach (Transform t in spawned.ToArray())
		{
			Despawn(t);
		}
	}

	public bool IsSpawned(Transform instance)
	{
		return spawned.Contains(instance);
	}

	private static void Send(Transform target, string message)
	{
		foreach (MonoBehaviour mb in target.GetComponentsInChildren<MonoBehaviour>(true))
		{
			MethodInfo m = mb.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, System.Type.EmptyTypes, null);
			if (m != null)
			{
				m.Invoke(mb, null);
			}
		}
	}
}
