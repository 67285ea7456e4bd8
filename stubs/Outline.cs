// Stand-in for the outline effect (cakeslice.Outline): nothing is drawn; the outline shows while
// it is enabled.
namespace cakeslice
{
    public class Outline : UnityEngine.MonoBehaviour
    {
    }
}
