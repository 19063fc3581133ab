using UnityEngine;

public class touchButtons : MonoBehaviour {

	public bool pressed;

	void Update () {
		// The first touch resting on the button sets pressed and ends the search, so a later touch
		// elsewhere does not clear it.
		for(int i=0;i<Input.touchCount;i++){
			Touch t = Input.touches[i];
			if(t.phase == TouchPhase.Stationary && guiTexture.HitTest(t.position)){
				pressed = true;
				break;
			}else{
				pressed = false;
			}
		}
	}
}
