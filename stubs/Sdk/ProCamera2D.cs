// Stand-in for ProCamera2D (Com.LuisPedroFonseca.ProCamera2D), used by CollisionStickman: a
// camera-follow behaviour that the game only switches off. There is no camera to move.
namespace Com.LuisPedroFonseca.ProCamera2D
{
    public class ProCamera2D : UnityEngine.MonoBehaviour
    {
    }
}
