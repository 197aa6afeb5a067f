using System.Collections;
using UnityEngine;
using PathologicalGames;	// PoolManager, SpawnPool

public class ReallySimpleAudioSpawner : MonoBehaviour 
{
	public AudioSource prefab;
	public float spawnInterval = 2f;
	SpawnPool pool;
	
	
	/// <summary>
	/// Needs a SpawnPool on this same GameObject; pool is null otherwise.
	/// </summary>
	void Start()
	{
		// Get a reference to the SpawnPool component. We do this because
		// poolers here is prepared as a component.
		pool = GetComponent<SpawnPool>();
		
		StartCoroutine( Spawner() );
	}
	

	IEnumerator Spawner()
	{
		// Spawns at once, then every spawnInterval; nothing here despawns the instances.
		while(true)
		{
			// Note that "prefab" could be easily exchanged to read from an array.
			AudioSource inst = pool.Spawn( prefab, transform.position, transform.rotation );

			// Simulate spawning with a random pitch.
			inst.pitch = Random.Range( 0.7f, 1.4f );
		
			// Wait for seconds. We could use delta timing too
			yield return new WaitForSeconds( spawnInterval );
		}
	}
}
