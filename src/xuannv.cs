using UnityEngine;

public class xuannv : MonoBehaviour {
	int step;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// The step grows by 2 for each of 50 frames; steps are frame-based, not time-based, so the
		// speed depends on the frame rate.
		if(step<100){
		gameObject.transform.Translate(-step,step,-step);//位置变换
		step = step + 2;}
	}
}
