using System.Collections;
using UnityEngine;
using PathologicalGames;	// PoolManager, SpawnPool

public class ParticleWaitTest : MonoBehaviour 
{
	public string particlesPoolName;
	public ParticleSystem particleSystemPrefab;
	public float spawnInterval = 0.25f;


	IEnumerator Start()
	{
		var particlesPool = PoolManager.Pools[particlesPoolName];
		var prefab = particleSystemPrefab;
		// Every spawn uses the prefab's own position and rotation, not this object's.
		var prefabXform = particleSystemPrefab.transform.position;
		var prefabRot = particleSystemPrefab.transform.rotation;

		while(true)
		{
			// Each pass spawns an emitter and waits until its particles finish. It then spawns one
			// that despawns after 2 seconds, and another that is left in place.
			yield return new WaitForSeconds( spawnInterval );

			// Create an instance
			var emitter = particlesPool.Spawn(prefab, prefabXform, prefabRot);
			
			// Keep this instance alive as long as the particles are
			while( emitter.IsAlive(true) )
			{
				yield return new WaitForSeconds(3);	// WARNING: Can oversleep in some rare condtions
			}		


		#region Option 2

			var inst = particlesPool.Spawn(prefab, prefabXform, prefabRot);

			particlesPool.Despawn( inst.transform, 2);

			yield return new WaitForSeconds(2);

			particlesPool.Spawn(prefab, prefabXform, prefabRot);

		#endregion

		}
	}
}
