/*
 * Serializable fields matching the fan settings that Raycast.RaycastCircle takes.
 */
using UnityEngine;

[System.Serializable]
public class RaycastList
{
    public int InitAngle;

    public int RaycastAccurate;
    public float Distance;

    public Vector2 RaycastOriginOffset = new Vector2(0, 0);
}
