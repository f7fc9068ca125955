using UnityEngine;

public class AnimControl : MonoBehaviour {
	private Animator anim;

	// Use this for initialization
	void Start () {
		anim=GetComponent<Animator>();

		
	}
	
	// Update is called once per frame
	void Update () {
		// "Run" is 1 only while W is held and falls back to 0 on release.
		if(Input.GetKey(KeyCode.W))
		{
			anim.SetInteger("Run",1);
		}
		else
		{
			anim.SetInteger("Run",0);
		}
	
	}

}
