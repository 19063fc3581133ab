/*
 * Serializable data holders: preguntas pairs a text with options, preguntas2 a text with a reply
 * and a type number, and termometro groups five textures.
 */
using UnityEngine;

[System.Serializable]
public class preguntas{
	public string pregunta;
	public string[] options;
}
[System.Serializable]
public class preguntas2{
	public string pregunta;
	public string respuesta;
	public int tipo;
}
[System.Serializable]
public class termometro{
	public Texture2D baset;
	public Texture2D barrat;
	public Texture2D puntat;
	public Texture2D bolat;
	public Texture2D sobret;
}
