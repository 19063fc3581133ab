// Stand-in for the Android native plug-in's GoogleCloudMessageService (the plug-in isn't
// available here): registering the device gets a new registration id from the push service;
// the host delivers push messages with Deliver, as the service would.
using UnityEngine;

public class GoogleCloudMessageService : SA_Singleton<GoogleCloudMessageService>
{
	public string registrationId;
	public string lastMessage;

	/// <summary>
	/// The service answers with a new id of 32 random hex digits.
	/// </summary>
	public void RgisterDevice()
	{
		string id = string.Empty;
		for (int i = 0; i < 32; i++) id += Random.Range(0, 16).ToString("x");
		registrationId = id;
		dispatch("cloud_message_service_registration_recived");
	}

	/// <summary>
	/// Called by the host: a push message arrives on the device.
	/// </summary>
	public void Deliver(string message)
	{
		lastMessage = message;
		dispatch("cloud_message_loaded");
	}
}
