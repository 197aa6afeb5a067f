// Stand-in for PoolManager (PathologicalGames): pools found by name, spawning that reuses
// despawned instances. Only the members the game calls.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
	public static class PoolManager
	{
		static readonly SpawnPoolsDict pools = new SpawnPoolsDict ();

		public static SpawnPoolsDict Pools { get { return pools; } }
	}

	public class SpawnPoolsDict
	{
		public delegate void OnCreatedDelegate (SpawnPool pool);

		readonly Dictionary<string, SpawnPool> pools = new Dictionary<string, SpawnPool> ();
		readonly Dictionary<string, OnCreatedDelegate> waiting = new Dictionary<string, OnCreatedDelegate> ();

		public SpawnPool this [string poolName] {
			get {
				SpawnPool pool;
				if (!pools.TryGetValue (poolName, out pool))
					throw new KeyNotFoundException ("PoolManager: no pool named '" + poolName + "'");
				return pool;
			}
		}

		/// <summary>Runs the delegate when the pool of that name is created, or at once if it exists.</summary>
		public void AddOnCreatedDelegate (string poolName, OnCreatedDelegate createdDelegate)
		{
			SpawnPool pool;
			if (pools.TryGetValue (poolName, out pool)) {
				createdDelegate (pool);
				return;
			}
			OnCreatedDelegate before;
			waiting.TryGetValue (poolName, out before);
			waiting[poolName] = before + createdDelegate;
		}

		internal void Add (SpawnPool pool)
		{
			pools[pool.poolName] = pool;
			OnCreatedDelegate created;
			if (waiting.TryGetValue (pool.poolName, out created)) {
				waiting.Remove (pool.poolName);
				created (pool);
			}
		}

		internal void Remove (SpawnPool pool)
		{
			SpawnPool current;
			if (pools.TryGetValue (pool.poolName, out current) && ReferenceEquals (current, pool))
				pools.Remove (pool.poolName);
		}
	}

	public sealed class SpawnPool : MonoBehaviour
	{
		/// <summary>The name it is found by in PoolManager.Pools; the GameObject's name when empty.</summary>
		public string poolName = "";

		class PrefabPool
		{
			public readonly List<Transform> spawned = new List<Transform> ();
			public readonly List<Transform> despawned = new List<Transform> ();
			public int made;
		}

		readonly Dictionary<Transform, PrefabPool> prefabPools = new Dictionary<Transform, PrefabPool> ();

		void Awake ()
		{
			if (string.IsNullOrEmpty (poolName)) poolName = gameObject.name;
			PoolManager.Pools.Add (this);
		}

		void OnDestroy ()
		{
			PoolManager.Pools.Remove (this);
		}

		/// <summary>
		/// Reuses a despawned instance of the prefab or instantiates one, parents it under this pool,
		/// places and activates it, then sends it OnSpawned(this).
		/// </summary>
		public Transform Spawn (Transform prefab, Vector3 pos, Quaternion rot)
		{
			PrefabPool pp;
			if (!prefabPools.TryGetValue (prefab, out pp)) {
				pp = new PrefabPool ();
				prefabPools[prefab] = pp;
			}
			pp.despawned.RemoveAll (t => t == null);
			Transform inst;
			if (pp.despawned.Count > 0) {
				inst = pp.despawned[0];
				pp.despawned.RemoveAt (0);
			} else {
				inst = (Transform)UnityEngine.Object.Instantiate (prefab, pos, rot);
				pp.made++;
				inst.name = prefab.name + pp.made.ToString ("000");
			}
			inst.SetParent (transform);
			inst.position = pos;
			inst.rotation = rot;
			pp.spawned.Add (inst);
			inst.gameObject.SetActive (true);
			inst.gameObject.SendMessage ("OnSpawned", this, SendMessageOptions.DontRequireReceiver);
			return inst;
		}

		/// <summary>As Spawn(Transform...), then plays the instance's ParticleSystem.</summary>
		public ParticleSystem Spawn (ParticleSystem prefab, Vector3 pos, Quaternion rot)
		{
			var inst = Spawn (prefab.transform, pos, rot).GetComponent<ParticleSystem> ();
			inst.Play ();
			return inst;
		}

		/// <summary>As Spawn(Transform...), then plays the instance's AudioSource.</summary>
		public AudioSource Spawn (AudioSource prefab, Vector3 pos, Quaternion rot)
		{
			var inst = Spawn (prefab.transform, pos, rot).GetComponent<AudioSource> ();
			inst.Play ();
			return inst;
		}

		/// <summary>Sends OnDespawned(this) and deactivates the instance, keeping it for reuse.</summary>
		public void Despawn (Transform instance)
		{
			PrefabPool pp = FindSpawned (instance);
			if (pp == null) {
				Debug.Log ("SpawnPool " + poolName + ": " + (instance == null ? "null" : instance.name) + " was not spawned by this pool; not despawned");
				return;
			}
			pp.spawned.Remove (instance);
			pp.despawned.Add (instance);
			instance.gameObject.SendMessage ("OnDespawned", this, SendMessageOptions.DontRequireReceiver);
			instance.gameObject.SetActive (false);
		}

		/// <summary>Despawns the instance after that many seconds of game time (if still spawned then).</summary>
		public void Despawn (Transform instance, float seconds)
		{
			StartCoroutine (DespawnLater (instance, seconds));
		}

		IEnumerator DespawnLater (Transform instance, float seconds)
		{
			yield return new WaitForSeconds (seconds);
			if (instance != null && FindSpawned (instance) != null) Despawn (instance);
		}

		PrefabPool FindSpawned (Transform instance)
		{
			if (instance == null) return null;
			foreach (var pp in prefabPools.Values) {
				pp.spawned.RemoveAll (t => t == null);
				if (pp.spawned.Contains (instance)) return pp;
			}
			return null;
		}
	}
}
