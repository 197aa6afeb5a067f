/*
 * Tests scene scripts (a tweened wanderer and a movement script) and the pool samples, each test
 * starting from the empty scene with a camera that Scene.New builds in the test class constructor.
 * Time moves only through Host.Step and Host.Run, so every timing assertion is measured in
 * simulated seconds. The pool tests make SpawnPool components whose poolName matches their object
 * name, and they check spawns and delegates by reading console output captured with Scene.Log.
 */
using PathologicalGames;
using UnityEngine;
using Xunit;

public class SceneScriptTests
{
	public SceneScriptTests () { Scene.New (); }

	[Fact]
	public void WanderingObjectMovesBetweenItsPlacesAndSwings ()
	{
		var places = new[] { new Vector3 (5, 0, 0), new Vector3 (0, 5, 0) };
		var t = Scene.Add<JMFObjTweening> ("Cloud");
		t.hasPlaces = true;
		t.places = places;
		t.randomizeMoveTime = false;
		t.moveTime = 1f;
		t.hasRotate = true;
		t.rotatingFrom = -10;
		t.rotatingTo = 10;
		t.rotateTime = 0.5f;
		// One frame lets the component start before time runs; with randomizing off and moveTime
		// 1, after 1 s the object must sit exactly on one of its places.
		Host.Step ();
		Host.Run (1f);
		var at = t.transform.localPosition;
		Assert.Contains (places, p => p == at);
		// After 2 more seconds with rotateTime 0.5, the z angle must lie inside the from/to range
		// and must not be zero.
		Host.Run (2f);
		var z = t.transform.eulerAngles.z;
		Assert.True (z >= -10 && z <= 10);
		Assert.NotEqual (0f, z);
	}

	[Fact]
	public void MovementScriptReplaysFromTheOriginOnEachEnable ()
	{
		var parent = new GameObject ("Rail");
		parent.transform.position = new Vector3 (1, 1, 0);
		var go = new GameObject ("Shuriken");
		go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3 (9, 9, 0);
		// The object stays inactive while the component is added and set up, so it is first
		// enabled only once direction and speed are in place.
		go.SetActive (false);
		var m = go.AddComponent<MovementScript> ();
		m.direction = new Vector3 (4, 0, 0);
		m.speed = 1f;
		go.SetActive (true);
		Host.Run (0.5f);
		// The parent sits at x 1, so world x from 1.5 to 4.5 means the start of local (9, 9, 0)
		// was dropped and the object is part way to its end.
		Assert.InRange (go.transform.position.x, 1.5f, 4.5f);
		Host.Run (0.6f);
		// At 1.1 s in total it has stopped at the parent (1, 1, 0) plus the direction (4, 0, 0),
		// which is (5, 1, 0).
		Assert.True (go.transform.position == new Vector3 (5, 1, 0));
		go.SetActive (false);
		go.SetActive (true);
		// Disabling and enabling again puts it back at the local origin.
		Assert.True (go.transform.localPosition == Vector3.zero);
	}
}

public class PoolSampleTests
{
	public PoolSampleTests () { Scene.New (); }

	static SpawnPool Pool (string name)
	{
		var pool = Scene.Add<SpawnPool> (name);
		pool.poolName = name;
		return pool;
	}

	[Fact]
	public void OnCreatedDelegateRunsWhenItsPoolIsCreated ()
	{
		// The listener is added before the pool, so it is already present when the pool is
		// created.
		var log = Scene.Log (() => {
			Scene.Add<OnCreatedDelegateExample> ("Listener");
			Pool ("Audio");
		});
		Assert.Contains ("Delegate ran for pool Audio", log);
	}

	[Fact]
	public void SpawnedInstancesHearOnSpawnedAndOnDespawned ()
	{
		var pool = Pool ("Things");
		var prefab = Host.NewPrefab ("Coin");
		prefab.AddComponent<OnSpawnedExample> ();
		var log = Scene.Log (() => {
			// The despawn has a 1 s delay, so running 1.1 s gets past it. The pattern 'Coin[^']*'
			// accepts any suffix on the instance name.
			pool.Despawn (pool.Spawn (prefab.transform, Vector3.one, Quaternion.identity), 1f);
			Host.Run (1.1f);
		});
		Assert.Matches ("OnSpawned running for 'Coin[^']*' in pool 'Things'", log);
		Assert.Matches ("OnDespawned unning for 'Coin[^']*' in pool 'Things'", log);
	}

	[Fact]
	public void AudioSpawnerSpawnsWithARandomPitchEachInterval ()
	{
		var prefab = Host.NewPrefab ("Clang").AddComponent<AudioSource> ();
		var go = new GameObject ("Audio");
		// Inactive, so the pool name and the spawner's prefab are set before either component is
		// enabled.
		go.SetActive (false);
		go.AddComponent<SpawnPool> ().poolName = "Audio";
		var spawner = go.AddComponent<ReallySimpleAudioSpawner> ();
		spawner.prefab = prefab;
		go.SetActive (true);
		// After 4.5 s there must be exactly three sounds, each with a pitch from 0.7 to 1.4.
		Host.Run (4.5f);
		var sounds = go.GetComponentsInChildren<AudioSource> ();
		Assert.Equal (3, sounds.Length);
		Assert.All (sounds, s => Assert.InRange (s.pitch, 0.7f, 1.4f));
	}

	[Fact]
	public void ParticleSpawnersKeepSpawningFromTheNamedPool ()
	{
		var pool = Pool ("Particles");
		var prefab = Host.NewPrefab ("Sparks").AddComponent<ParticleSystem> ();
		var simple = Scene.Add<ReallySimpleParticleSpawner> ("Simple");
		simple.poolName = "Particles";
		simple.prefab = prefab;
		simple.spawnInterval = 1f;
		// A 1 s interval over 2.5 s gives three systems, which fits spawns at 0, 1 and 2 s.
		Host.Run (2.5f);
		Assert.Equal (3, pool.GetComponentsInChildren<ParticleSystem> ().Length);

		var waiting = new GameObject ("Waiting");
		waiting.SetActive (false);
		var test = waiting.AddComponent<ParticleWaitTest> ();
		test.particlesPoolName = "Particles";
		test.particleSystemPrefab = prefab;
		// Disabling the simple spawner and stopping its coroutines means later counts come only
		// from the wait test. Passing true also counts inactive instances.
		simple.enabled = false;
		simple.StopAllCoroutines ();
		int before = pool.GetComponentsInChildren<ParticleSystem> (true).Length;
		waiting.SetActive (true);
		Host.Run (0.3f);
		Assert.True (pool.GetComponentsInChildren<ParticleSystem> (true).Length == before + 1);
		Host.Run (3.2f);
		// One more must appear within 0.3 s, and at least one more after that by 3.5 s.
		Assert.True (pool.GetComponentsInChildren<ParticleSystem> (true).Length >= before + 2);
	}
}
