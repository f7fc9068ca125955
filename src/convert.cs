using UnityEngine;

public class convert : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	/// <summary>
	/// Button handler that loads "Main".
	/// </summary>
	public void Click(){
		Application.LoadLevel("Main");
	}
	/// <summary>
	/// Plays this object's AudioSource when anything enters the trigger.
	/// </summary>
	void OnTriggerEnter(Collider other) {
		GetComponent<AudioSource>().Play();
	}
	// Update is called once per frame
	void Update () {
	
	}
}
