/*
 * Runs a tutorial overlay that fades groups of text and arrow materials in and out, one sequence
 * at a time. Awake caches each object's material and each moving arrow's start position, then
 * calls Reste to make everything transparent and clear the phase flags. The public SetTeach
 * methods only raise a "show" flag. Update, with teach2 for the second picture, then advances each
 * raised sequence one frame at a time: fade in, hold, fade out, wait, stop. All holds and waits
 * count down the single shared time1.
 */
using UnityEngine;

[System.Serializable]
public class teachPic : MonoBehaviour {
	/// <summary>
	/// Material instances taken from each renderer in Awake, so alpha changes affect only that
	/// object; Update and Reste never change anything but their alpha.
	/// </summary>
	private Material ziti1_1;
	private Material ziti1_2;
	private Material ziti1_3;
	private Material jiantou1_1;
	private Material jiantou1_2;
	public GameObject ziti1_1_o;
	public GameObject ziti1_2_o;
	public GameObject ziti1_3_o;
	//图片标志物物体
	public GameObject jiantou1_1_0;
	public GameObject jiantou1_2_0;
	//箭头物体
	public bool if1_show;
	private bool if1_notshow;

	/// <summary>
	/// Alpha change per second for text fades; arrows fade at twice this. At 1.5, a text fade from
	/// 0 passes 1 after about 0.67 s.
	/// </summary>
	private float speed=1.5f;
	/// <summary>
	/// One countdown shared by every hold and wait phase, scaled by speed. Each phase leaves it at
	/// 1.5 or 0.5, so the next phase's length depends on which ran before.
	/// </summary>
	private float time1=1.5f;
	//图片所需变量
	private Material jiantou_left_m;
	public GameObject jiantou_left;
	/// <summary>
	/// Start position saved in Awake; the show phase slides the arrow away and only Reste puts it
	/// back.
	/// </summary>
	private Vector3 jiantou_left_position;
	public bool if_left_show;
	private bool if_left_notshow;
	private Material jiantou_right_m;
	public GameObject jiantou_right;
	private Vector3 jiantou_right_position;
	public bool if_right_show;
	private bool if_right_notshow;
	//教学图片一 箭头变换一

	private Material ziti1_4;
	private Material ziti1_5;
	private Material ziti1_6;
	private Material jiantou2_1;
	private Material jiantou2_2;
	public GameObject ziti4_1_o;
	public GameObject ziti5_2_o;
	public GameObject ziti6_3_o;
	public GameObject jiantou2_1_0;
	public GameObject jiantou2_2_0;
	public bool if2_show;
	private bool if2_notshow;
	private Material jiantou_up_m;
	public GameObject jiantou_up;
	private Vector3 jiantou_up_position;
	public bool if_up_show;
	private bool if_up_notshow;
	private Material jiantou_down_m;
	public GameObject jiantou_down;
	private Vector3 jiantou_down_position;
	public bool if_down_show;
	private bool if_down_notshow;
	//教学图片二 箭头变换二

	public bool ifround;
	private bool ifround1=true;
	private bool ifround2;
	//箭头变换二旋转手机动作

	public GameObject phone;
	private Material phoneMaterial;
	private Material ziti1_7;
	private Material ziti1_8;
	public GameObject ziti7_1_o;
	public GameObject ziti8_2_o;
	public bool if3_show;
	private bool if3_notshow;
	//教学图片三 直接出现手机调整三维

	public bool ifend1;
	private bool ifend2;
	private Material ziti3_1;
	private Material ziti3_2;
	public GameObject ziti3_1_o;
	public GameObject ziti3_2_o;
	//结束语变量

	private static void AddAlpha(Material material, float delta){
		Color color=material.color;
		color.a+=delta;
		material.color=color;
	}

	private static void SetAlpha(Material material, float alpha){
		Color color=material.color;
		color.a=alpha;
		material.color=color;
	}

