using UnityEngine;

/// <summary>
/// Camera zone. Its BoxCollider2D is the area that selects it; up, down, left and right bound the
/// camera position from the zone's position, in screens: left and right times 25 units, up and
/// down times 14 (CameraController.SetBounds).
/// </summary>
[RequireComponent(typeof(BoxCollider2D))]
public class CameraTrigger : MonoBehaviour
{
    public float up;
    public float down;
    public float left;
    public float right;
}
