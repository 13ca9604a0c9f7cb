// Stand-in for the DOTween library: the scripts only name its namespace.
namespace DG.Tweening
{
}
