/*
 * Plays one attack on cat as a chain of timed flags. Click on an object tagged gongji sets Action
 * 1. After that, each wait coroutine raises a flag once its delay ends, and Update handles it,
 * clears it and starts the next delay. The chain ends with cat's magic2 at the man and a hit on
 * sliderblood2. OnGUI ends the battle two seconds after either blood slider reaches 0.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class gongjicat : MonoBehaviour {
	Animator anim;//人物动作
    Animator enemyAnim;//猫动作
    public GameObject man;//人物
    public GameObject cat;//猫
    public GameObject magic;
	public GameObject magic2;
	public Slider sliderblood;//猫的血量
	public Slider slidermana2;//人物法力
	public Slider sliderblood2;//人物血量
	public Text sliderbloodText;//猫血量字体
	public Text slidermana2Text;
	public Text sliderblood2Text;
	public GameObject d1;
	public GameObject d2;
	public GameObject d3;
	public GameObject d4;
	public GameObject d5;
	public GameObject d6;
	/// <summary>
	/// These flags, up to flyToFront, are each set by one wait coroutine and cleared by Update once
	/// handled; battleOver is never cleared.
	/// </summary>
	bool minusLife2;
	bool toFront;
	bool spawnMagic;
	bool minusLife;
	bool flyToFront;
	bool battleOver;
	// Use this for initialization
	void Start () {
        anim = man.GetComponent<Animator>();
        enemyAnim = cat.GetComponent<Animator>();
	}
    public void Click() {
        if (this.tag == "gongji")
        {
            anim.SetInteger("Action", 1);
            // Taking a click at 0 s: magic at 1.7 s, damage at 2.6 s, fly at 3.6 s, magic2 at 5.9
            // s and the return hit at 9.6 s.
            StartCoroutine(this.wait2(1.7f));
        }
    }
	
    IEnumerator wait(float time) {
        yield return new WaitForSeconds(time);
		minusLife2 = true;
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
            // Clears Action once the spell state is current, so the parameter is not left at 1.
            anim.SetInteger("Action", 0);
        }
		if(spawnMagic == true)
		{
			Instantiate(magic, cat.transform.position, Quaternion.identity);
			spawnMagic = false;
			StartCoroutine(this.wait3(0.9f));
		}
		if(minusLife == true)
		{
			// Starting from 100, ten attacks of 10 reach 0. The return hit costs 20, so five of
			// them empty sliderblood2.
			sliderblood.value -= 10;
			sliderbloodText.text = sliderblood.value + "/100";
			minusLife = false;
			StartCoroutine(this.wait1(1.0f));
		}
		if(toFront == true)
		{
            enemyAnim.SetInteger("fly", 1);
			StartCoroutine(this.wait4(2.3f));
			// Both delays start in the same frame, so the return hit lands 3.7 s after magic2
			// appears.
			StartCoroutine(this.wait(6f));
			toFront = false;
			
		}
		if(flyToFront == true)
		{
			Instantiate(magic2, man.transform.position, Quaternion.identity);
			enemyAnim.SetInteger("fly", 0);
			flyToFront = false;
		}
        if (minusLife2 == true)
        {
			sliderblood2.value -= 20;
			sliderblood2Text.text = sliderblood2.value + "/100";
			slidermana2.value -= 2;
			slidermana2Text.text = slidermana2.value + "/100";
			minusLife2 = false;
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
			// OnGUI may run several times per frame, and each call while the value is 0 starts
			// another wait5; the first one to finish sets battleOver for good.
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
