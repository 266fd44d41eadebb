// Stand-in for Unity's Scene: not the real engine.
namespace UnityEngine.SceneManagement;

public struct Scene
{
    internal bool valid;

    public bool IsValid() => valid;
}
