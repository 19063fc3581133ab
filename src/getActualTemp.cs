using UnityEngine;


public class getActualTemp : MonoBehaviour
{	
	void Start(){
	}
	
	// Update is called once per frame
	void Update (){
	}
}
