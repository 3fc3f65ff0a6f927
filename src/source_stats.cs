/*
 * Inspector-set list of materials, each with a unit price, a stock count and a shortage warning
 * object.
 */
using UnityEngine;

public class source_stats : MonoBehaviour {

    [System.Serializable]
    public class sources
    {
        public int price;
        public int count; //재료 갯수
        public GameObject warning;
    }

    [SerializeField]
    public sources[] source_arr;


}
