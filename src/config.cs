/*
 * Draws a settings screen for choosing the language (es or en) and the temperature unit (c or f),
 * and a close button that loads the main_menu scene. Start reads both choices from PlayerPrefs and
 * picks the highlighted texture for each option. OnGUI then draws the landscape or portrait layout
 * according to orientationConfig.OC. In both layouts, each option button saves its choice to
 * PlayerPrefs at once and swaps the textures, so the highlight follows the click.
 */
using UnityEngine;
using System.Text;
using System.IO.IsolatedStorage;
using System.Security.Cryptography;
using System.Net.Sockets;
using System.Net.NetworkInformation;
public class config : MonoBehaviour
{
	public Texture2D back;
    public Texture2D backP;
	/// <summary>
	/// Each option has two textures: the one ending in 2 marks the selected option and the plain
	/// one marks an unselected option.
	/// </summary>
	public Texture2D c;
    public Texture2D c2;
    public Texture2D f;
    public Texture2D f2;
    public Texture2D es;
    public Texture2D es2;
    public Texture2D ing;
    public Texture2D ing2;
    /// <summary>
    /// The texture currently drawn for each option. Start and every button set these in pairs, so
    /// one language and one unit show as selected.
    /// </summary>
    private Texture2D cF;
    private Texture2D fF;
    private Texture2D esF;
    private Texture2D ingF;
    public string contacto;
    public GUIStyle label;
	public GUIStyle close;
	// Use this for initialization
	void Start () 
	{
        // Any value other than es, including an unset preference, highlights English.
        if (PlayerPrefs.GetString("idioma") == "es")
        {
            esF = es2;
            ingF = ing;
        }
        else
        {
            ingF = ing2;
            esF = es;
        }
        // Any value other than c, including an unset preference, highlights Fahrenheit.
        if (PlayerPrefs.GetString("grados") == "c")
        {
            cF = c2;
            fF = f;
        }
        else
        {
            cF = c;
            fF = f2;
        }	
	}

	void OnGUI()
	{	
		// The negative depth draws this GUI above IMGUI drawn with a higher depth.
		GUI.depth = -1;
        // If no orientation flag is set, nothing is drawn that frame.
        if (orientationConfig.OC.isPort || orientationConfig.OC.isPortUD)
        {
            portrait();
        }
        else if (orientationConfig.OC.isLandR || orientationConfig.OC.isLandL)
        {
            landscape();
        }
	}
    private void landscape()
    {
        // Font size scales with screen size in integer division, e.g. (1280 + 720) / 70 = 28.
        label.fontSize = (Screen.width + Screen.height) / 70;
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), back);
        if (GUI.Button(new Rect(0, 0, Screen.width / 7.66f, Screen.height / 3.8f), string.Empty, close))
        {
            Application.LoadLevel("main_menu");
        }
        GUI.DrawTexture(new Rect(Screen.width / 13f, Screen.height / 1.85f, Screen.width / 6.8f, Screen.height / 9.75f), esF);
        // A button with an empty GUIStyle has no background, so only the texture drawn beneath it
        // is visible; the button is a hit area over that texture.
        if (GUI.Button(new Rect(Screen.width / 13f, Screen.height / 1.85f, Screen.width / 6.8f, Screen.height / 9.75f), string.Empty, new GUIStyle()))
        {
            PlayerPrefs.SetString("idioma", "es");
            esF = es2;
            ingF = ing;
        }
        GUI.DrawTexture(new Rect(Screen.width / 4f, Screen.height / 1.85f, Screen.width / 6.8f, Screen.height / 9.75f), ingF);
        if (GUI.Button(new Rect(Screen.width / 4f, Screen.height / 1.85f, Screen.width / 6.8f, Screen.height / 9.69f), string.Empty, new GUIStyle()))
        {
            PlayerPrefs.SetString("idioma", "en");
            ingF = ing2;
            esF = es;
        }
        GUI.DrawTexture(new Rect(Screen.width / 1.7f, Screen.height / 1.85f, Screen.width / 6.8f, Screen.height / 9.75f), cF);
        if (GUI.Button(new Rect(Screen.width / 1.7f, Screen.height / 1.85f, Screen.width / 6.8f, Screen.height / 9.75f), string.Empty, new GUIStyle()))
        {
            PlayerPrefs.SetString("grados", "c");
            cF = c2;
            fF = f;
        } 
        GUI.DrawTexture(new Rect(Screen.width / 1.32f, Screen.height / 1.85f, Screen.width / 6.8f, Screen.height / 9.75f), fF);
        if (GUI.Button(new Rect(Screen.width / 1.32f, Screen.height / 1.85f, Screen.width / 6.8f, Screen.height / 9.75f), string.Empty, new GUIStyle()))
        {
            PlayerPrefs.SetString("grados", "f");
            cF = c;
            fF = f2;
        }
        // The contact label is centred horizontally: for a width of 1100, x = 550 - 500 = 50 and
        // the width is 1000, so the right edge is at 1050.
        GUI.Label(new Rect(Screen.width / 2 - Screen.width / 2.2f, Screen.height / 1.35f, Screen.width / 1.1f, Screen.height / 3.9f), contacto, label);
    }


	/// <summary>
	/// Same controls and PlayerPrefs keys as landscape, arranged for a portrait screen.
	/// </summary>
	private void portrait()
	{
        label.fontSize = (Screen.width + Screen.height) / 70;
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), backP);
		if(GUI.Button(new Rect(0,0,Screen.width/4.79f,Screen.height/6.09f),string.Empty,close))
		{
			Application.LoadLevel("main_menu");
		}
		GUI.DrawTexture(new Rect(Screen.width/2.5f,Screen.height/2.2f,Screen.width/4.25f,Screen.height/15.6f),esF);
			if(GUI.Button(new Rect(Screen.width/2.5f,Screen.height/2.2f,Screen.width/4.25f,Screen.height/15.6f),string.Empty,new GUIStyle()))
			{
                PlayerPrefs.SetString("idioma", "es");
                esF = es2;
                ingF = ing;
			}
		GUI.DrawTexture(new Rect(Screen.width/1.5f,Screen.height/2.2f,Screen.width/4.25f,Screen.height/15.6f),ingF);
			if(GUI.Button(new Rect(Screen.width/1.5f,Screen.height/2.2f,Screen.width/4.25f,Screen.height/15.6f),string.Empty,new GUIStyle()))
			{
                PlayerPrefs.SetString("idioma", "en");
                ingF = ing2;
                esF = es;
			}
        GUI.DrawTexture(new Rect(Screen.width / 2.5f, Screen.height / 1.74f, Screen.width / 4.25f, Screen.height / 15.6f),cF);
        if (GUI.Button(new Rect(Screen.width / 2.5f, Screen.height / 1.74f, Screen.width / 4.25f, Screen.height / 15.6f), string.Empty, new GUIStyle()))
        {
            PlayerPrefs.SetString("grados", "c");
            cF = c2;
            fF = f;
        }
        GUI.DrawTexture(new Rect(Screen.width / 1.5f, Screen.height / 1.74f, Screen.width / 4.25f, Screen.height / 15.6f), fF);
        if (GUI.Button(new Rect(Screen.width / 1.5f, Screen.height / 1.74f, Screen.width / 4.25f, Screen.height / 15.6f), string.Empty, new GUIStyle()))
        {
            PlayerPrefs.SetString("grados", "f");
            cF = c;
            fF = f2;
        }
        GUI.Label(new Rect(Screen.width / 2 - Screen.width / 2.2f, Screen.height / 1.32f, Screen.width / 1.1f, Screen.height / 4.3f), contacto, label);
    }

}