	/// <summary>
	/// The materials must be cached before Reste runs, because Reste writes to every one of them.
	/// </summary>
	public void Awake () {
		ziti1_1=ziti1_1_o.renderer.material;
		ziti1_2=ziti1_2_o.renderer.material;
		ziti1_3=ziti1_3_o.renderer.material;
		jiantou1_1=jiantou1_1_0.renderer.material;
		jiantou1_2=jiantou1_2_0.renderer.material;
		//图片二文字和箭头的材质获得

		jiantou_left_m=jiantou_left.renderer.material;
		jiantou_left_position=jiantou_left.transform.position;
		//图片二左箭头材质和位置

		jiantou_right_m=jiantou_right.renderer.material;
		jiantou_right_position=jiantou_right.transform.position;
		//图片二右箭头材质和位置

		
		ziti1_4=ziti4_1_o.renderer.material;
		ziti1_5=ziti5_2_o.renderer.material;
		ziti1_6=ziti6_3_o.renderer.material;
		jiantou2_1=jiantou2_1_0.renderer.material;
		jiantou2_2=jiantou2_2_0.renderer.material;
		//图片三文字和箭头的材质获得

		jiantou_up_m=jiantou_up.renderer.material;
		jiantou_up_position=jiantou_up.transform.position;
		//图片三上箭头材质和位置

		jiantou_down_m=jiantou_down.renderer.material;
		jiantou_down_position=jiantou_down.transform.position;
		//图片三下箭头材质和位置

		phoneMaterial=phone.renderer.material;
		ziti1_7=ziti7_1_o.renderer.material;
		ziti1_8=ziti8_2_o.renderer.material;
		//教学图片四手机调整三维
		
		ziti3_1=ziti3_1_o.renderer.material;
		ziti3_2=ziti3_2_o.renderer.material;
		//结束语的文字材质获取

		Reste();
	}

