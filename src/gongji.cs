/*
 * Plays one attack exchange with fenghuang as a chain of timed flags. Click on an object tagged
 * gongji sets Action 1. After that, each wait coroutine raises a flag once its delay ends, and
 * Update handles the flag, clears it and starts the next delay. fenghuang is shifted out and back
 * by opposite Translate calls, and OnGUI ends the battle two seconds after a blood slider reaches
 * 0.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class gongji : MonoBehaviour {
	Animator anim;
    Animator enemyAnim;
    public GameObject man;
    public GameObject fenghuang;
    public GameObject magic;
	public GameObject d1;
	public GameObject d2;
	public GameObject d3;
	public GameObject d4;
	public GameObject d5;
	public GameObject d6;
        public Slider sliderblood;
	public Slider slidermana2;
	public Slider sliderblood2;
	public Text sliderbloodText;
	public Text slidermana2Text;
	public Text sliderblood2Text;
	bool battleOver;
	bool moveToself ;
	bool toFront ;
	bool spawnMagic ;
	bool minusLife ;
	bool flyToFront;
	// Use this for initialization
	void Start () {
        anim = man.GetComponent<Animator>();
        enemyAnim = fenghuang.GetComponent<Animator>();
	}
    public void Click() {
        if (this.tag == "gongji")
        {
            anim.SetInteger("Action", 1);
            // Taking a click at 0 s: magic at 1.7 s, damage at 2.6 s, fly at 3.6 s, the shift and
            // counter-damage at 5.9 s, and the shift back at 8.0 s.
            StartCoroutine(this.wait2(1.7f));
        }
    }
	
    IEnumerator wait(float time) {
        yield return new WaitForSeconds(time);
		moveToself = true;
    }
	IEnumerator wait1(float time) {
        yield return new WaitForSeconds(time);
		toFront = true;
    }
	IEnumerator wait2(float time) {
        yield return new WaitForSeconds(time);
		spawnMagic = true;
    }
	IEnumerator wait3(float time) {
        yield return new WaitForSeconds(time);
		minusLife = true;
    }
	IEnumerator wait4(float time) {
        yield return new WaitForSeconds(time);
		flyToFront = true;
    }
	IEnumerator wait5(float time) {
        yield return new WaitForSeconds(time);
		battleOver = true;
    }
	// Update is called once per frame
	void Update () {
		AnimatorStateInfo animatorInfo = anim.GetCurrentAnimatorStateInfo(0);
        if (animatorInfo.IsName("standing_1H_cast_spell_01"))//判断动作是否在播放中
        {
            // Resets Action once the spell state is current, so the parameter does not stay at 1.
            anim.SetInteger("Action", 0);
        }
		if(spawnMagic == true)
		{
			Instantiate(magic, fenghuang.transform.position, Quaternion.identity);
			spawnMagic = false;
			StartCoroutine(this.wait3(0.9f));
		}
		if(minusLife == true)
		{
			// Starting from 100, ten attacks of 10 each bring this slider to 0.
			sliderblood.value -= 10;
			sliderbloodText.text = sliderblood.value + "/100";
			minusLife = false;
			StartCoroutine(this.wait1(1.0f));
		}
		if(toFront == true)
		{
            enemyAnim.SetInteger("fly", 1);
			StartCoroutine(this.wait4(2.3f));
			StartCoroutine(this.wait(4.4f));
			toFront = false;
			
		}
		if(flyToFront == true)
		{
			// Translate uses local axes by default, so the +25,+10 in moveToself undoes this shift
			// only if fenghuang's rotation is unchanged in between.
			fenghuang.transform.Translate(-25,-10,0);
			sliderblood2.value -= 1;
			sliderblood2Text.text = sliderblood2.value + "/100";
			slidermana2.value -= 2;
			slidermana2Text.text = slidermana2.value + "/100";
			enemyAnim.SetInteger("fly", 0);
			flyToFront = false;
		}
        if (moveToself == true)
        {
			fenghuang.transform.Translate(25,10,0);
			moveToself = false;
			
		}
	}
	
	void OnGUI(){
		if(sliderblood.value == 0)
		{
			GUIStyle labelStyle = new GUIStyle(); 
			labelStyle.normal.background = null;    //这是设置背景填充的 
			labelStyle.normal.textColor = new Color(1,0,0);   //设置字体颜色的 
			labelStyle.fontSize = 40;       //当然，这是字体大小 
			GUI.Label (new Rect(200,100,80,60),"战斗胜利！",labelStyle);
			// OnGUI may run several times per frame. Each call while the value is 0 starts another
			// wait5, and battleOver, which the defeat branch shares, is never cleared.
			StartCoroutine(this.wait5(2.0f));
			if(battleOver == true)
			{
				Destroy(d1);
				Destroy(d2);
				Destroy(d3);
				Destroy(d4);
				Destroy(d5);
				Destroy(d6);
			}
		}
		if(sliderblood2.value == 0)
		{
			// Set again on each OnGUI call while this slider stays at 0.
			anim.SetInteger("Action", 3);
			GUIStyle labelStyle = new GUIStyle(); 
			labelStyle.normal.background = null;    //这是设置背景填充的 
			labelStyle.normal.textColor = new Color(0,0,0);   //设置字体颜色的 
			labelStyle.fontSize = 40;       //当然，这是字体大小 
			GUI.Label (new Rect(200,100,80,60),"战斗失败！",labelStyle);
			StartCoroutine(this.wait5(2.0f));
			if(battleOver == true)
			{
				Application.LoadLevel("Menu");
			}
		}
	}
}
