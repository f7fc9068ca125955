using UnityEngine;

public class chucat : MonoBehaviour {
	public GameObject man;
	public GameObject cat;
	public GameObject plain;
	// Use this for initialization
	void Start () {
	
	}
	
	/// <summary>
	/// Hides the cat and its floor, then loads the cat battle on top of the current scene.
	/// </summary>
	void OnTriggerEnter(Collider other) {
		
        // Turns the triggers off before deactivating, so the zone cannot fire again.
        plain.GetComponent<MeshCollider>().isTrigger = false;//取消平底触发
		cat.GetComponent<CapsuleCollider>().isTrigger = false;//取消碰撞体
		cat.SetActive(false);//隐藏猫
		plain.SetActive(false);
		
		Application.LoadLevelAdditive("battlecat");
		
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
