/*
 * Marks itself lit when Jump is pressed while a collider stays in its trigger, spawning a frame
 * copy 10 units above. lighting is never reset.
 */
using UnityEngine;


    public class zhuzi : MonoBehaviour
    {
        public GameObject frame;
        private bool lighting;
        void Start()
        {
        }
        void OnTriggerStay(Collider other)
        {
			// Each press during a stay spawns another frame copy.
			if (Input.GetButtonDown("Jump"))
			{
				lighting=true;
				Vector3 v3 = new Vector3(this.gameObject.transform.position.x, this.gameObject.transform.position.y+10,this.gameObject.transform.position.z);//光的位置
				Instantiate(frame, v3, Quaternion.identity);
			}
        }
		public bool IsLight()
        {
            return lighting;
        }
        void Update()
        {
		
        }
    }
