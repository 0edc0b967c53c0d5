// Stand-in for DG.Tweening.RotateMode: shortest way or the literal angles (beyond 360).
namespace DG.Tweening
{
    public enum RotateMode
    {
        Fast,
        FastBeyond360
    }
}
