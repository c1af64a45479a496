// Stand-in for DOTween: the game's scripts only import its namespace.
namespace DG.Tweening
{
}