	/// <summary>
	/// Each block is a small state machine whose flags hand over to the next: show fades in and
	/// holds, then raises notshow, which fades out, waits and clears itself. Blocks are checked in
	/// a fixed order each frame.
	/// </summary>
	public void Update () {
		if(if1_show)
		//  首个图片开始出现
		{
			// The first text material's alpha is the gate for the whole group. The other four
			// materials step by the same amount, so they stay in step with it.
			if(ziti1_1.color.a<1)
			{
				AddAlpha(ziti1_1, Time.deltaTime*speed);
				//文字的透明度不断增大

				AddAlpha(ziti1_2, Time.deltaTime*speed);
				AddAlpha(ziti1_3, Time.deltaTime*speed);
				AddAlpha(jiantou1_1, Time.deltaTime*speed);
				AddAlpha(jiantou1_2, Time.deltaTime*speed);
				//箭头的透明度不断增大
			}
			else if(ziti1_1.color.a>1)
				if(time1>0)
					time1-=Time.deltaTime*speed; 
				else
				{
					if1_show=false;
					this.if1_notshow=true;
					time1=1.5f;
				}
				//物体完全出现后计时

		}

		if(if1_notshow)
		//图片开始消失
		{
			if(ziti1_1.color.a>0)
			{
				AddAlpha(ziti1_1, -Time.deltaTime*speed);
				//文字的透明度不断减小
				AddAlpha(ziti1_2, -Time.deltaTime*speed);
				AddAlpha(ziti1_3, -Time.deltaTime*speed);

				AddAlpha(jiantou1_1, -Time.deltaTime*speed);
				AddAlpha(jiantou1_2, -Time.deltaTime*speed);
				//箭头的透明度不断减小
			}
			else if(ziti1_1.color.a<0)
				if(time1>0)
					time1-=Time.deltaTime*speed; 
				else
				{
					time1=0.5f;
					if1_notshow=false;
					//图片一消失截止
				}
		}

		if(if_left_show)
		//  左箭头开始出现
		{
			if(jiantou_left_m.color.a<1)
			{
				// Twice the text rate: 3 alpha per second, about 0.33 s to appear.
				AddAlpha(jiantou_left_m, Time.deltaTime*speed*2);
				//左箭头的透明地不断增大
			}
			else if(jiantou_left_m.color.a>1)
				if(time1>0)
				{
					time1-=Time.deltaTime*speed; 
					Vector3 position=jiantou_left.transform.position;
					position.x-=Time.deltaTime/2;
					jiantou_left.transform.position=position;
					//左箭头的位置变化
				}

				else
				{
					if_left_show=false;
					this.if_left_notshow=true;
					time1=0.5f;
					//到截止位置再出现
				}
				//左箭头完全出现后计时
				
		}

		if(if_left_notshow)
		//左箭头开始消失
		{
			if(jiantou_left_m.color.a>0)
			{
				AddAlpha(jiantou_left_m, -Time.deltaTime*speed*2);
				//左箭头的透明度不断减少
			}
			else if(jiantou_left_m.color.a<0)
				if(time1>0)
					time1-=Time.deltaTime*speed; 
				else
				{
					if_left_notshow=false;
					time1=0.5f;
					//到截止位置截止
				}
		}

		if(if_right_show)
		//  右箭头开始出现
		{
			if(jiantou_right_m.color.a<1)
			{
				AddAlpha(jiantou_right_m, Time.deltaTime*speed*2);
				//右箭头的透明地不断增大
			}
			else if(jiantou_right_m.color.a>1)
				if(time1>0)
				{
					time1-=Time.deltaTime*speed; 
					Vector3 position=jiantou_right.transform.position;
					position.x+=Time.deltaTime/2;
					jiantou_right.transform.position=position;
					//右箭头的位置变化
				}
				
				else
				{
					if_right_show=false;
					this.if_right_notshow=true;
					time1=0.5f;
					//到截止位置再出现
				}
				//右箭头完全出现后计时
				
		}
		
		if(if_right_notshow)
		//右箭头开始消失
		{
			if(jiantou_right_m.color.a>0)
			{
				AddAlpha(jiantou_right_m, -Time.deltaTime*speed*2);
				//右箭头的透明度不断减少
			}
			else if(jiantou_right_m.color.a<0)
				if(time1>0)
					time1-=Time.deltaTime*speed; 
				else
					if_right_notshow=false;
			//到截止位置截止
		}
		//图片二教学左右箭头代码

		teach2();
		//图片三教学上下箭头代码

		if(ifround)
		//图片四旋转手机代码
		{
			if(ifround1)
			{
				// Reads and edits the quaternion's raw x component, not an angle. It swings up
				// past 0.5, then down past -0.5, and repeats for as long as ifround stays set.
				if(phone.transform.rotation.x<0.5f)
				{
					Quaternion rotation=phone.transform.rotation;
					rotation.x+=Time.deltaTime;
					phone.transform.rotation=rotation;
				}
				else if(phone.transform.rotation.x>0.5f)
				{
					ifround1=false;
					ifround2=true;
				}
			}
			
			if(ifround2)
			{
				
				if(phone.transform.rotation.x>-0.5f)
				{
					Quaternion rotation=phone.transform.rotation;
					rotation.x-=Time.deltaTime;
					phone.transform.rotation=rotation;
				}
				else if(phone.transform.rotation.x<-0.5f)
				{
					ifround2=false;
					ifround1=true;
				}
			}
		}

		// The phone material's alpha is the gate for both text materials here. Each fade-in frame
		// also sets ifround, so the phone starts swinging as it appears. Reste does not clear
		// ifround.
		if(if3_show)
		//  直接出图片四手机调整三维
		{
			if(phoneMaterial.color.a<1)
			{
				AddAlpha(ziti1_7, Time.deltaTime*speed);
				AddAlpha(ziti1_8, Time.deltaTime*speed);
				AddAlpha(phoneMaterial, Time.deltaTime*speed);
				ifround=true;
				//文字透明度增加不断增加，手机显示并开始动
			}
			else if(phoneMaterial.color.a>1)
				if(time1>0)
					time1-=Time.deltaTime*speed; 
				else
				{
					if3_show=false;
					this.if3_notshow=true;
					time1=1.5f;
				}
				//图片三完全出现后停留1.5秒
		}

		if(if3_notshow)
		//图片三开始消失
		{
			// Fading out does not stop the swing, so the phone keeps rotating while invisible.
			if(phoneMaterial.color.a>0)
			{
				AddAlpha(ziti1_7, -Time.deltaTime*speed);
				AddAlpha(ziti1_8, -Time.deltaTime*speed);
				AddAlpha(phoneMaterial, -Time.deltaTime*speed);
				//图片三的透明度不断减小
			}
			else if(phoneMaterial.color.a<0)
				if(time1>0)
					time1-=Time.deltaTime*speed; 
				else
				{
					time1=0.5f;
					if3_notshow=false;
					//图片三消失截止
				}
		}

		// SetTeach6 sets ifend1, and Reste does not clear it. The closing message fades in, holds,
		// fades out and then turns the tutorial objects off.
		if(ifend1)
		{
			// Same fade-in, hold, fade-out pattern as the first picture, gated on the first
			// closing-text material.
			if(ziti3_1.color.a<1)
			{
				AddAlpha(ziti3_1, Time.deltaTime*speed);
				//文字的透明度不断增大
				AddAlpha(ziti3_2, Time.deltaTime*speed);
			}
			else if(ziti3_1.color.a>1)
				if(time1>0)
					time1-=Time.deltaTime*speed; 
				else
				{
					ifend1=false;
					ifend2=true;
					time1=1.5f;
				}
				//物体完全出现后计时
			
		}
		
		if(ifend2)
		//图片开始消失
		{
			if(ziti3_1.color.a>0)
			{
				AddAlpha(ziti3_1, -Time.deltaTime*speed);
				//文字的透明度不断减小
				AddAlpha(ziti3_2, -Time.deltaTime*speed);
			}
			else if(ziti3_1.color.a<0)
				if(time1>0)
					time1-=Time.deltaTime*speed; 
				else
				{
					// The objects are switched off after the final wait. Reste only resets
					// materials and positions, so it does not switch them back on.
					time1=0.5f;
					ifend2=false;
					ziti1_1_o.active=false;
					ziti1_2_o.active=false;
					ziti1_3_o.active=false;
					jiantou1_1_0.active=false;
					jiantou1_2_0.active=false;
					jiantou_left.active=false;
					jiantou_right.active=false;
					ziti4_1_o.active=false;
					ziti5_2_o.active=false;
					ziti6_3_o.active=false;
					jiantou2_1_0.active=false;
					jiantou2_2_0.active=false;
					jiantou_up.active=false;
					jiantou_down.active=false;
					phone.active=false;
					ziti7_1_o.active=false;
					ziti8_2_o.active=false;
					ziti3_1_o.active=false;
				}
				//文字二图片消失，消失结束后停止
		}
	}

