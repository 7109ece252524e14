// Stand-in for Unity packages that the scripts name in usings but call nothing from, and the
// post-processing stack's behaviour, which the graphics settings switch on and off.
namespace UnityEngine.Events
{
}

namespace UnityEngine.Advertisements
{
}

namespace AdvancedUtilities.ObjectBehaviors
{
}

namespace UnityEngine.PostProcessing
{
    public class PostProcessingBehaviour : MonoBehaviour
    {
    }
}
