using UnityEngine;
using System.Collections;

/// <summary>
/// Shows the dialogue canvas after the set delay, then hides it 1.8 seconds later.
/// </summary>
public class duihua : MonoBehaviour {
	public GameObject canvas;
	public float time;
	bool isflash;
	bool isflash1;
	// Use this for initialization
	void Start () {
		canvas.SetActive(false);
		StartCoroutine(this.wait(this.time));
	}
	IEnumerator wait(float time) {
        yield return new WaitForSeconds(time);
		isflash = true;
    }
	IEnumerator wait1(float time) {
        yield return new WaitForSeconds(time);
		isflash1 = true;
    }
	// Update is called once per frame
	void Update () {
		// Checked first so that clearing isflash stops the canvas from being shown again.
		if(isflash1 == true)
		{
			isflash=false;
			canvas.SetActive(false);
		}
		if(isflash == true)
		{
			canvas.SetActive(true);
			// Runs on every frame while isflash is set, so several wait1 coroutines may be
			// started.
			StartCoroutine(this.wait1(1.8f));
		}
	}
}
