// Stand-in for Odin Inspector's SerializedMonoBehaviour (RankBoard's base class): a MonoBehaviour and nothing more.
namespace Sirenix.OdinInspector
{
    public class SerializedMonoBehaviour : UnityEngine.MonoBehaviour { }
}
