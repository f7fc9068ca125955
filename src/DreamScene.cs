/*
 * Plays a timed ending sequence. Two seconds after start it swaps the AudioSource clip to newclip,
 * plays it and shows a message. Two seconds later it shows "End", and two seconds after that it
 * loads the Menu scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class DreamScene : MonoBehaviour {
	public Text text;
	bool showDream = false;
	bool showEnd = false;
	bool loadMenu = false;
	IEnumerator wait(float time){
		yield return new WaitForSeconds(time);
		showDream = true;
	}
	IEnumerator wait1(float time){
		yield return new WaitForSeconds(time);
		showEnd = true;
	}
	IEnumerator wait2(float time){
		yield return new WaitForSeconds(time);
		loadMenu = true;
	}
	public AudioClip newclip;

	// Use this for initialization
	void Start () {
		StartCoroutine (wait (2f));
	}
	
	// Update is called once per frame
	void Update () {
		if (showDream) {
			GetComponent<AudioSource>().clip=newclip;
			GetComponent<AudioSource>().Play();
			text.text = "原来是场梦。。。";
			// Clearing the flag here keeps the clip swap and the next timer from repeating every
			// frame.
			showDream = false;

			StartCoroutine (wait1 (2f));
		}
		if(showEnd){
			text.text = "End" ;
			StartCoroutine (wait2 (2f));
		}
		if(loadMenu){
			Application.LoadLevel ("Menu");
		}
	
	}
}
