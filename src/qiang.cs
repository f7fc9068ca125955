/*
 * Hides cat at start. When a collider enters, it shows cat, enables every MeshRenderer under this
 * object, inactive ones included, and moves the entering object to x = 560 at cat's height and
 * depth.
 */
using UnityEngine;

public class qiang : MonoBehaviour{
	public GameObject cat;
	// Use this for initialization
	void Start () {
		cat.SetActive(false);
    }
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnTriggerEnter(Collider other) {
		
        cat.SetActive(true);

        MeshRenderer[] renderers = this.gameObject.GetComponentsInChildren<MeshRenderer>(true);

        foreach (MeshRenderer meshrenderer in renderers)
        {

            meshrenderer.enabled = true;
        }
		 other.gameObject.transform.position = new Vector3(560, cat.transform.position.y, cat.transform.position.z);
    }
}
