// Stand-in for DG.Tweening.DOTween: creates sequences and kills tweens by target.
namespace DG.Tweening
{
    public static class DOTween
    {
        public static Sequence Sequence()
        {
            return TweenManager.Add(new Sequence());
        }

        public static void Kill(object targetOrId, bool complete = false)
        {
            TweenManager.Kill(targetOrId, complete);
        }
    }
}
