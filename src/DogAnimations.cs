/// <summary>
/// The dog's animations; DogAnimator maps each one to its skeleton animation name.
/// </summary>
public enum DogAnimations
{
    Idle,
    Walk,
    Dig,
    Fly,
    Sleep,
    FoodIsComing
}
