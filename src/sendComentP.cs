using UnityEngine;
using System.Collections;
using System.Globalization;

/// <summary>
/// Lets the user post a weather report with one of the icons at the last GPS fix, then reloads
/// every report marker.
/// </summary>
public class sendComentP : MonoBehaviour {
	public OnlineMaps OM;
	public OnlineMapsTextureControl OMTC;
	
	private bool show =false;
	public Texture2D[] icons;
	public GameObject[] icons3; 
	private string comentI;
	public getComentsPos GCP;
	private Vector2 scrollpos = Vector2.zero;
	
	private string url = "http://reports.example/weather/addcomentp.php?";

	// Use this for initialization
	void Start () {
		// Location starts here so lastData can hold a fix by the time a report is sent; before a
		// fix it is still zero, and no report is sent.
		Input.location.Start();
	}
	
	void OnGUI(){
		GUI.depth = -1;
		if(show){
			coment ();
		}
		
		
		
	}
	void coment(){
		
		// Icons are placed in four rows by index; any index above 9 is neither drawn nor
		// clickable.
		for(int i = 0;i< icons.Length; i++){
			
			if(i ==0 || i==1 || i ==2 ){
				
				if (GUI.Button(
					new Rect (Screen.width/1.38f + (Screen.width/12*(i)),Screen.height/2.1f,
					          Screen.width/20.64f,Screen.height/12.9f),string.Empty,new GUIStyle())){
					comentI = string.Empty;
					// The same index i is sent as the icon id, so icons must keep their order to
					// match the server.
					StartCoroutine(addComent(comentI,i,Input.location.lastData.longitude,Input.location.lastData.latitude,generateCode()));
					
				}
				else{
					GUI.DrawTexture(new Rect(Screen.width/1.38f + (Screen.width/12*(i)),Screen.height/2.1f,
					                         Screen.width/20.64f,Screen.height/12.9f),icons[i]);
					
				}
			}else if(i ==3 || i==4){
				if (GUI.Button(
					new Rect (Screen.width/9 + (Screen.width/12*(i+5)),Screen.height/1.77f,
					          Screen.width/20.64f,Screen.height/12.9f),string.Empty,new GUIStyle())){
					comentI = string.Empty;

					StartCoroutine(addComent(comentI,i,Input.location.lastData.longitude,Input.location.lastData.latitude,generateCode()));

					
				}
				else{
					GUI.DrawTexture(new Rect(Screen.width/9 + (Screen.width/12*(i+5)),Screen.height/1.77f,
					                         Screen.width/20.64f,Screen.height/12.9f),icons[i]);
					
				}
				
			}
			else if(i==5 || i ==6 || i==7){
				if (GUI.Button(
					new Rect (Screen.width/1.38f + (Screen.width/12*(i-5)),Screen.height/1.5f,
					          Screen.width/20.64f,Screen.height/12.9f),string.Empty,new GUIStyle())){
					comentI = string.Empty;

					StartCoroutine(addComent(comentI,i,Input.location.lastData.longitude,Input.location.lastData.latitude,generateCode()));

					
				}
				else{
					GUI.DrawTexture(new Rect(Screen.width/1.38f + (Screen.width/12*(i-5)),Screen.height/1.5f,
					                         Screen.width/20.64f,Screen.height/12.9f),icons[i]);
					
				}
			}
			
			else if(i==8 || i==9){
				if (GUI.Button(
					new Rect (Screen.width/9 + (Screen.width/12*(i)),Screen.height/1.3f,
					          Screen.width/20.64f,Screen.height/12.9f),string.Empty,new GUIStyle())){
					comentI = string.Empty;

					
					StartCoroutine(addComent(comentI,i,Input.location.lastData.longitude,Input.location.lastData.latitude,generateCode()));

					
				}
				else{
					GUI.DrawTexture(new Rect(Screen.width/9 + (Screen.width/12*(i)),Screen.height/1.3f,
					                         Screen.width/20.64f,Screen.height/12.9f),icons[i]);
					
				}
			}
			
		}
		
	}
	public void startShow( bool c){
		show = c;
		
		
	}
	
	
	IEnumerator addComent(string com, int i, double lon, double lat,string code){
		
		// A zero longitude or latitude means no fix yet (as mainMenu reads it): nothing is posted
		// and the icons stay open.
		if (lon == 0 || lat == 0)
			yield break;
		// lon and lat are written with a decimal point, whatever the device's culture.
		string post_url = url + "comentario=" + WWW.EscapeURL(com) + "&icono=" + i.ToString() + "&lon="
			+lon.ToString(CultureInfo.InvariantCulture) + "&lat=" + lat.ToString(CultureInfo.InvariantCulture)+"&codigo="+code;
		
		// Post the URL to the site and create a download object to get the result.
		WWW www = new WWW(post_url);
		yield return www;
		
		
		if (www.error != null){
			
			print("There was an error posting the high score: " + www.error);

			
		}
		else{
			// Only a successful post closes the panel and reloads markers; on error the panel
			// stays open for another try.
			footer.F.comenting=false;
			show=false;
			comentI = string.Empty;
			GCP.clear();
			// All 3D markers are removed before reloading, so GCP.getcomentsUp must rebuild every
			// one.
			OMTC.RemoveAllMarker3D();
			StartCoroutine(GCP.getcomentsUp());
						
		}
	}

	/// <summary>
	/// Twelve characters taken from 36 symbols by UnityEngine.Random; uniqueness is not checked.
	/// </summary>
	private string generateCode()
	{
		string str = "ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";
		char[] chars = new char[12];
		for (int i=0; i<chars.Length; i++) {
			chars[i] = str[UnityEngine.Random.Range (0, str.Length)];		
		}
		return new string (chars);

	}
	
}
