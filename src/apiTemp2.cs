/*
 * Reverse-geocodes a latitude and longitude to an address, rewrites that address, and looks up a
 * woeid for it with a Yahoo YQL geo.places query. It then starts a temperature coroutine on either
 * mainMenu or tempSearch. Each stage starts a WWW request and stores a callback, and Update polls
 * both requests every frame, delivering the body or error text once. FindLocation(lon, lat) clears
 * mainMenu.MM.fail, and parse or lookup failures in either stage set it. selPro, chosen in
 * checkname, is the extra value passed to mainMenu's coroutine.
 */
using UnityEngine;
using System.Collections;
using System.Xml;
using System;
using System.Globalization;

public class apiTemp2 : MonoBehaviour {
    public delegate void OnFindLocationHandler(string result);
    public delegate void OnFindWoeidHandler(string result);

    private Vector2 position;
    private string findLocationResponse = string.Empty;
    private string findWoeidResponse = string.Empty;
    private OnFindLocationHandler OnFindLocation;
    private OnFindWoeidHandler OnFindWoeid;

    private WWW locationWWW;
    private WWW woeidWWW;
	
	public string[] pro;
	public string[] pro2;
	string selPro = string.Empty;

	void Start () {
		Input.location.Start();
	}

    void CheckLocationWWW(){
        if(locationWWW != null && locationWWW.isDone){
            findLocationResponse = string.IsNullOrEmpty(locationWWW.error) ? locationWWW.text : locationWWW.error;
            if(OnFindLocation != null){
                OnFindLocation(findLocationResponse);
            }
            findLocationResponse = string.Empty;
            locationWWW = null;
        }
    }

    void CheckWoeidWWW(){
        if(woeidWWW != null && woeidWWW.isDone){
            findWoeidResponse = string.IsNullOrEmpty(woeidWWW.error) ? woeidWWW.text : woeidWWW.error;
            if(OnFindWoeid != null){
                OnFindWoeid(findWoeidResponse);
            }
            findWoeidResponse = string.Empty;
            woeidWWW = null;
        }
    }

    public void FindLocation(float lon, float lat){
		mainMenu.MM.fail = false;
        // This overload takes longitude first but passes latitude first, which matches the
        // three-argument overload and the latlng=lat,lon order in its URL.
        FindLocation(lat, lon, new OnFindLocationHandler(OnFindLocationComplete));
    }

    public void FindWoeid(string city){
        FindWoeid(city, new OnFindWoeidHandler(OnFindWoeidComplete));
    }

    public void FindLocation(float lat, float lon, OnFindLocationHandler callback){
        OnFindLocation = callback;
        locationWWW = new WWW("http://maps.google.com/maps/api/geocode/xml?sensor=false&latlng=" + lat.ToString(CultureInfo.InvariantCulture) + "," + lon.ToString(CultureInfo.InvariantCulture));
    }

    public void FindWoeid(string city, OnFindWoeidHandler callback){
        OnFindWoeid = callback;
        woeidWWW = new WWW("http://query.yahooapis.com/v1/public/yql?q=select%20*%20from%20geo.places%20where%20text%3D%22" + WWW.EscapeURL(city) + "%22&format=xml");
    }

    void OnFindLocationComplete(string result){
        XmlDocument xml = new XmlDocument();
        try{
            xml.LoadXml(result);
        }catch(Exception e){
			mainMenu.MM.fail = true;
            return;
        }

		Debug.Log(findLocationResponse);
        XmlNode node = xml.SelectSingleNode("//geometry/location");
        if(node == null){
            mainMenu.MM.fail = true;
            return;
        }

        try{
			XmlNode node2 = xml.SelectSingleNode("//formatted_address");
			// Commas are dropped and spaces become '+', so "Calle 5, Heredia, Costa Rica" becomes
			// "Calle+5+Heredia+Costa+Rica".
			string citC = node2.InnerText.Replace(",", string.Empty);
			citC = citC.Replace(" ", "+");
			// checkname reads findLocationResponse, which still holds the full reply because
			// CheckLocationWWW clears it only after this callback returns.
			citC = checkname(citC, findLocationResponse);
			print (citC);
            FindWoeid(citC);
        }catch{
			mainMenu.MM.fail = true;
		}
    }
	
	/// <summary>
	/// This only acts on Costa Rica replies. Numeric tokens are removed, so "Calle+5+Heredia" gives
	/// "Calle+Heredia+". Then any pro2 entry found in the text sets selPro from the same index of
	/// pro, and the last match wins. With no pro2 match, pro names found in the full reply pick the
	/// index instead, and that pro2 entry is appended. If neither matches, pro2[0] is appended and
	/// selPro keeps its old value. Other replies are returned unchanged.
	/// </summary>
	string checkname(string c, string flr){
		print (c);
		if (flr.Contains("Costa Rica") || flr.Contains("Costa_Rica")){
			string[] spl = c.Split ("+"[0]);
			string s = string.Empty;
			int j;
			
			foreach (string a in spl){
				if (int.TryParse(a, out j)){
					s += ""; 
				}else {
					s += a + "+";
				}
			}
			c = s;
			print (c);
			bool has = false;
			int ind = 0;
			for (int i = 0; i < pro2.Length; i++){
				if (c.Contains(pro2[i])){
					selPro = pro[i];
					print ("Has");
					has = true;
					ind = i;
				}
			}
			if (!has){
				for (int j2 = 0; j2 < pro.Length; j2++){
					if (flr.Contains(pro[j2])){
						selPro = pro[j2];
						print (j2);
						ind = j2;
					}
				}
				c = c + "+" + pro2[ind];
				return c;
			}else{
				return c;
			}
		}else{
			return c;
		}
		
		
	}
	
	IEnumerator getT(string w){
		string post_url = "http://weather-data.example/gettemp2.php?woeid=" + w + "&grados=c";
		WWW www = new WWW(post_url);
		yield return www;
		
		if(www.error != null){
			print ("There was an error posting the high score: " + www.error);
		} else {
			string[] all = www.text.Split("|"[0]);
			print (www.text);
		}
	}

    void OnFindWoeidComplete(string result){
        XmlDocument xml = new XmlDocument();
        try{
            xml.LoadXml(result);
        }catch(Exception e){
			mainMenu.MM.fail = true;
            return;
        }

        try{
			print (xml.GetElementsByTagName("woeid")[0].InnerText);
			// Only the first woeid element is used. If there is none, the throw lands in the catch
			// and sets the failure flag.
			string a = xml.GetElementsByTagName("woeid")[0].InnerText;
			// tempSearch's visibility picks where the result goes: its own getT while its screen
			// shows, otherwise mainMenu's getT with selPro. Both run as coroutines on this
			// component.
			if (!tempSearch.TS.showS){
				print ("holi");
				StartCoroutine(mainMenu.MM.getT(a, selPro));
			}else{
				StartCoroutine(tempSearch.TS.getT(a));
			}
        }catch{
			mainMenu.MM.fail = true;
		}
    }

    // Update is called once per frame
    void Update () {
        CheckLocationWWW();
        CheckWoeidWWW();
    }
}
