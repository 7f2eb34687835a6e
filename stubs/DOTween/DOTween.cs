// Stand-in for the DOTween animation library: the scripts only import DG.Tweening and call
// nothing in it, so one empty type makes the namespace exist.
namespace DG.Tweening
{
    public static class DOTween
    {
    }
}
