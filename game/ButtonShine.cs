/*
 * Makes the renderer's material alpha pulse for two seconds after SetBegin is called. While that
 * window is open, Update reverses direction at 0.3 and 1.1 and moves four units per second. When
 * the window closes it stops and leaves alpha wherever it was.
 */
using UnityEngine;

public class ButtonShine : MonoBehaviour
{
	bool fadingIn,fadingOut;
	float shineSpeed;
	float myTime;
	bool ifshine;
	public void Start ()
	{
		shineSpeed =4;
		Color startColor = renderer.material.color;
		// Alpha starts at 1.1, so the first shining frame takes the >= 1.1 branch and the pulse
		// begins by fading out.
		startColor.a = 1.1f;
		renderer.material.color = startColor;
	}
	public void Update ()
	{
		if(ifshine && myTime>Time.time)
		{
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
		else if(ifshine && myTime<=Time.time)
		{
			ifshine=false;
		}

	}

	public void SetBegin()
	{
		ifshine =true;
		// Each call restarts the two-second window from now.
		myTime=Time.time+2;
	}
}
