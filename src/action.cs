/*
 * Runs one scripted battle exchange begun by Click: the hero casts, magic spawns on the enemy, the
 * first health and mana sliders drop, then the enemy flies forward, lowers the second sliders and
 * flies back. Each coroutine waits a fixed time and sets a flag, and Update acts on that flag
 * once, clears it and starts the next timer. OnGUI shows a result label when a health slider
 * reaches 0 and, once battleOver is set, removes the enemies or loads Menu.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;


public class action : MonoBehaviour {
	private Animator anim;
	private Animator enemyAnim;
	public GameObject man;
	public GameObject fenghuang;
	public GameObject magic;

	public GameObject Enemy1;
	public GameObject Enemy2;
	public GameObject Enemy3;
	public GameObject Enemy4;
	public GameObject Enemy5;
	public GameObject Enemy6;
	public Slider slidermana;
	public Slider sliderblood;
	public Slider slidermana2;
	public Slider sliderblood2;
	public Text slidermanaText;
	public Text sliderbloodText;
	public Text slidermana2Text;
	public Text sliderblood2Text;
	bool toFront = false;
	bool moveToself = false;
	bool spawnMagic = false;
	bool minusLife = false;
	bool flyToFront=false;
	bool battleOver=false;
	// Use this for initialization
	void Start () {
	    anim = man.GetComponent<Animator>();
		 enemyAnim = fenghuang.GetComponent<Animator>();
	}
	public void Click(){
		// The spell only starts when this component's GameObject carries the tag fashu.
		if(this.tag=="fashu"){
			anim.SetInteger("Action",2);
			StartCoroutine(wait2(1.7f));
		}

	}

	IEnumerator wait(float time){
		yield return new WaitForSeconds(time);
		moveToself = true;
	}
	IEnumerator wait1(float time){
		yield return new WaitForSeconds(time);
		toFront = true;
	}
	IEnumerator wait2(float time){
		yield return new WaitForSeconds(time);
		spawnMagic= true;
	}
	IEnumerator wait3(float time){
		yield return new WaitForSeconds(time);
		minusLife = true;
	}
	IEnumerator wait4(float time){
		yield return new WaitForSeconds(time);
		flyToFront = true;
	}
	IEnumerator wait5(float time){
		yield return new WaitForSeconds(time);
		battleOver = true;
	}
	// Update is called once per frame
	void Update () {
		AnimatorStateInfo stateInfo = anim.GetCurrentAnimatorStateInfo (0);
		// Action goes back to 0 once the attack state is playing, so the parameter stays set only
		// until the attack starts.
		if(stateInfo.IsName("Standing_2H_Magic_Attack_01")==true)
			anim.SetInteger("Action",0);
		if (spawnMagic) {
			Instantiate(magic,fenghuang.transform.position,Quaternion.identity);
			spawnMagic=false;
			StartCoroutine(wait3(0.9f));
		}
		if(minusLife){
			// Each hit takes 10 from these sliders, and the labels show the new value out of 100.
			sliderblood.value -= 10;
			sliderbloodText.text=sliderblood.value+"/100";
			slidermana.value -= 10;
			slidermanaText.text=slidermana.value+"/100";
			minusLife=false;		
			StartCoroutine(wait1(1f));
		}
		if (toFront) {
			enemyAnim.SetInteger("fly",1);
			StartCoroutine(wait4(2.3f));
			// Both timers start in the same frame, so the enemy strikes 2.3s and returns 4.4s
			// after toFront; counted from Click, that is about 5.9s and 8.0s.
			StartCoroutine(wait(4.4f));
			toFront=false;		
		
		}
		if (flyToFront) {
			// This move of (-25,-10,0) and the (25,10,0) move in the moveToself branch cancel out,
			// returning the enemy to where it started.
			fenghuang.transform.Translate(-25,-10,0);
			sliderblood2.value -= 2;
			sliderblood2Text.text=sliderblood2.value+"/100";
			slidermana2.value -= 2;
			slidermana2Text.text=slidermana2.value+"/100";
			enemyAnim.SetInteger("fly",0);
			flyToFront=false;		
			
		}
		if (moveToself) {
			fenghuang.transform.Translate(25,10,0);
			moveToself=false;		
			
		}
	}
	void OnGUI (){
		// Victory shows when this slider reaches 0. The enemies are removed only after battleOver
		// is set 2s later.
		if (sliderblood.value==0) {
			GUIStyle labelStyle = new GUIStyle();   
			labelStyle.normal.background =null;    
			labelStyle.normal.textColor= new Color(1, 0, 0);    
			labelStyle.fontSize = 40;       
			
			GUI.Label( new Rect(200, 100, 80, 60), "战斗胜利！", labelStyle);  
			StartCoroutine(wait5(2f));
			if(battleOver==true){
				Destroy(Enemy1);
				Destroy(Enemy2);
				Destroy(Enemy3);
				Destroy(Enemy4);
				Destroy(Enemy5);
				Destroy(Enemy6);
			}
		}
		// When the second health slider reaches 0, the hero plays Action 3 and the game returns to
		// Menu once battleOver is set.
		if (sliderblood2.value==0) {
			anim.SetInteger("Action",3);
			GUIStyle labelStyle = new GUIStyle();   
			labelStyle.normal.background =null;    
			labelStyle.normal.textColor= new Color(0, 0, 0);    
			labelStyle.fontSize = 40;       
			
			GUI.Label( new Rect(200, 100, 80, 60), "战斗失败！", labelStyle);  
			StartCoroutine(wait5(2f));
			if(battleOver==true){
				Application.LoadLevel("Menu");
			}
			
		}
	}
}
