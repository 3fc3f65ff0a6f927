// Stand-in for DOTween: a script names its namespace in a using line and calls nothing of it.
namespace DG.Tweening { }
