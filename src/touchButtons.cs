using UnityEngine;

public class touchButtons : MonoBehaviour {

	public bool pressed;

	void Update () {
		// Only the last touch decides pressed, so an earlier touch on the button can be
		// overwritten.
		for(int i=0;i<Input.touchCount;i++){
			Touch t = Input.touches[i];
			if(t.phase == TouchPhase.Stationary && guiTexture.HitTest((t.position))){
				pressed = true;
			}else{
				pressed = false;
			}
		}
	}
}
