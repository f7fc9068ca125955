/*
 * Shows spark, hidden at start, on the first frame all four zhuzi report IsLight; nothing here
 * hides it again.
 */
using UnityEngine;


    public class xianshi : MonoBehaviour
    {
		public zhuzi zhu1;//4根柱子
		public zhuzi zhu2;
		public zhuzi zhu3;
		public zhuzi zhu4;
		public GameObject spark;
        void Start()
        {
			spark.SetActive(false);//鞭子隐藏
        }
        void Update()
        {
			
				if(zhu1.IsLight()==true && zhu2.IsLight()==true && zhu3.IsLight()==true && zhu4.IsLight()==true )
				{
					spark.SetActive(true);//获得奖励
				}
            
        }
    }
