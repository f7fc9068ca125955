using UnityEngine;

public class tishichufa : MonoBehaviour {
	public GameObject tishi;
	// Use this for initialization
	void Start () {
		tishi.SetActive(false);
	}
	/// <summary>
	/// Keeps the hint shown while something stays in the zone; nothing hides it again.
	/// </summary>
	void OnTriggerStay(Collider other) {
		tishi.SetActive(true);
    }
	// Update is called once per frame
	void Update () {
	
	}
}
