using UnityEngine;

/// <summary>
/// Ends a Nimbus level: the last good item taken unlocks the next level and shows finNimbus;
/// losing every life goes back to the level selection.
/// </summary>
public class NGameController : MonoBehaviour {
	public static NGameController NGC;
	int taken;

	void Awake(){
		NGC = this;
	}

	public void takeGood(){
		taken++;
		if(taken == GenerateNimbus.GN.goods){
			// Levels are stored zero-based and unlocked as "n2".."n5", so level 0 unlocks "n2".
			int level = PlayerPrefs.GetInt("level");
			if(level < 4){
				PlayerPrefs.SetString("n"+(level+2),"yes");
			}
			Application.LoadLevel("finNimbus");
		}
	}

	public void loose(){
		NimbusController.NC.desNimbus();
		Application.LoadLevel("selectlevel");
	}
}
