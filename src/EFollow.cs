/*
 * Drives an enemy that chases the tagged player inside a distance band, grabs it at close range to
 * cost a life through NimbusController, flashes its face while chasing, and dies after enough
 * lightning hits. FixedUpdate picks the behaviour from the distance, and the coroutines share
 * attack and isDie to gate repeats.
 */
using UnityEngine;
using System.Collections;

public class EFollow : MonoBehaviour {

	public static EFollow EF;
	private Transform player;
	public float smooth = 2;
	public float distance = 10;
	private Vector3 offset;
	public bool attack = true;
	public Animation anim;
	private bool isDie;

	public int energy = 1;

	public Texture2D[] faceTexture;
	public GameObject body;

	public bool moving;

	void Awake(){
		EF = this;
	}

	// Use this for initialization
	void Start () {
		StartCoroutine(changeFace());
	}

	void FixedUpdate () {
		if(!player && GameObject.FindWithTag("Player")){
			player = GameObject.FindWithTag("Player").transform;
		}
		if(player && !isDie){
			offset = transform.position - player.position;
			// With distance 10 the enemy follows between 4 and 10 units away and grabs below 4;
			// exactly 4 falls to the last branch and stops moving.
			if(offset.magnitude < distance && attack && offset.magnitude > distance - 6f){
				moving = true;
				transform.position = Vector3.Lerp(transform.position, player.position, Time.deltaTime * smooth);
				transform.LookAt(player);
			}else if (offset.magnitude < distance - 6f && attack){
				transform.LookAt(player);
				StartCoroutine(rob());
				// wait clears attack before its first yield, so later physics steps skip both
				// branches and only one grab starts per 5-second cooldown.
				StartCoroutine(wait());
			}else{
				moving = false;
			}
		}
	}

	IEnumerator changeFace(){
		while(true){
			// Needs at least two face textures; while moving it swaps them every 0.2 seconds,
			// otherwise it rechecks each frame.
			body.renderer.material.mainTexture = faceTexture[0];
			if(moving){
				yield return new WaitForSeconds(0.2f);
				body.renderer.material.mainTexture = faceTexture[1];
				yield return new WaitForSeconds(0.2f);
			}else{
				yield return 0;
			}

		}
	}

	void OnCollisionEnter(Collision other){
		if(other.gameObject.tag == "Player"){
			StartCoroutine(rob());
		}
	}

	void OnTriggerEnter(Collider other){
		if(other.tag == "rayo" && !isDie){
			energy--;
			if(energy <=0){
				StartCoroutine(waitDead());
			}
		}
	}

	IEnumerator waitDead(){
		// Set before the delay so chasing and further hits stop during the 0.1 seconds.
		isDie = true;
		yield return new WaitForSeconds(0.1f);
		Destroy(gameObject);
	}

	IEnumerator rob(){
		anim.wrapMode = WrapMode.Once;
		anim.CrossFade("grab");
		while(anim.IsPlaying("grab")){
			yield return 0;
		}
		NimbusController.NC.lessLife();
		anim.wrapMode =WrapMode.Loop;
		anim.CrossFade("idle");	
	}

	IEnumerator wait(){
		attack = false;
		yield return new WaitForSeconds(5);
		attack = true;
	}

	void OnDrawGizmosSelected(){
		Gizmos.color = Color.red;
		Gizmos.DrawWireSphere(transform.position,distance);
		Gizmos.color = Color.yellow;
		Gizmos.DrawWireSphere(transform.position,distance-6);
	}
}
