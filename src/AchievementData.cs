/*
 * Serialized setup for achievements and the condition types they track. An AchievementData holds
 * an ordered array of conditions, and the condition at index i defines stage i of that
 * achievement: its type, target, award and stage options. Flags on AchievementData change how
 * every stage counts progress, and its Guid keys the saved progress record.
 */
using System;
using UnityEngine;
[Serializable]
public class AchivementAwardEntry
{
    public AbstractItem item;
    /// <summary>
    /// Serialized privately and exposed read-only through countSize, which is the amount passed
    /// when the award item is granted.
    /// </summary>
    [SerializeField] private int count;

    public int countSize
    {
        get { return count; }
    }
}

[Serializable]
public class AchievementCondition
{
    public AchievementConditionTypes type;
    /// <summary>
    /// Target compared with progress in CheckComplete; it is also inserted into the localized task
    /// text.
    /// </summary>
    public int maxProgress;
    public AchivementAwardEntry[] award;
    /// <summary>
    /// When true, the task text key gets the stage number appended, so each stage has its own text.
    /// </summary>
    public bool overrideTask;
    /// <summary>
    /// Matched against the item of USE_ITEM events.
    /// </summary>
    public AbstractItem item;
    public string AndroidID;
    /// <summary>
    /// When true, the previous stage's progress is sent to this stage as it starts.
    /// </summary>
    public bool CanGetPreviousProgress;
}

public class AchievementData : MonoBehaviour
{
    public AchievementCondition[] conditions;
    [UniqueIdentifierAttribute]
    public string Guid;
    /// <summary>
    /// Padded to two digits to build the task text key.
    /// </summary>
    public int numberInGameCenter;
    public bool ShowAsBool;
    /// <summary>
    /// When true, each progress event replaces the progress instead of adding to it.
    /// </summary>
    public bool SetInsteadOfAddProgress;
    //if progress lower than maxProgress
    public bool LowInsteadOfHightProgress;
}

/// <summary>
/// Marker attribute with no members of its own.
/// </summary>
public class UniqueIdentifierAttribute : PropertyAttribute
{
}

public class UniqueId : MonoBehaviour
{
    [UniqueIdentifierAttribute]
    public string uniqueId;
}

public enum AchievementConditionTypes
{
    NONE,
    MAX_VEGETABLE_LEVEL,
    MAX_VEGETABLE_LEVELS_SUM,
    FIRST_ENERGY_UNLOCKED,
    FIRST_ENERGY_EQUIPED,
    FIRST_DECORATION,
    MAX_BED_LEVEL,
    MAX_MONEY_FOR_TIME,
    MAX_FARM_LEVEL,
    UPGRADE_INSTRUMENT,
    LOCATION_OPENED,
    GET_ENERGY_PERCENT_STORE,
    BREED_ANIMAL,
    MAX_SAME_DECORATIONS,
    REACH_ENERGY_CAP,
    DECORATED_ALL_FRUITS_DELETED,
    LEVEL_UP,
    GET_VEGETABLE,
    ENERGY_MORE_END_TIME,
    VISIT_STORY,
    CATCH_LIGHT,
    ENERGY_FROM_VEGETABLE,
    ENERGY_FROM_VEGETABLE_WITH_FRUIT,
    ENERGY_FROM_VEGETABLE_WITH_MOUNTAIN_MARKER,
    VEGETABLE_HALF_TIME,
    DESERT_LEVEL,
    FLOWER_LEVEL,
    HEALTH,
    POINTS_WORST_ENERGY,
    ENERGY_DRANK_FROM_STORENGTH,
    GET_ENERGY_PERCENT_STORE_LOWER,
    FBLOGIN,
    SHARE,
    FOR_TIME_LIKE_THAT,
    GATHERING_WITH_REQUEST,
    WITHOUT_DECORATION,
    USE_ITEM,
    GET_ENERGY_ONE_CLICK,
    SECRET_VEGETABLE,
    TIGER_CATCH_ANIMAL,
    WITHOUT_EATING,
    CONSTRUCT_METAMARKER,
    USED_TILES,
    DESERT_WETTED,
    EGG_COLLECTED,
    DIG_GIFT_BOX ,
    UPGRADED_CATALPA,
    PEANUT_TREE_TIME ,
    VEGETABLE_TIME ,
    STAND_ON_THATTELITE ,
    VISITE_HILL ,
    INFINITE_STORE_ENERGY ,
    FLOWER_PLANTED ,
    SET_COMMENT ,
    GIVE_FLASK ,
    GATE_OPENED ,
    PUMPKIN_TIME,
    CATALPA_ON_SAND,
    WATTER_SNOW_VEGETABLES,
    FLOWER_DIFFERENT,
    ASTRONAUT_COMPLETE,
    UPGRADED_SECRET_VEGETABLE ,
    METEORITE_COMPLETE ,
    TIGER_STATUE_PLACED,
    TIGER_NECKLACE ,
    COME_TO_HOME_WITH_LOW_ENERGY,
    DECORATION_PLANTED,
    LOOK_FOR_BIRD,
}
