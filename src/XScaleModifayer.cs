/*
 * Rescales this object so its bounds width matches XMaxSize percent of the screen width. It does
 * this in Awake and also every FixedUpdate unless calulateStartOnly is set. scaleDownOnly skips
 * the change when the object is already narrower than the target.
 */
using UnityEngine;
using ProjNet.CoordinateSystems;


public class XScaleModifayer : MonoBehaviour
{
	public bool scaleDownOnly = false;
	public bool calulateStartOnly = false;
	public float XMaxSize = 10f;
	
	void Awake()
	{
		Calculate();
	}

	void FixedUpdate()
	{
		if (!calulateStartOnly)
			Calculate();
	}
	
	public void  Calculate()
	{
		Rect bounds = PreviewScreenUtil.getObjectBounds(this.gameObject);
				
		float XTargetSize = Screen.width / 100f * XMaxSize;
		
		if(bounds.width < XTargetSize && scaleDownOnly)
			return;
		
		float scale = (XTargetSize) / bounds.width;
		
		transform.localScale *= scale;
	}
}
