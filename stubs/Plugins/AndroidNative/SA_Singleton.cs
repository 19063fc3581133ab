// Stand-in for the Android native plug-in's SA_Singleton (the plug-in isn't available here): the
// live instance of T, made on a new GameObject when there is none.
using UnityEngine;

public class SA_Singleton<T> : EventDispatcher where T : MonoBehaviour
{
	private static T _instance;

	public static T instance
	{
		get
		{
			if (_instance == null) _instance = Object.FindObjectOfType(typeof(T)) as T;
			if (_instance == null) _instance = new GameObject(typeof(T).Name).AddComponent<T>();
			return _instance;
		}
	}
}
