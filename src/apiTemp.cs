/*
 * Forward-geocodes a typed place name through the Google geocoding XML service and, when the reply
 * holds a parsable latitude and longitude, passes the search text on to apiTemp2.FindWoeid.
 * FindLocation starts a WWW request and stores the callback. Update polls that request every
 * frame, and CheckLocationWWW hands over the body or the error text once, then drops the request.
 * The one-argument FindLocation wires in OnFindLocationComplete and keeps a '+'-joined copy of the
 * search in res for the follow-up lookup.
 */
using UnityEngine;
using System.Xml;
using System;
using System.Globalization;

public class apiTemp : MonoBehaviour {
	public delegate void OnFindLocationHandler(string result);
	
	private Vector2 position;
	private string findLocationResponse = string.Empty;
	private OnFindLocationHandler OnFindLocation;
	public apiTemp2 api;
	
    private WWW locationWWW;
	public string res = string.Empty;
	
	
    void CheckLocationWWW(){
        if(locationWWW != null && locationWWW.isDone){
            findLocationResponse = string.IsNullOrEmpty(locationWWW.error) ? locationWWW.text : locationWWW.error;
            if(OnFindLocation != null){
                OnFindLocation(findLocationResponse);
            }
            // The field is cleared only after the callback returns, so OnFindLocationComplete can
            // still read the reply through it.
            findLocationResponse = string.Empty;
            locationWWW = null;
        }
    }
	
    public void FindLocation(string search, OnFindLocationHandler callback){
        OnFindLocation = callback;
        // A new call replaces any pending request and callback. The text is escaped, spaces as '+'.
        locationWWW = new WWW("http://maps.google.com/maps/api/geocode/xml?sensor=false&address="+WWW.EscapeURL(search));
    }
	
	public void FindLocation(string search){
		res = search.Replace(" ", "+");
		FindLocation(search, new OnFindLocationHandler(OnFindLocationComplete));
	}
	
    void OnFindLocationComplete(string result){
		Debug.Log(findLocationResponse);
        XmlDocument xml = new XmlDocument();

        try{
            xml.LoadXml(result);
        }catch(Exception e){
            return;
        }

        XmlNode node = xml.SelectSingleNode("//geometry/location");
        if(node == null){
            return;
        }

        try{
            XmlNode lngNode = node.SelectSingleNode("lng");
            XmlNode latNode = node.SelectSingleNode("lat");
            if(lngNode == null || latNode == null){
                return;
            }
            // Both coordinates must parse before the woeid lookup starts. A parse failure throws
            // into the empty catch and ends the chain with no signal.
            float lon = float.Parse(lngNode.InnerText, CultureInfo.InvariantCulture);
            float lat = float.Parse(latNode.InnerText, CultureInfo.InvariantCulture);
			
			api.FindWoeid(res);
            position = new Vector2(lon,lat);
			
        }catch{}
    }
	
	// Update is called once per frame
	void Update () {
		CheckLocationWWW();
	}
}
