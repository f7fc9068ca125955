/*
 * Plays one spell attack as a chain of timed steps. Click on an object tagged fashu sets the man's
 * Action to 2. After that, each wait coroutine raises a flag once its delay ends, and Update
 * handles the flag, clears it and starts the next delay. OnGUI ends the battle two seconds after a
 * blood slider reaches 0.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class actioncat : MonoBehaviour {
	Animator anim;
    Animator enemyAnim;
    public GameObject man;
    public GameObject cat;
    public GameObject magic;
	public GameObject magic2;
    public Slider slidermana;
	public Slider sliderblood;
	public Slider slidermana2;
	public Slider sliderblood2;
	public Text slidermanaText;
	public Text sliderbloodText;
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
        if (this.tag == "fashu")
        {
            anim.SetInteger("Action", 2);
            // Taking a click at 0 s: magic at 1.7 s, first damage at 2.6 s, fly at 3.6 s, magic2
            // at 5.9 s and the second damage at 9.6 s.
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
        // Clears Action as soon as the attack state is current, so the parameter is not left at 2
        // after Click.
        if (animatorInfo.IsName("Standing_2H_Magic_Attack_01"))
        {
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
			// Starting from 100, two casts bring this slider to 50 and then 0, which triggers the
			// victory branch in OnGUI.
			sliderblood.value -= 50;
			sliderbloodText.text = sliderblood.value + "/100";
			slidermana.value -= 20;
			slidermanaText.text = slidermana.value + "/100";
			minusLife = false;
			StartCoroutine(this.wait1(1.0f));
		}
		if(toFront == true)
		{
            enemyAnim.SetInteger("fly", 1);
			StartCoroutine(this.wait4(2.3f));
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
		// OnGUI can run several times per frame, and each call while the value is 0 starts another
		// wait5; the first one to finish sets battleOver.
		if(sliderblood.value == 0)
		{
			GUIStyle labelStyle = new GUIStyle(); 
			labelStyle.normal.background = null;    //这是设置背景填充的 
			labelStyle.normal.textColor = new Color(1,0,0);   //设置字体颜色的 
			labelStyle.fontSize = 40;       //当然，这是字体大小 
			GUI.Label (new Rect(200,100,80,60),"战斗胜利！",labelStyle);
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
			// Set again on every OnGUI call while this slider stays at 0.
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
