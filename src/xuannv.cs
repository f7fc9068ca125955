using UnityEngine;

public class xuannv : MonoBehaviour {
	int i;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// The step grows by 2 for each of 50 frames; steps are frame-based, not time-based, so the
		// speed depends on the frame rate.
		if(i<100){
		gameObject.transform.Translate(-i,i,-i);//位置变换
		i = i + 2;}
	}
}
