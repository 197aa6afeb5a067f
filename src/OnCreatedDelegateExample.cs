/*
 * Registers RunMe with the "Audio" pool, so that pool's name is logged once it is created.
 */
using UnityEngine;
using PathologicalGames;	// PoolManager, SpawnPool

public class OnCreatedDelegateExample : MonoBehaviour 
{
	void Awake()
	{
		PoolManager.Pools.AddOnCreatedDelegate("Audio", RunMe);
	}
	
	public void RunMe( SpawnPool pool )
	{
		Debug.Log("Delegate ran for pool " + pool.poolName );
	}
}