	/// <summary>
	/// Second picture and its down and up arrows, in the same pattern as Update. It shares time1,
	/// so it should not overlap with another sequence that is counting.
	/// </summary>
	public void teach2(){
		if(if2_show)
		//  首个图片开始出现
		{
			if(ziti1_4.color.a<1)
			{
				AddAlpha(ziti1_4, Time.deltaTime*speed);
				//文字的透明度不断增大
				AddAlpha(ziti1_5, Time.deltaTime*speed);
				AddAlpha(ziti1_6, Time.deltaTime*speed);
				
				AddAlpha(jiantou2_1, Time.deltaTime*speed);
				AddAlpha(jiantou2_2, Time.deltaTime*speed);
				//箭头的透明度不断增大
			}
			else if(ziti1_4.color.a>1)
				if(time1>0)
					time1-=Time.deltaTime*speed; 
				else
				{
					if2_show=false;
					this.if2_notshow=true;
					time1=1.5f;
				}
				//物体完全出现后计时
				
		}
		
		if(if2_notshow)
		//图片开始消失
		{
			if(ziti1_4.color.a>0)
			{
				AddAlpha(ziti1_4, -Time.deltaTime*speed);
				//文字的透明度不断减小
				AddAlpha(ziti1_5, -Time.deltaTime*speed);
				AddAlpha(ziti1_6, -Time.deltaTime*speed);
				
				AddAlpha(jiantou2_1, -Time.deltaTime*speed);
				AddAlpha(jiantou2_2, -Time.deltaTime*speed);
				//箭头的透明度不断减小
			}
			else if(ziti1_4.color.a<0)
				if(time1>0)
					time1-=Time.deltaTime*speed; 
				else
				{
					time1=0.5f;
					if2_notshow=false;
					//图片消失截止
				}
		}
		
		if(if_down_show)
		//  下箭头开始出现
		{
			if(jiantou_down_m.color.a<1)
			{
				AddAlpha(jiantou_down_m, Time.deltaTime*speed*2);
				//下箭头的透明地不断增大
			}
			else if(jiantou_down_m.color.a>1)
				if(time1>0)
				{
					time1-=Time.deltaTime*speed; 
					Vector3 position=jiantou_down.transform.position;
					// The down arrow slides along -y, the up arrow along +y, at the same 0.5 units
					// per second as the side arrows.
					position.y-=Time.deltaTime/2;
					jiantou_down.transform.position=position;
					//下箭头的位置变化
				}
				
				else
				{
					if_down_show=false;
					this.if_down_notshow=true;
					time1=0.5f;
					//到截止位置再出现
				}
				//下箭头完全出现后计时
				
		}
		
		if(if_down_notshow)
		//下箭头开始消失
		{
			if(jiantou_down_m.color.a>0)
			{
				AddAlpha(jiantou_down_m, -Time.deltaTime*speed*2);
				//下箭头的透明度不断减少
			}
			else if(jiantou_down_m.color.a<0)
				if(time1>0)
					time1-=Time.deltaTime*speed; 
				else
				{
					if_down_notshow=false;
					time1=0.5f;
					//到截止位置截止
				}
		}
		
		if(if_up_show)
		//  上箭头开始出现
		{
			if(jiantou_up_m.color.a<1)
			{
				AddAlpha(jiantou_up_m, Time.deltaTime*speed*2);
				//上箭头的透明地不断增大
			}
			else if(jiantou_up_m.color.a>1)
				if(time1>0)
				{
					time1-=Time.deltaTime*speed; 
					Vector3 position=jiantou_up.transform.position;
					position.y+=Time.deltaTime/2;
					jiantou_up.transform.position=position;
					//上箭头的位置变化
				}
				
				else
				{
					if_up_show=false;
					this.if_up_notshow=true;
					time1=0.5f;
					//到截止位置再出现
				}
				//上箭头完全出现后计时
				
		}
		
		if(if_up_notshow)
		//上箭头开始消失
		{
			if(jiantou_up_m.color.a>0)
			{
				AddAlpha(jiantou_up_m, -Time.deltaTime*speed*2);
				//上箭头的透明度不断减少
			}
			else if(jiantou_up_m.color.a<0)
				if(time1>0)
					time1-=Time.deltaTime*speed; 
				else
					if_up_notshow=false;
			//到截止位置截止
		}
		//图片三教学上下箭头代码
	}

