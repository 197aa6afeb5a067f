using UnityEngine;
using PathologicalGames;	// PoolManager, SpawnPool


/// <summary>
/// This is an example of OnSpawned from the documentation: http://poolmanager2.pathfindergames.com/doku.php?id=listeners:onspawned.
/// Just add to a GameObject in the inspector to run it on that object. Try this with different kinds of GameObjects.
/// </summary>
public class OnSpawnedExample : MonoBehaviour
{
	/// <summary>
	/// PoolManager calls OnSpawned and OnDespawned by name on a pooled instance, so add this to a
	/// pooled prefab.
	/// </summary>
	void OnSpawned( SpawnPool pool )
	{
		Debug.Log( string.Format("OnSpawnedExample | OnSpawned running for '{0}' in pool '{1}'.", name, pool.poolName ));
	}
	
	void OnDespawned( SpawnPool pool )
	{
		Debug.Log( string.Format("OnSpawnedExample | OnDespawned unning for '{0}' in pool '{1}'.", name, pool.poolName ));
	}
}
