using UnityEngine;

public class ButtonShine2 : MonoBehaviour
{
	bool begin1,begin2;
	float shineSpeed;
	float myTime;
	public bool ifshine;
	public void Start ()
	{
		shineSpeed =4;
		Color startColor = renderer.material.color;
		// Starting at the upper bound makes the first frame fade down.
		startColor.a = 1.1f;
		renderer.material.color = startColor;
	}
	public void Update ()
	{

		// Runs every frame whatever ifshine holds; each 0.3 to 1.1 sweep takes 0.2 seconds.
		if(renderer.material.color.a<=0.3f)
		{
			begin1=true;
			begin2=false;
		}
		else if(renderer.material.color.a>=1.1f)
		{
			begin1=false;
			begin2=true;
		}
		
		if(begin2)
		{
			Color color = renderer.material.color;
			color.a-=Time.deltaTime*shineSpeed;
			renderer.material.color = color;
		}
		else if(begin1)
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
