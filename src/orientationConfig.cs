/*
 * Sets the screen orientation at startup and, when autoRoation is off, makes the screen follow the
 * device orientation every frame. With autoRoation on, Awake hands rotation to the operating
 * system for the orientations whose flags are set, and Update does nothing. With it off, Awake
 * locks the screen to portrait, and makeChange maps each device reading to a screen orientation.
 * makeChange keeps isPort, isPortUD, isLandL and isLandR so that exactly one of them is true after
 * any change. It then tells mainMenu.MM and extendFore.EF whether to use the portrait or the
 * landscape layout, so both of those must exist before the first Update.
 */
using UnityEngine;

public class orientationConfig : MonoBehaviour {
	
	public static orientationConfig OC;
	public bool autoRoation = true;
	public bool portrait = false;
	public bool portraitUD = false;
	public bool landscapeL = false;
	public bool landscapeR = false;
	
	public bool isPort = false;
	public bool isPortUD = false;
	public bool isLandR = false;
	public bool isLandL = false;

	public bool isMoving =false;
	public bool isIntro =false;
	
	void Awake()
	{
		OC=this;
		if(autoRoation){
			// The screen is set to LandscapeLeft first and then to AutoRotation. After that, it
			// rotates only to the orientations whose flags are true.
			Screen.orientation = ScreenOrientation.LandscapeLeft;
			Screen.autorotateToPortrait = portrait;
			Screen.autorotateToPortraitUpsideDown = portraitUD;
			Screen.autorotateToLandscapeLeft = landscapeL;
			Screen.autorotateToLandscapeRight = landscapeR;
			Screen.orientation = ScreenOrientation.AutoRotation;
		}
		else{
			Screen.orientation = ScreenOrientation.Portrait;
			isLandR = false;
			isLandL = false;
			isPort = true;
			isPortUD = false;
			isMoving = false;

		}
	}
	// Use this for initialization
	void Start () {
		// The gyroscope reports at most every half second.
		Input.gyro.updateInterval=0.5f;
		
	}
	
	// Update is called once per frame
	void Update () {
		if (autoRoation == false) {
			makeChange();
				}
	}

	void makeChange(){
		// FaceUp, FaceDown and Unknown readings match no screen orientation, so the last one is
		// kept.
		if (Input.deviceOrientation == DeviceOrientation.LandscapeRight){
			// The flag check makes the orientation switch happen once per change, not every frame.
			if (isLandR == false){
				Screen.orientation = ScreenOrientation.LandscapeRight;	
				isLandR = true;
				isLandL = false;
				isPort = false;
				isPortUD = false;
				isMoving =false;
			}
		}
		
		
		else if (Input.deviceOrientation == DeviceOrientation.LandscapeLeft){
			if (isLandL == false){
				Screen.orientation = ScreenOrientation.LandscapeLeft;
				isLandR = false;
				isLandL = true;
				isPort = false;
				isPortUD = false;
				isMoving =false;
			}
		}
		
		
		else if (Input.deviceOrientation == DeviceOrientation.Portrait){
			if (isPort == false){
				Screen.orientation = ScreenOrientation.Portrait;	
				isLandR = false;
				isLandL = false;
				isPort = true;
				isPortUD = false;
				isMoving =false;
			}
		}
		
		
		else if (Input.deviceOrientation == DeviceOrientation.PortraitUpsideDown){
			if (isPortUD == false){
				Screen.orientation = ScreenOrientation.PortraitUpsideDown;
				isLandR = false;
				isLandL = false;
				isPort = false;
				isPortUD = true;
				isMoving =false;
			}
		}
		
		else if (!(Input.deviceOrientation == DeviceOrientation.FaceDown || Input.deviceOrientation == DeviceOrientation.FaceUp || Input.deviceOrientation == DeviceOrientation.Unknown)){
				if (isPort == false){
				Screen.orientation = ScreenOrientation.Portrait;	
				isLandR = false;
				isLandL = false;
				isPort = true;
				isPortUD = false;
				isMoving =false;
			}
			
		}	
		// This runs every frame, not only after a change. While isIntro and isMoving are both
		// false, the menu and footer layouts are set again from the current flags.
		if(isIntro==false && isMoving ==false){
			if(isPort || isPortUD){
				mainMenu.MM.setPort();
				extendFore.EF.setPort();
			}
			else if(isLandL || isLandR){
				mainMenu.MM.setLand();
				extendFore.EF.setLand();
			}	
		}
	}

}
