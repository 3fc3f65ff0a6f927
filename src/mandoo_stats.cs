/*
 * Keeps the per-item data for the mandoo entries and drives their progression; its loops cover
 * indices 0 to 41. Recipes are granted at random to entries still short of their recipe target. An
 * entry opens once its recipe count reaches that target, and later grade-ups cost gold after
 * enough sales. unactive_mandoo_num is the shared pool of entries that can still receive recipes.
 * check_mandooGrade rebuilds that pool, refreshes every entry's button, gauge and stars, and then
 * saves, and the grade and recipe changes here are followed by a call to it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class mandoo_stats : MonoBehaviour {
    [System.Serializable]
    public class mandooes
    {
        public GameObject mandoo_object;
        public string name;
        public Sprite img;
        public int grade;
        public int sellcount;
        /// <summary>
        /// recipe is the number of recipes collected; recipe_grade indexes maxrecipe to give the
        /// count needed to open the entry.
        /// </summary>
        public int recipe;
        public int recipe_grade;

        public float open_sell_price;
        public float[] sellprice_arr;

        public float open_grade_price;
        /// <summary>
        /// Indexed by grade - 1, this gives the gold cost of moving from the current grade to the
        /// next; for example, grade 2 costs grade_price_arr[1].
        /// </summary>
        public float[] grade_price_arr;
    }

    [SerializeField]
    public mandooes[] mandoo_arr;

    /// <summary>
    /// Sales required at each grade, indexed by the current grade; it needs an entry at index 6,
    /// because entries at grade 6 still read it.
    /// </summary>
    public int[] maxcount;
    /// <summary>
    /// Recipes required to open an entry, indexed by its recipe_grade.
    /// </summary>
    public int[] maxrecipe;
    /// <summary>
    /// Scratch arrays filled by recipe_get with the entry index and the amount granted for each
    /// draw, then read back to build the popup; they need at least n slots.
    /// </summary>
    public int[] tmp_recipe;
    public int[] tmp_recipe_getnum;

    public Text[] text_price;
    public Text[] text_source;
    /// <summary>
    /// Indices of entries that can still receive recipes, rebuilt by check_mandooGrade.
    /// </summary>
    public List<int> unactive_mandoo_num = new List<int>();

    /// <summary>
    /// Grants at most one recipe. The first draw passes when Random.Range(0, develop_moveUp) is 4
    /// or less, which is 5 of 10 values when develop_moveUp is 10 and 5 of 8 when it is 8. When
    /// more than 25 entries are waiting, 9 of 11 second draws pick among the first eight list
    /// positions, and the rest pick from the whole list.
    /// </summary>
    public void recipe_get_basic() {      
        if (h.script._mandoo_stats.unactive_mandoo_num.Count > 0)
        {
            int random_num = Random.Range(0, h.script._move.develop_moveUp);
            if (random_num <= 4)
            {
                if (h.script._mandoo_stats.unactive_mandoo_num.Count > 25)
                {
                    int random_num2 = Random.Range(0, 11);

                    if(random_num2 <= 8)
                    {
                        int random_recipe = Random.Range(0, 8);
                        mandoo_arr[unactive_mandoo_num[random_recipe]].recipe++;
                        h.script._world.effect_text(random_recipe);
                    }
                    else
                    {
                        recipe_get_basic_sub();
                    }
                }
                else
                {
                    recipe_get_basic_sub();
                }
            }
        }
        // Runs even when nothing was granted, so the UI and the saved data are refreshed on every
        // call.
        check_mandooGrade();
    }

    public void recipe_get_basic_sub() {
        // Picks uniformly from every waiting entry; the list must not be empty, which
        // recipe_get_basic checks before calling.
        int random_recipe = Random.Range(0, h.script._mandoo_stats.unactive_mandoo_num.Count);
        mandoo_arr[unactive_mandoo_num[random_recipe]].recipe++;
        h.script._world.effect_text(random_recipe);
    }
    
    /// <summary>
    /// Makes n draws of 3 to 6 recipes each, since Random.Range(3, 7) excludes 7, and reports them
    /// in the system popup. With more than 25 waiting entries each draw picks among the first 15
    /// list positions, and otherwise from the whole list. The list is not rebuilt between draws, so
    /// the same entry can be drawn again and can pass its target within one call.
    /// </summary>
    public void recipe_get(int n) {
        if (h.script._mandoo_stats.unactive_mandoo_num.Count > 0)
        {
            int random_recipe;
            int random_recipe_getnum;
            for (int i = 0; i < n; i++)
            {

                if (h.script._mandoo_stats.unactive_mandoo_num.Count > 25)
                {
                    random_recipe = Random.Range(0, 15);
                    random_recipe_getnum = Random.Range(3, 7);
                    mandoo_arr[unactive_mandoo_num[random_recipe]].recipe += random_recipe_getnum;
                    tmp_recipe[i] = unactive_mandoo_num[random_recipe];
                    tmp_recipe_getnum[i] = random_recipe_getnum;
                }
                else {
                    random_recipe = Random.Range(0, h.script._mandoo_stats.unactive_mandoo_num.Count);
                    random_recipe_getnum = Random.Range(3, 7);
                    mandoo_arr[unactive_mandoo_num[random_recipe]].recipe += random_recipe_getnum;
                    tmp_recipe[i] = unactive_mandoo_num[random_recipe];
                    tmp_recipe_getnum[i] = random_recipe_getnum;
                }       
            }
            h.script._world.system_pop.SetActive(true);
            // Only n of 1, 2 or 4 writes the popup text; for other values the recipes are still
            // granted, but the text is left as it was.
            switch (n)
            {
                case 1:
                    // Each line shows the entry's name in cyan followed by the amount granted, for
                    // example "name : 5".
                    h.script._world.system_text.text = string.Format("{0}\n\n<color=#00FFFFFF>{1}</color> : {2}",
                    h.script._world.lang.getString("get_recipe"), h.script._mandoo_stats.mandoo_arr[tmp_recipe[0]].name,
                    tmp_recipe_getnum[0]);
                    break;
                case 2:
                    h.script._world.system_text.text = string.Format("{0}\n\n<color=#00FFFFFF>{1}</color> : {2}\n<color=#00FFFFFF>{3}</color> : {4}",
                    h.script._world.lang.getString("get_recipe"), h.script._mandoo_stats.mandoo_arr[tmp_recipe[0]].name,
                    tmp_recipe_getnum[0], h.script._mandoo_stats.mandoo_arr[tmp_recipe[1]].name, tmp_recipe_getnum[1]);
                    break;
                case 4:
                    h.script._world.system_text.text = string.Format("{0}\n\n<color=#00FFFFFF>{1}</color> : {2}\n<color=#00FFFFFF>{3}</color> : {4}\n<color=#00FFFFFF>{5}</color> : {6}\n<color=#00FFFFFF>{7}</color> : {8}",
                    h.script._world.lang.getString("get_recipe"), h.script._mandoo_stats.mandoo_arr[tmp_recipe[0]].name,
                    tmp_recipe_getnum[0], h.script._mandoo_stats.mandoo_arr[tmp_recipe[1]].name, tmp_recipe_getnum[1],
                    h.script._mandoo_stats.mandoo_arr[tmp_recipe[2]].name, tmp_recipe_getnum[2],
                    h.script._mandoo_stats.mandoo_arr[tmp_recipe[3]].name, tmp_recipe_getnum[3]);
                    break;
            }

            check_mandooGrade();
            h.script._world.effect_sound_play(3);
        }
        else {
            // No entry is waiting for recipes, so popup 12 is shown and nothing is granted.
            h.script._world.system_POP(12); 
        }
    }

    /// <summary>
    /// Opens entry n by raising its grade, normally from 0 to 1. It then refreshes the grid and the
    /// developed list, runs the order and quest checks, and shows the new-entry popup.
    /// </summary>
    public void MandooOpen(int n) {
        h.script._mandoo_stats.mandoo_arr[n].grade++;
        h.script._mandoo_stats.check_mandooGrade();
        h.script._mandoo_stats.check_getmandoo();
        h.script._orderVC.check_sourceAlarm();
        h.script._questVC.check_Quest();
        h.script._world.system_POP_NewMandoo(n);
    }

    /// <summary>
    /// Grade 0 opens for free once recipes reach the target. Grades 1 to 5 need sellcount of at
    /// least maxcount[grade] and gold of at least grade_price_arr[grade - 1]. For example, at grade
    /// 3 with maxcount[3] = 50, reaching 50 sales and holding grade_price_arr[2] in gold raises the
    /// entry to 4 and resets its sales to 0.
    /// </summary>
    public void gradeUP(int n) { 
        //개발이 되려면 레시피가 재료에 맞는 양만큼 있어야 할 것
        if (h.script._mandoo_stats.mandoo_arr[n].grade.Equals(0))
        {
            if(mandoo_arr[n].recipe >= maxrecipe[mandoo_arr[n].recipe_grade])
            {
                MandooOpen(n);
            }
            else
            {
                h.script._world.system_POP(9);
            }
        }
        else if (h.script._mandoo_stats.mandoo_arr[n].grade <= 5)
        {
            if (h.script._mandoo_stats.mandoo_arr[n].sellcount >= h.script._mandoo_stats.maxcount[h.script._mandoo_stats.mandoo_arr[n].grade]) //판매 개수가 제한된 숫자보다 많을 때
            {
                if (h.script._world.gold >= h.script._mandoo_stats.mandoo_arr[n].grade_price_arr[h.script._mandoo_stats.mandoo_arr[n].grade - 1])
                {
                    // The float price is truncated by the int cast before it is subtracted, so a
                    // price of 99.9 takes 99 gold, while the check above compared gold against
                    // 99.9.
                    h.script._world.gold -= (int)h.script._mandoo_stats.mandoo_arr[n].grade_price_arr[h.script._mandoo_stats.mandoo_arr[n].grade - 1];
                    h.script._world.UpdateHUD();
                    h.script._mandoo_stats.mandoo_arr[n].grade++; //개발 올라가고
                    h.script._world.system_POP_mandooUP(n);
                    // Sales count toward the next grade starting from zero.
                    h.script._mandoo_stats.mandoo_arr[n].sellcount = 0; //판매 개수 초기화해주고
                    h.script._mandoo_stats.check_mandooGrade();
                }
                else
                {
                    h.script._world.system_POP(0);
                }
            }
            else
            {
                h.script._world.system_POP(8);
            }
        }
        else 
        {
            // For grade 6 and above the same sales and gold checks apply, reading maxcount[grade]
            // and grade_price_arr[grade - 1]. The gold is taken here, but the grade is not raised
            // in this method; instead the entry index is handed to the ads script and rewarded ad
            // 4 is shown.
            if (h.script._mandoo_stats.mandoo_arr[n].sellcount >= h.script._mandoo_stats.maxcount[h.script._mandoo_stats.mandoo_arr[n].grade]) //판매 개수가 제한된 숫자보다 많을 때
            {
                if (h.script._world.gold >= h.script._mandoo_stats.mandoo_arr[n].grade_price_arr[h.script._mandoo_stats.mandoo_arr[n].grade - 1])
                {
                    h.script._world.gold -= (int)h.script._mandoo_stats.mandoo_arr[n].grade_price_arr[h.script._mandoo_stats.mandoo_arr[n].grade - 1];
                    h.script._world.UpdateHUD();
                    h.script._unityads.mandoo_numN = n;
                    h.script._unityads.ShowRewardedAd(4); //광고를 무조건 한 번 봐야함
                }
                else
                {
                    h.script._world.system_POP(0);
                }
            }
            else
            {
                h.script._world.system_POP(8);
            }
        }
    }

    /// <summary>
    /// Shows or hides entry a's info panel.
    /// </summary>
    public void mandoo_infotab_enter(int a) {
        h.script._mandoo_stats_sub.gradeUPbutton_text_arr[a].info_tab.SetActive(true);
    }
    public void mandoo_infotab_exit(int a) {
        h.script._mandoo_stats_sub.gradeUPbutton_text_arr[a].info_tab.SetActive(false);
    }

    public void check_getmandoo() {
        // Rebuilds the world's list of developed entries, those at grade 1 or more, in index
        // order.
        h.script._world.mandoolist.Clear();
        for (int i = 0; i < 42; i++)
        {
            if (mandoo_arr[i].grade >= 1)
            {
                h.script._world.mandoolist.Add(i);
            }
        }
    }

    public void check_mandooGrade() {
        // The list is rebuilt from scratch on each call, so entries that were opened or reached
        // their target drop out.
        unactive_mandoo_num.Clear();

        for (int i = 0; i < 42; i++) {
            if (mandoo_arr[i].grade >= 1) //개발되었으면
            {
                h.script._mandoo_stats_sub.gradeUPbutton_text_arr[i].recipe_object.SetActive(false);
                // Resets the thumbnail tint to opaque white, which leaves the sprite's own colors
                // unchanged.
                h.script._mandoo_stats_sub.mandoo_thumbnail[i].GetComponent<Image>().color = new Color(255 / 255f, 255 / 255f, 255 / 255f, 255 / 255f);
                h.script._mandoo_stats_sub.gradeUPbutton_text_arr[i].name.text = mandoo_arr[i].name; //이름 표시
                h.script._mandoo_stats_sub.mandoo_grade_gage_arr[i].grade_gage.SetActive(true); //개발 게이지
                h.script._mandoo_stats_sub.gradeUPbutton_text_arr[i].button_text_object.SetActive(true);
                h.script._mandoo_stats_sub.gradeUPbutton_text_arr[i].button_tmp_text.SetActive(false);
                // The fill is sales divided by the target at this grade, so 3 of 10 gives 0.3; the
                // float casts avoid integer division, which would give 0.
                h.script._mandoo_stats_sub.mandoo_grade_gage_arr[i].grade_gage_bar.fillAmount = (float)mandoo_arr[i].sellcount
                    / (float)maxcount[mandoo_arr[i].grade]; //판매 개수
                h.script._mandoo_stats_sub.mandoo_grade_gage_arr[i].grade_gage_text.text = string.Format("{0} / {1}", mandoo_arr[i].sellcount,
                    maxcount[mandoo_arr[i].grade]); //개발 텍스트 표시
                // At the last grade the gauge and level-up button are hidden and the fixed text
                // object is shown instead.
                if (mandoo_arr[i].grade >= 6) //개발이 최종에 도달했을 때
                {   
                    h.script._mandoo_stats_sub.mandoo_grade_gage_arr[i].grade_gage.SetActive(false);
                    h.script._mandoo_stats_sub.gradeUPbutton_text_arr[i].button_tmp_text.SetActive(true);
                    h.script._mandoo_stats_sub.gradeUPbutton_text_arr[i].button_text_object.SetActive(false);
                }
            }
            else if (i.Equals(1) || i.Equals(18) || i.Equals(31) || i.Equals(39) || i.Equals(41)) {
                // Entries 1, 18, 31, 39 and 41 are never added to the recipe list; while unopened
                // they show the UI_menu2 label in cyan, in the current language's font.
                h.script._mandoo_stats_sub.gradeUPbutton_text_arr[i].text_recipe.text = string.Format("<color=cyan>{0}</color>", h.script._world.lang.getString("UI_menu2"));
                h.script._mandoo_stats_sub.gradeUPbutton_text_arr[i].text_recipe.font = h.script._world.font_arr[singletone.Instance.lang_num];
            }
            else
            {
                // Only unopened entries still below their recipe target can receive random
                // recipes; the counter is shown either way as recipe/target, for example 4/10.
                if (mandoo_arr[i].recipe < maxrecipe[mandoo_arr[i].recipe_grade])
                {
                    unactive_mandoo_num.Add(i);
                }
                h.script._mandoo_stats_sub.gradeUPbutton_text_arr[i].recipe_object.SetActive(true);
                h.script._mandoo_stats_sub.gradeUPbutton_text_arr[i].text_recipe.text = string.Format("{0}/{1}", mandoo_arr[i].recipe,
                maxrecipe[mandoo_arr[i].recipe_grade]);
            }

            // The button and stars are refreshed for every entry, whether opened or not.
            check_mandoostats_btn(i);
            check_mandooStar(i);
        }
        // Saves after the full pass, so any change followed by this call is persisted.
        h.script._world.Save_MandooData();
    }

    /// <summary>
    /// Sets entry n's grade-up button text and frame from its grade. Frame 3 means the next step is
    /// available, frame 0 or 1 means it is not, and frame 2 marks grade 6. Grades outside 0 to 6
    /// leave the button unchanged.
    /// </summary>
    public void check_mandoostats_btn(int n) {
        switch (mandoo_arr[n].grade) {
            case 0:
                if (mandoo_arr[n].recipe >= maxrecipe[mandoo_arr[n].recipe_grade])
                {
                    h.script._mandoo_stats_sub.gradeUPbutton_text_arr[n].buttontmp_text.text = string.Format("{0}\n{1}", mandoo_arr[n].name, h.script._world.lang.getString("upgrade_develop"));
                    h.script._mandoo_stats_sub.gradeUPbutton_text_arr[n].button_object.GetComponent<Image>().sprite = h.script._world.btn_frame_arr[3];
                }
                else
                {
                    h.script._mandoo_stats_sub.gradeUPbutton_text_arr[n].buttontmp_text.text = string.Format("{0}", mandoo_arr[n].name, h.script._world.lang.getString("upgrade_nondevelop"));
                    h.script._mandoo_stats_sub.gradeUPbutton_text_arr[n].button_object.GetComponent<Image>().sprite = h.script._world.btn_frame_arr[0];
                }
                break;
            case 1:
                // Grades 1 to 5 show the cost of the next grade, grade_price_arr[grade - 1],
                // truncated to long and formatted by Currency.currency; only the index differs
                // between these cases.
                h.script._mandoo_stats_sub.gradeUPbutton_text_arr[n].button_text.text = string.Format("{0}{1}", h.script._world.lang.getString("upgrade_levelup"),
            Currency.currency((long)mandoo_arr[n].grade_price_arr[0]));
                if(h.script._mandoo_stats.mandoo_arr[n].sellcount >= h.script._mandoo_stats.maxcount[h.script._mandoo_stats.mandoo_arr[n].grade])
                {
                    h.script._mandoo_stats_sub.gradeUPbutton_text_arr[n].button_object.GetComponent<Image>().sprite = h.script._world.btn_frame_arr[3];
                }
                else
                {
                    h.script._mandoo_stats_sub.gradeUPbutton_text_arr[n].button_object.GetComponent<Image>().sprite = h.script._world.btn_frame_arr[1];
                }
                break;
            case 2:
                h.script._mandoo_stats_sub.gradeUPbutton_text_arr[n].button_text.text = string.Format("{0}{1}", h.script._world.lang.getString("upgrade_levelup"),
            Currency.currency((long)mandoo_arr[n].grade_price_arr[1]));
                if (h.script._mandoo_stats.mandoo_arr[n].sellcount >= h.script._mandoo_stats.maxcount[h.script._mandoo_stats.mandoo_arr[n].grade])
                {
                    h.script._mandoo_stats_sub.gradeUPbutton_text_arr[n].button_object.GetComponent<Image>().sprite = h.script._world.btn_frame_arr[3];
                }
                else
                {
                    h.script._mandoo_stats_sub.gradeUPbutton_text_arr[n].button_object.GetComponent<Image>().sprite = h.script._world.btn_frame_arr[1];
                }
                break;
            case 3:
                h.script._mandoo_stats_sub.gradeUPbutton_text_arr[n].button_text.text = string.Format("{0}{1}",
             h.script._world.lang.getString("upgrade_levelup"), Currency.currency((long)mandoo_arr[n].grade_price_arr[2]));
                if (h.script._mandoo_stats.mandoo_arr[n].sellcount >= h.script._mandoo_stats.maxcount[h.script._mandoo_stats.mandoo_arr[n].grade])
                {
                    h.script._mandoo_stats_sub.gradeUPbutton_text_arr[n].button_object.GetComponent<Image>().sprite = h.script._world.btn_frame_arr[3];
                }
                else
                {
                    h.script._mandoo_stats_sub.gradeUPbutton_text_arr[n].button_object.GetComponent<Image>().sprite = h.script._world.btn_frame_arr[1];
                }
                break;
            case 4:
                h.script._mandoo_stats_sub.gradeUPbutton_text_arr[n].button_text.text = string.Format("{0}{1}", h.script._world.lang.getString("upgrade_levelup"),
            Currency.currency((long)mandoo_arr[n].grade_price_arr[3]));
                if (h.script._mandoo_stats.mandoo_arr[n].sellcount >= h.script._mandoo_stats.maxcount[h.script._mandoo_stats.mandoo_arr[n].grade])
                {
                    h.script._mandoo_stats_sub.gradeUPbutton_text_arr[n].button_object.GetComponent<Image>().sprite = h.script._world.btn_frame_arr[3];
                }
                else
                {
                    h.script._mandoo_stats_sub.gradeUPbutton_text_arr[n].button_object.GetComponent<Image>().sprite = h.script._world.btn_frame_arr[1];
                }
                break;
            case 5:
                h.script._mandoo_stats_sub.gradeUPbutton_text_arr[n].button_text.text = string.Format("{0}{1}", h.script._world.lang.getString("upgrade_levelup"),
            Currency.currency((long)mandoo_arr[n].grade_price_arr[4]));
                if (h.script._mandoo_stats.mandoo_arr[n].sellcount >= h.script._mandoo_stats.maxcount[h.script._mandoo_stats.mandoo_arr[n].grade])
                {
                    h.script._mandoo_stats_sub.gradeUPbutton_text_arr[n].button_object.GetComponent<Image>().sprite = h.script._world.btn_frame_arr[3];
                }
                else
                {
                    h.script._mandoo_stats_sub.gradeUPbutton_text_arr[n].button_object.GetComponent<Image>().sprite = h.script._world.btn_frame_arr[1];
                }
                break;
            case 6:
                h.script._mandoo_stats_sub.gradeUPbutton_text_arr[n].buttontmp_text.text = h.script._world.lang.getString("upgrade_levelcomplete");
                h.script._mandoo_stats_sub.gradeUPbutton_text_arr[n].button_object.GetComponent<Image>().sprite = h.script._world.btn_frame_arr[2];
                break;
        }

    }

    /// <summary>
    /// Turns on the first N star objects for grade N, up to 6. Stars are only switched on here and
    /// never off, and grade 0 changes nothing.
    /// </summary>
    public void check_mandooStar(int i) {
        switch (mandoo_arr[i].grade)
        {
            //개발되어있을 시
            case 1:
                h.script._mandoo_stats_sub.mandoo_GradeStar_arr[i].star01.SetActive(true);
                break;
            case 2:
                h.script._mandoo_stats_sub.mandoo_GradeStar_arr[i].star01.SetActive(true);
                h.script._mandoo_stats_sub.mandoo_GradeStar_arr[i].star02.SetActive(true);
                break;
            case 3:
                h.script._mandoo_stats_sub.mandoo_GradeStar_arr[i].star01.SetActive(true);
                h.script._mandoo_stats_sub.mandoo_GradeStar_arr[i].star02.SetActive(true);
                h.script._mandoo_stats_sub.mandoo_GradeStar_arr[i].star03.SetActive(true);
                break;
            case 4:
                h.script._mandoo_stats_sub.mandoo_GradeStar_arr[i].star01.SetActive(true);
                h.script._mandoo_stats_sub.mandoo_GradeStar_arr[i].star02.SetActive(true);
                h.script._mandoo_stats_sub.mandoo_GradeStar_arr[i].star03.SetActive(true);
                h.script._mandoo_stats_sub.mandoo_GradeStar_arr[i].star04.SetActive(true);
                break;
            case 5:
                h.script._mandoo_stats_sub.mandoo_GradeStar_arr[i].star01.SetActive(true);
                h.script._mandoo_stats_sub.mandoo_GradeStar_arr[i].star02.SetActive(true);
                h.script._mandoo_stats_sub.mandoo_GradeStar_arr[i].star03.SetActive(true);
                h.script._mandoo_stats_sub.mandoo_GradeStar_arr[i].star04.SetActive(true);
                h.script._mandoo_stats_sub.mandoo_GradeStar_arr[i].star05.SetActive(true);
                break;
            case 6:
                h.script._mandoo_stats_sub.mandoo_GradeStar_arr[i].star01.SetActive(true);
                h.script._mandoo_stats_sub.mandoo_GradeStar_arr[i].star02.SetActive(true);
                h.script._mandoo_stats_sub.mandoo_GradeStar_arr[i].star03.SetActive(true);
                h.script._mandoo_stats_sub.mandoo_GradeStar_arr[i].star04.SetActive(true);
                h.script._mandoo_stats_sub.mandoo_GradeStar_arr[i].star05.SetActive(true);
                h.script._mandoo_stats_sub.mandoo_GradeStar_arr[i].star06.SetActive(true);
                break;
        }
    }
}
