/*
 * Animates its object with LeanTween through endless coroutines started in Start. With hasRotate
 * set, it swings the Z rotation back and forth between two angles. With hasPlaces set, it moves to
 * a randomly chosen local position, waits for the move to finish plus a random pause, and repeats.
 * The two loops run independently and can both be active.
 */
using UnityEngine;
using System.Collections;

public class JMFObjTweening : MonoBehaviour {

	public float moveTime = 1f;
	public bool randomizeMoveTime = true;
	public float minRandomMoveTime = 0.5f;
	public bool hasPlaces = false;
	public Vector3[] places;
	private float currentTime = 0f;
	
	public bool hasRotate = false;
	public float rotatingTo;
	public float rotatingFrom;
	public float rotateTime;
	
	// Use this for initialization
	void Start () {

		if(hasRotate){
			StartCoroutine(rotateObj());
		}
		if(hasPlaces){
			StartCoroutine(moveToPlaces());
		}
	}

	IEnumerator rotateObj(){
		// The random delay of 0 to 1 second keeps several copies from swinging in step.
		yield return new WaitForSeconds(Random.Range(0,1f));//GIVES A BIT MORE REALISM
		
		while(true){		
			LeanTween.rotateZ(gameObject, rotatingFrom, rotateTime);
			
			// Waiting the full tween time lets each swing finish before the next one starts.
			yield return new WaitForSeconds(rotateTime);
			
			LeanTween.rotateZ(gameObject, rotatingTo, rotateTime);
			
			yield return new WaitForSeconds(rotateTime);
		}
	}

	IEnumerator moveToPlaces(){
		while(true){
		
			//randomize the time given to move
			if(randomizeMoveTime)
				currentTime = Random.Range(minRandomMoveTime,moveTime);
			else
				currentTime = moveTime;
			
			// The integer Random.Range excludes its upper bound, so any index of places can be
			// picked, including the current one; places must be non-empty when hasPlaces is set.
			LeanTween.moveLocal(gameObject, places[Random.Range(0,places.Length)], currentTime);
			
			//wait until reached base plus a random chance of stalling
			yield return new WaitForSeconds(currentTime);
			yield return new WaitForSeconds(Random.Range(0,1.5f));
		}
	}
}
