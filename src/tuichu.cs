using UnityEngine;

public class tuichu : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	/// <summary>
	/// Quit has no effect in the editor.
	/// </summary>
	public void Click() {
		Application.Quit();
	}
	// Update is called once per frame
	void Update () {
	
	}
}
