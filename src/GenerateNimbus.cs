using UnityEngine;

[System.Serializable]
public class ctext{
	public string[] text;
}

[System.Serializable]
public class conf{
	public string level;
	public Transform[] goodPos;
	public Transform[] badPos;
	public Transform[] enemyPos;
	public Transform[] rayos;
	public ctext[] goodText;
	public ctext[] goodTextI;
	public ctext[] badText;
	public ctext[] badTextI;
}

/// <summary>
/// Places the chosen level's content: good and bad items with their texts, enemies and lightning.
/// </summary>
public class GenerateNimbus : MonoBehaviour {
	public static GenerateNimbus GN;
	public conf[] confs;
	public GameObject good;
	public GameObject bad;
	public GameObject enemy;
	public GameObject take;
	/// <summary>
	/// Good items of the level; NGameController ends the level when all are taken.
	/// </summary>
	public int goods;
	string idioma;

	void Awake(){
		GN = this;
	}

	void Start () {
		idioma = PlayerPrefs.GetString("idioma");
		// selectLevel stores the zero-based level with SetInt.
		conf c = confs[PlayerPrefs.GetInt("level")];
		ctext[] goodText = c.goodText;
		ctext[] badText = c.badText;
		if(idioma!="es"){
			goodText = c.goodTextI;
			badText = c.badTextI;
		}
		goods = c.goodPos.Length;
		for(int i=0;i<c.goodPos.Length;i++){
			GameObject g = (GameObject)Instantiate(good,c.goodPos[i].position,c.goodPos[i].rotation);
			g.GetComponent<getTM>().setText(string.Join("\n",goodText[i].text));
		}
		for(int i=0;i<c.badPos.Length;i++){
			GameObject b = (GameObject)Instantiate(bad,c.badPos[i].position,c.badPos[i].rotation);
			b.GetComponent<getTM>().setText(string.Join("\n",badText[i].text));
		}
		for(int i=0;i<c.enemyPos.Length;i++){
			Instantiate(enemy,c.enemyPos[i].position,c.enemyPos[i].rotation);
		}
		for(int i=0;i<c.rayos.Length;i++){
			Instantiate(take,c.rayos[i].position,c.rayos[i].rotation);
		}
	}
}
