/*
 * Spawns the prefab from the named pool at this object's position and rotation, waits
 * spawnInterval seconds, and repeats while the object runs.
 */
using System.Collections;
using UnityEngine;
using PathologicalGames;	// PoolManager, SpawnPool

public class ReallySimpleParticleSpawner : MonoBehaviour
{	
	public string poolName;
	public ParticleSystem prefab;
	public float spawnInterval = 1f;


	void Start()
	{
		StartCoroutine( ParticleSpawner() );
	}
	
	
	IEnumerator ParticleSpawner()
	{	
		while(true)
		{
			// The pool is looked up by name on every spawn.
			PoolManager.Pools[poolName].Spawn( prefab, transform.position, transform.rotation );
			yield return new WaitForSeconds( spawnInterval );
		}
	}
}
