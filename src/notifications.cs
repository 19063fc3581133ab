/*
 * Registers the device with a cloud messaging service and sends the received registration id to a
 * web endpoint; results are only printed.
 */
using UnityEngine;
using System.Collections;

public class notifications : MonoBehaviour {
	public string url = "http://push.example/imn/savedeva.php?";
	// Use this for initialization
	void Awake () {
		// Listeners are added in Awake so they exist before Start requests registration.
		SA_Singleton<GoogleCloudMessageService>.instance.addEventListener("cloud_message_service_registration_failed", OnRegFailed);
		SA_Singleton<GoogleCloudMessageService>.instance.addEventListener("cloud_message_service_registration_recived", OnRegstred);
		SA_Singleton<GoogleCloudMessageService>.instance.addEventListener("cloud_message_loaded", OnMessageLoaded);
		

	}

	void Start ()
	{
		SA_Singleton<GoogleCloudMessageService>.instance.RgisterDevice();
	}


	
	private void OnRegFailed() {
		print("Reg Failed GCM Registration failed :(");
	}
	
	private void OnNotificationIdLoaded(int notificationid) {
		print("Loaded App was laucnhed with notification id: " + notificationid);
	}
	
	private void OnRegstred() {
		print("Regstred GCM REG ID received");
		string d = SA_Singleton<GoogleCloudMessageService>.instance.registrationId;
		StartCoroutine(SaveId(d));
		
		
	}

	private void OnMessageLoaded() {
		print("Message Loaded Last GCM Message: " + SA_Singleton<GoogleCloudMessageService>.instance.lastMessage);
		
	}


  IEnumerator SaveId(string dev)
{
	
	// The id is URL-escaped and appended to url, which already ends with the query separator; a
	// null id sends an empty token.
	string post_url = url+"token="+WWW.EscapeURL(dev ?? string.Empty);
		
	WWW www = new WWW(post_url);
	// Yielding the request resumes the coroutine once the download completes.
	yield return www;
	
	
	if (www.error != null) {
		print(www.error);
	} else {
		print("Saved");
	}
}
	
}
