/// <summary>
/// The dog's stats that wears raise: the caps of food, health and the bag, sight and courage.
/// </summary>
public enum BuffType
{
    FOOD_MAX,
    HP_MAX,
    BAG_MAX,
    EYE,
    FEAR
}
