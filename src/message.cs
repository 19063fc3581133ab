/*
 * Handles a click on a shown message. If its solution matches the armed answer, it adds points by
 * time band (100, 50, 25, else 5), leaves mess6, disarms and hides. Otherwise result locks the
 * armed button. Either way the timer stops.
 */
using UnityEngine;
using System.Collections.Generic;

public class message : MonoBehaviour {
	public int solution;
	void OnMouseDown(){
		if(AGameController.AGC.solucion == solution){
			AGameController.AGC.mess6.Remove(this.gameObject);
			AGameController.AGC.solucion=7;
			if(AGameController.AGC.s1){
				AGameController.AGC.puntos+=100;
			}else if(AGameController.AGC.s5){
				AGameController.AGC.puntos+=50;
			}else if(AGameController.AGC.s10){
				AGameController.AGC.puntos+=25;
			}else{
				AGameController.AGC.puntos+=5;
			}
			AGameController.AGC.oneTime = false;
			this.gameObject.SetActive(false);
		}else{
			AGameController.AGC.oneTime = false;
			AGameController.AGC.result();
		}
	}
}
