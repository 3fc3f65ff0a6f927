/*
 * Holds the inspector-set references to each entry's UI pieces, grouped in small serializable
 * classes, for mandoo_stats to update; its arrays are read with the same entry index as
 * mandoo_arr.
 */
using UnityEngine;
using UnityEngine.UI;

public class mandoo_stats_sub : MonoBehaviour {
    [System.Serializable]
    public class mandooes_text
    {
        public Text s1_price;
        public Text s2_price;
        public Text s3_price;
        public Text s4_price;
        public Text s5_price;
        public Text s6_price;
    }

    [System.Serializable]
    [SerializeField]
    public class mandoo_name_gradeup
    {
        public Text name;
        public Text button_text;
        public GameObject button_text_object;
        public GameObject button_object;
        public Text buttontmp_text;
        public GameObject button_tmp_text;
        public GameObject info_tab;
        public GameObject recipe_object;
        public Text text_recipe;
    }

    [System.Serializable]
    [SerializeField]
    public class mandoo_GradeStar
    {
        public GameObject star01;
        public GameObject star02;
        public GameObject star03;
        public GameObject star04;
        public GameObject star05;
        public GameObject star06;
    }

    [System.Serializable]
    [SerializeField]
    public class mandoo_Grade_gage
    {
        public GameObject grade_gage;
        public Image grade_gage_bar;
        public Text grade_gage_text;
    }
    [System.Serializable]
    [SerializeField]
    public class mandoo_source {
        public int source_grade; //소스 가격이 올라가는 개발 등급갑
        public int[] source;
    }

    [SerializeField]
    public mandoo_stats_sub.mandoo_name_gradeup[] gradeUPbutton_text_arr;
    public mandoo_stats_sub.mandooes_text[] mandootext_arr;
    public mandoo_stats_sub.mandoo_GradeStar[] mandoo_GradeStar_arr;
    public mandoo_stats_sub.mandoo_Grade_gage[] mandoo_grade_gage_arr;
    public GameObject[] mandoo_thumbnail;
    public GameObject[] mandoo_alarm;
    public mandoo_stats_sub.mandoo_source[] mandoo_source_arr;
}
