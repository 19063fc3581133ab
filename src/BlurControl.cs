/*
 * Lets the user raise or lower the material's blur size by holding Up or Down, keeps it between 0
 * and 20, and shows the current value on screen.
 */
using UnityEngine;

public class BlurControl : MonoBehaviour {

	private float value;
	void Start()
	{
		value = 0.0f;
		renderer.material.SetFloat ("_blurSizeXY", value);
	}

	void Update()
	{
		if(Input.GetButton("Up")) {
			// Grows one unit per second held, frame-rate independent.
			value += Time.deltaTime;
			if(value > 20.0f)
				value = 20.0f;
			renderer.material.SetFloat("_blurSizeXY", value);
		}
		else if (Input.GetButton("Down")) {
			value = (value - Time.deltaTime)%20.0f;
			if(value < 0.0f)   
				value = 0.0f;
			renderer.material.SetFloat("_blurSizeXY", value);
		}
	}
	void OnGUI () 
	{
		GUI.TextArea (new Rect (10, 10, 200, 50), "Press the 'Up' and 'Down' arrows " 
		              + "\nto interact with the blur plane"
		              + "\nCurrent value: " + value);
 	}
}
