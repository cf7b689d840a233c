// Stand-in for the Lean Touch plug-in (not Lean Touch): a finger's drag delta and the selectable marker component.
using UnityEngine;

namespace Lean.Touch
{
    // One touch. Headless there is no touch screen, so whoever drives a drag sets ScreenDelta (pixels moved this frame).
    public class LeanFinger
    {
        public Vector2 ScreenDelta { get; set; }
    }

    // Marks an object the player can select by touch; the scripts only fetch it with GetComponent.
    public class LeanSelectable : MonoBehaviour { }
}
