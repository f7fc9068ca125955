using UnityEngine;
using System.Collections;

/// <summary>
/// Shows the dialogue canvas after the set delay, then hides it 1.8 seconds later.
/// </summary>
public class duihua : MonoBehaviour {
	public GameObject canvas;
	public float time;
	bool showCanvas;
	bool hideCanvas;
	// Use this for initialization
	void Start () {
		canvas.SetActive(false);
		StartCoroutine(this.wait(this.time));
	}
	IEnumerator wait(float time) {
        yield return new WaitForSeconds(time);
		showCanvas = true;
    }
	IEnumerator wait1(float time) {
        yield return new WaitForSeconds(time);
		hideCanvas = true;
    }
	// Update is called once per frame
	void Update () {
		// Checked first so that clearing showCanvas stops the canvas from being shown again.
		if(hideCanvas == true)
		{
			showCanvas=false;
			canvas.SetActive(false);
		}
		if(showCanvas == true)
		{
			canvas.SetActive(true);
			// Runs on every frame while showCanvas is set, so several wait1 coroutines may be
			// started.
			StartCoroutine(this.wait1(1.8f));
		}
	}
}
