// Stand-in for UnityEngine: the two classes that the plugin and the other stand-ins name.
namespace UnityEngine
{
    /// <summary>
    /// This is a plain class here, so new works; Unity warns when a MonoBehaviour is created with
    /// new.
    /// </summary>
    public class MonoBehaviour { }

    public class Sprite { }
}
