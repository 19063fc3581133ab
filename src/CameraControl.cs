using UnityEngine;

public class CameraControl : MonoBehaviour {
	private Transform camPos;
	private float smooth = 3;

	// Use this for initialization
	void Start () {
		// Throws if no object named "CamPos" exists when this starts.
		camPos = GameObject.Find("CamPos").transform; 
	}
	
	// Update is called once per frame
	void Update () {
		if(camPos){
			// Lerp by deltaTime times smooth eases toward the target; at 60 fps each frame closes
			// about 5% of the gap.
			transform.position = Vector3.Lerp(transform.position, camPos.position, Time.deltaTime * smooth);
			transform.rotation = Quaternion.Lerp(transform.rotation, camPos.rotation, Time.deltaTime * smooth);
		}
	}
}
