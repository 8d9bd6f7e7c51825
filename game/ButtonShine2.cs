/*
 * Runs the same alpha pulse, but Update runs it every frame from Start onward. It does not check
 * ifshine or any timer.
 */
using UnityEngine;

public class ButtonShine2 : MonoBehaviour
{
	bool fadingIn,fadingOut;
	float shineSpeed;
	float myTime;
	public bool ifshine;
	public void Start ()
	{
		shineSpeed =4;
		Color startColor = renderer.material.color;
		startColor.a = 1.1f;
		renderer.material.color = startColor;
	}
	public void Update ()
	{

		// At 4 units per second, one sweep between 0.3 and 1.1 takes 0.2 seconds. Alpha can pass
		// either bound by one frame's step before it turns back.
		if(renderer.material.color.a<=0.3f)
		{
			fadingIn=true;
			fadingOut=false;
		}
		else if(renderer.material.color.a>=1.1f)
		{
			fadingIn=false;
			fadingOut=true;
		}
		
		if(fadingOut)
		{
			Color color = renderer.material.color;
			color.a-=Time.deltaTime*shineSpeed;
			renderer.material.color = color;
		}
		else if(fadingIn)
		{
			Color color = renderer.material.color;
			color.a+=Time.deltaTime*shineSpeed;
			renderer.material.color = color;
		}


	}
	
	public void SetBegin()
	{
		ifshine =true;
	}
}
