using UnityEngine;

public class getTM : MonoBehaviour {
	public TextMesh t;
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Replaces the text shown on the assigned TextMesh.
	/// </summary>
	public void setText(string te){
		t.text = te;
	}
}
