// A collider sized to the whole screen, as a full-screen panel's is in the editor: the engine's
// raycast hits it before anything behind it (farther from the camera), so those take no taps.
using UnityEngine;

public class FullScreenCollider : Collider
{
}
