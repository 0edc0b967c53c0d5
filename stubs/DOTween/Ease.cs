// Stand-in for DG.Tweening.Ease: the easing curves the game names, plus DOTween's default OutQuad.
namespace DG.Tweening
{
    public enum Ease
    {
        Linear,
        OutQuad,
        InBounce,
        OutBounce,
        InOutCubic
    }
}
