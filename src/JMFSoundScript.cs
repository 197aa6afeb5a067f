using UnityEngine;

/// <summary>
/// One sound effect: its clip, played through its AudioSource while sound effects are on.
/// </summary>
[System.Serializable]
public class SoundFx
{
	public AudioSource source;
	public AudioClip clip;

	public void play ()
	{
		if (source == null || !Player1.getFXValue ()) return;
		if (clip != null) source.PlayOneShot (clip);
		else source.Play ();
	}
}

/// <summary>The battle's sound effects (GameManager.audioScript).</summary>
public class JMFSoundScript : MonoBehaviour
{
	public SoundFx badMoveSoundFx = new SoundFx ();
	public SoundFx convertingSpecialFx = new SoundFx ();
	public SoundFx bombSoundFx = new SoundFx ();
	public SoundFx defendedAttackFx = new SoundFx ();
	public SoundFx bossMoveFx = new SoundFx ();
	public SoundFx bossActFx = new SoundFx ();
	public SoundFx bossGotHitFx = new SoundFx ();
	public SoundFx bossDieFx = new SoundFx ();
	public SoundFx enemyMoveFx = new SoundFx ();
	public SoundFx enemyActFx = new SoundFx ();
	public SoundFx enemyGotHitFx = new SoundFx ();
	public SoundFx enemyDieFx = new SoundFx ();
}
