/*
 * Fires a projectile on the space key or while the touch button is held, at most once per half
 * second while ammo remains.
 */
using UnityEngine;

public class weapon : MonoBehaviour {
	
	public static weapon W;
	public Rigidbody projectile;
	public float initialSpeed = 40;
	private float reloadTime = 0.5f;
	public int ammoCount = 20;
	/// <summary>
	/// Starting at -10 allows an immediate shot; after a shot at 3.0 s the next fires after 3.5 s.
	/// </summary>
	private float lastShot = - 10.0f;
	public touchButtons s;
	private Transform Pod;
	
	private Rigidbody instantiatedProjectile;

	void Awake(){
		W = this;
	}

	void Start () {
		Pod = this.transform;
	}
	
	void Update () {
		if(Input.GetKeyDown(KeyCode.Space) || s.pressed){
			Fire();
		}
	}
	
	private void Fire(){

		if(Time.time > reloadTime+lastShot && ammoCount>0){
			
			instantiatedProjectile  = Instantiate(projectile,Pod.position ,transform.rotation) as Rigidbody;

			instantiatedProjectile.velocity = Pod.TransformDirection(new Vector3(0,0,initialSpeed));
			lastShot = Time.time;
			ammoCount--;
		}
	}
}
