/*
 * Downloads trivia questions for the stored language when the component starts. It parses the
 * '|'-separated reply into preguntasT records and appends them to the trivia component on the same
 * object. ready turns true once the request ends, and fail is also set on a network error, so
 * other scripts can poll both.
 */
using UnityEngine;
using System;
using System.Collections;
[Serializable]
public class preguntasT{
	public string pregunta;
	public string[] respuestas = new string[3];
	public string correcta;
}

public class loadQuest : MonoBehaviour {
	public bool ready;
	public bool fail;
	private string url = "http://alerts.example/weather/gettrivia.php?";
	private string idioma;

	// Use this for initialization
	void Start () {
		idioma = PlayerPrefs.GetString("idioma");
		StartCoroutine(getTrivia());
	}
	
	IEnumerator getTrivia() {
		WWW www = new WWW(url + "idioma=" + idioma);
		yield return www; // Wait until the download is done
		if (www.error != null)
		{
			fail = true;
			ready = true;
			print("There was an error posting the high score: " + www.error);
		}
		else
		{
			
			string[] all = www.text.Split("|"[0]);
			
			// Each record takes five pieces: the question, three answers and the correct answer.
			// The "- 1" drops the last piece, so 11 pieces give records at 0 and 5 and ignore
			// piece 10.
			for (int i = 0; i < all.Length - 1; i+=5){
					preguntasT pt = new preguntasT();
					pt.pregunta = all[i];
					pt.respuestas[0] = all[i+1];
					pt.respuestas[1] = all[i+2];
					pt.respuestas[2] = all[i+3];
					pt.correcta = all[i+4];
					GetComponent<trivia>().quest.Add(pt);
			}
			ready = true;
		}
	}
}
