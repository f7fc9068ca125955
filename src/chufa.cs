using UnityEngine;

public class chufa : MonoBehaviour {
	public GameObject fenghuang;
	// Use this for initialization
	void Start () {
	
	}
	/// <summary>
	/// Hides the phoenix and adds the battle scene to the current one.
	/// </summary>
	void OnTriggerEnter(Collider other) {
		fenghuang.SetActive(false);
        Application.LoadLevelAdditive("battle");
        
    }
	// Update is called once per frame
	void Update () {
	
	}
}
