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
