using UnityEngine;

/// <summary>
/// Holds the shared scene components. Awake sets h.script, so other scripts can use it from Start
/// onward.
/// </summary>
public class GameScripts : MonoBehaviour {
    public world_stats _world;      //필드
    public click _click;        //클릭
    public move _move;      //손
    public mandoo _mandoo;      //만두 판매
    public source_stats _source_stats;      //재료
    public OrderVC _orderVC;        //주문
    public mandoo_stats _mandoo_stats;      //만두 계획
    public mandoo_stats_sub _mandoo_stats_sub;      //만두 재료
    public UpgradeVC _upgradeVC;        //업그레이드
    public EventVC _eventVC;        //이벤트
    public QuestVC _questVC;        //퀘스트
    public SetupVC _setupVC;        //설정
    public SubworkVC _subworkVC;        //업적
    public UnityAdsHelper _unityads;
    public GPGSscript _GPGS;        //GPGS
    public ObjectPoolManager _obj_pool;     //오브젝트 풀링
    public CoroutineScripts _coroutine;

	// Use this for initialization
    void Awake(){
        h.script = this;
    }
}
