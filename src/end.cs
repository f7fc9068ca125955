/*
 * Hides xuannv while a collider stays in this trigger. Once one leaves, it hides taizi and
 * disables its BoxCollider, and two seconds later Update loads the end scene.
 */
using UnityEngine;
using System.Collections;

public class end : MonoBehaviour {
	public GameObject taizi;
	public GameObject xuannv;
	public GameObject man;
	bool loadEnd = false;
	// Use this for initialization
	void Start () {
	
	}
	IEnumerator wait(float time) {
        yield return new WaitForSeconds(time);
		loadEnd = true;
    }
	void OnTriggerStay(Collider other) {
		xuannv.SetActive(false);
		
    }
	void OnTriggerExit(Collider other) {
		taizi.GetComponent<BoxCollider>().enabled = false;
		taizi.SetActive(false);
		StartCoroutine(this.wait(2.0f));
    }
	// Update is called once per frame
	void Update () {
		if(loadEnd == true)
		{
			Application.LoadLevel("end");
		}
	}
}
