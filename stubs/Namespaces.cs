// Stand-in for outside code the scripts only name in using directives: DG.Tweening, MyScrollView, UnityStandardAssets.ImageEffects.
namespace DG.Tweening
{
    internal class Placeholder
    {
    }
}

namespace MyScrollView
{
    internal class Placeholder
    {
    }
}

namespace UnityStandardAssets.ImageEffects
{
    internal class Placeholder
    {
    }
}
