using UnityEngine;

public class chuansong : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	/// <summary>
	/// Any collider entering, not just the player, loads the "heaven" scene.
	/// </summary>
	void OnTriggerEnter(Collider other) {
        
            Application.LoadLevel("heaven");
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
