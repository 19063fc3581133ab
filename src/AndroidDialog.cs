/*
 * Asks AN_PoupsProxy to show a two-button dialog and turns the button-index string it gets back
 * into an AndroidDialogResult. Create hosts the component on a new GameObject and calls init; the
 * callback notifies OnComplete, dispatches "complete", then destroys the host.
 */
using UnityEngine;
using System;

public class AndroidDialog : BaseAndroidPopup {


	public string         yes;
	public string         no;

	/// <summary>
	/// Starts as an empty delegate so it can be invoked without subscribers.
	/// </summary>
	public Action<AndroidDialogResult> OnComplete = delegate {};
	//--------------------------------------
	// INITIALIZE
	//--------------------------------------

	public static AndroidDialog Create(string title, string message) {
		return Create(title, message, "Yes", "No");
	}

	
	public static AndroidDialog Create(string title, string message, string yes, string no) {
		AndroidDialog popup = new GameObject("AndroidPopUp").AddComponent<AndroidDialog>();
		
		popup.title 	= title;
		popup.message 	= message;
		popup.yes 	    = yes;
		popup.no   	    = no;
		
		
		popup.init();
		return popup;
	}
	
	public void init() {
		AN_PoupsProxy.showDialog(title, message,yes,no);
	}
	
	
	
	private static Action<AndroidDialogResult> lm;
	
	
	public void onPopUpCallBack(string buttonIndex) {
		// "0" maps to YES and "1" to NO; other numbers notify nobody but still destroy the object.
		int ind = Convert.ToInt16(buttonIndex);
		switch(ind) {
			case 0:
				OnComplete(AndroidDialogResult.YES);
				dispatch("complete", AndroidDialogResult.YES);
				break;
					
			case 1:
			    OnComplete(AndroidDialogResult.NO);
				dispatch("complete", AndroidDialogResult.NO);
				
			break;
		}
		
		GameObject.Destroy(gameObject);
	}
	
	
}
