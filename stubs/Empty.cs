// Stand-ins for DOTween (DG.Tweening) and PoolManager (PathologicalGames): the scripts import these
// namespaces but use nothing from them.
namespace DG.Tweening { }

namespace PathologicalGames { }
