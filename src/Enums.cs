/// <summary>
/// Products by index in mandoo_arr. 1, 18, 31, 39 and 41 come only from quests 0, 5, 6, 10 and 12;
/// 42 and 43 are the special products click places for bun 1 and bun 2.
/// </summary>
public enum mandooname {
    오리지널_슈퍼1 = 1,
    레드_크랜2 = 2,
    치즈볼리그 = 18,
    파티_스펜서 = 31,
    미트_더블_하이쯔 = 39,
    드래곤 = 41,
    골든주1 = 42,
    골든주2 = 43
}

/// <summary>
/// Slots in upgrade_arr: 0 the production employee, 1 the sales employee, 6 the contract truck.
/// </summary>
public enum upgrade {
    제조속도 = 0,
    판매주기 = 1,
    계약창 = 6
}

/// <summary>
/// Passed to upgrade_sell, where 0 would mean an ad reward.
/// </summary>
public enum sell {
    황금주2 = 2
}

/// <summary>
/// Ingredient slots in source_arr.
/// </summary>
public enum source {
    검은색 = 5
}

/// <summary>
/// Recipes a contract gives.
/// </summary>
public enum recipe {
    아침배달업자 = 1,
    점식배달업자 = 2,
    딜리버리왕 = 3,
    영수증왕 = 4
}