	/// <summary>
	/// Makes every cached material fully transparent and returns the four sliding arrows to their
	/// Awake positions. Then resets speed and time1 and clears the show and notshow flags. It
	/// leaves ifround and the closing flags as they are.
	/// </summary>
	public void Reste(){	
		SetAlpha(ziti1_1, 0);
		SetAlpha(ziti1_2, 0);
		SetAlpha(ziti1_3, 0);
		SetAlpha(jiantou1_1, 0);
		SetAlpha(jiantou1_2, 0);
		//教学用的文字和箭头透明化
		
		SetAlpha(jiantou_left_m, 0);
		jiantou_left.transform.position=jiantou_left_position;
		//左箭头透明化，并取消之前的调整
		SetAlpha(jiantou_right_m, 0);
		jiantou_right.transform.position=jiantou_right_position;
		//右箭头透明化，并取消之前的调整
		
		SetAlpha(ziti1_4, 0);
		SetAlpha(ziti1_5, 0);
		SetAlpha(ziti1_6, 0);
		SetAlpha(jiantou2_1, 0);
		SetAlpha(jiantou2_2, 0);
		//教学用的上下箭头透明化
		
		SetAlpha(jiantou_up_m, 0);
		jiantou_up.transform.position=jiantou_up_position;
		//上箭头透明化，并取消之前的调整
		SetAlpha(jiantou_down_m, 0);
		jiantou_down.transform.position=jiantou_down_position;
		//下箭头透明化，并取消之前的调整
		
		SetAlpha(ziti1_7, 0);
		SetAlpha(ziti1_8, 0);
		SetAlpha(phoneMaterial, 0);
		//教学用的手机调整三维透明化
		
		SetAlpha(ziti3_1, 0);
		SetAlpha(ziti3_2, 0);
		//结束语的文字材质透明化

		speed=1.5f;
		time1=1.5f;
		if1_show=false;
		if1_notshow=false;
		
		if_left_show=false;
		if_left_notshow=false;
		if_right_show=false;
		if_right_notshow=false;

		if2_show=false;
		if2_notshow=false;
		
		if_up_show=false;
		if_up_notshow=false;
		if_down_show=false;
		if_down_notshow=false;
		
		if3_show=false;
		if3_notshow=false;
	}

	/// <summary>
	/// Each SetTeach method only raises one show flag. The fade starts on the next Update, and
	/// alpha and time1 are left as they are, so it is best called after Reste or after the previous
	/// sequence has finished.
	/// </summary>
	public void SetTeach1_1(){
		if1_show=true;
	}
	public void SetTeach1_2(){
		if_left_show=true;
	}
	public void SetTeach1_3(){
		if_right_show=true;
	}
	public void SetTeach2_1(){
		if2_show=true;
	}
	public void SetTeach3_2(){
		if_down_show=true;
	}
	public void SetTeach4_3(){
		if_up_show=true;
	}
	public void SetTeach5(){
		if3_show=true;
	}
	public void SetTeach6(){
		ifend1=true;
	}
}
