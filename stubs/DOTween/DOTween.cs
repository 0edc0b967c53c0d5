// Stand-in for DG.Tweening.DOTween: creates sequences and kills tweens by target.
namespace DG.Tweening
{
    public static class DOTween
    {
        public static Sequence Sequence()
        {
            return TweenManager.Add(new Sequence());
        }

        public static int Kill(object targetOrId, bool complete = false)
        {
            return TweenManager.Kill(targetOrId, complete);
        }
    }
}
