/*
 * Controls the player character: it draws a life bar picked by remaining lives, and on touching
 * tagged pickups disables movement, plays the grab animation to its end, then applies the effect.
 * Good items report to NGameController, bad items and enemy grabs cost a life, and take items add
 * ammo through the weapon singleton.
 */
using UnityEngine;
using System.Collections;

public class NimbusController : MonoBehaviour {

	public static NimbusController NC;
	public Animation nimbus;

	public Texture2D[] lifeBar;
	public Texture2D[] lifeBarI;
	/// <summary>
	/// Used directly as the lifeBar index, so each array needs at least four textures for lives 3
	/// down to 0.
	/// </summary>
	int life = 3;
	string idioma;

	void Awake(){
		NC = this;
	}

	// Use this for initialization
	void Start () {
		idioma = PlayerPrefs.GetString("idioma");
		if(idioma!="es"){
			lifeBar = lifeBarI;
		}
		nimbus.wrapMode = WrapMode.Loop;
		nimbus.CrossFade("idle");
	}
	
	void OnGUI () {
		GUI.DrawTexture(new Rect(Screen.width/1.55f,Screen.height/25,Screen.width/3.02f,Screen.height/14.76f),lifeBar[life]);
	}

	/// <summary>
	/// Running as a coroutine lets each branch wait on the animation; the item is destroyed only
	/// after the grab ends.
	/// </summary>
	IEnumerator OnTriggerEnter(Collider other){
		if(other.tag == "good"){
			GetComponent<ThirdPersonController>().enabled = false;
			nimbus.wrapMode = WrapMode.Once;
			nimbus.CrossFade("grab");
			while(nimbus.IsPlaying("grab")){
				yield return 0;
			}
			NGameController.NGC.takeGood();
			Destroy(other.gameObject);

			nimbus.wrapMode = WrapMode.Loop;
			nimbus.CrossFade("idle");
			GetComponent<ThirdPersonController>().enabled = true;
		}

		if(other.tag == "bad"){
			GetComponent<ThirdPersonController>().enabled = false;
			nimbus.wrapMode = WrapMode.Once;
			nimbus.CrossFade("grab");
			while(nimbus.IsPlaying("grab")){
				yield return 0;
			}
			Destroy(other.gameObject);


			nimbus.wrapMode = WrapMode.Loop;
			nimbus.CrossFade("idle");
			GetComponent<ThirdPersonController>().enabled = true;
			lessLife();
		}

		if(other.tag == "take"){
			// Ammo is added at contact, before the animation, unlike the other items.
			weapon.W.ammoCount+=2;
			GetComponent<ThirdPersonController>().enabled = false;
			nimbus.wrapMode = WrapMode.Once;
			nimbus.CrossFade("grab");
			while(nimbus.IsPlaying("grab")){
				yield return 0;
			}
			Destroy(other.gameObject);


			nimbus.wrapMode = WrapMode.Loop;
			nimbus.CrossFade("idle");
			GetComponent<ThirdPersonController>().enabled = true;
		}
	}

	public void lessLife(){
		life--;
		if(life==0){
			NGameController.NGC.loose();
		
		}
	}

	public void desNimbus(){
		GetComponent<ThirdPersonController>().enabled = false;
	}
}
