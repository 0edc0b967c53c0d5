/// <summary>
/// An item that can be bought; OnBuy(true) puts a rolled one in the bag.
/// </summary>
public interface IBuyAble
{
    void OnBuy(bool b);
}
