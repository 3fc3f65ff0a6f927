/*
 * Tapping a field spot sells its dumpling when that spot's mandoo_able is 1.
 */
using UnityEngine;

public class click_field : MonoBehaviour {
    public int spot_num;

    void OnMouseDown() {
        if (h.script._world.field_num[spot_num].mandoo_able.Equals(1)) { //만두스폿에 만두가 있을 경우
            h.script._world.sell_mandoo(spot_num,0);
        }
    }
}
