/*
 * Ten seconds after start, saves a screenshot at four times resolution one folder above the data
 * path.
 */
using UnityEngine;
using System.Collections;


public class magnifyingGlass : MonoBehaviour
{
	public Texture2D screenShot;
	
	IEnumerator Start(){
		yield return new WaitForSeconds(10f);
		print("ready");
		Application.CaptureScreenshot(Application.dataPath + "/../Screenshot.png", 4);
	}
	
	void OnGUI(){
    }
}
