/*
 * Casts a fan of 2D rays from an offset origin and returns the object of the first hit's
 * rigidbody, or null when no ray hits.
 */
using UnityEngine;

public static class Raycast
{
    public static GameObject RaycastCircle(Transform transform, bool IsFacingRight, LayerMask TargetLayerMask, Vector2 RaycastOriginOffset, int InitAngle, int RaycastAccurate, float Distance, Color color)
    {
        // Raycast 起始位置
        Vector2 position = new Vector2();
        // The x offset is mirrored when facing left.
        position.x = IsFacingRight ? transform.position.x + RaycastOriginOffset.x : transform.position.x - RaycastOriginOffset.x;
        position.y = transform.position.y + RaycastOriginOffset.y;

        Vector2 vector = new Vector2();

        for (int k = 0; k < RaycastAccurate; k++)
        {
            int ShootAngle = 0;
            if (IsFacingRight)
            {
                ShootAngle = k + InitAngle;
            }
            else
            {
                // Mirrors across the vertical, so step s becomes 180 minus 10s degrees; InitAngle
                // 0 with 3 rays gives 0, 10 and 20 facing right, and 180, 170 and 160 facing left.
                ShootAngle = 18 - (k + InitAngle);
            }

            // The direction is (cos, sin) of 10 * step degrees.
            float y = Mathf.Sin(Mathf.Deg2Rad * 10 * ShootAngle);
            float x = Mathf.Cos(Mathf.Deg2Rad * 10 * ShootAngle);
            vector.x = x;
            vector.y = y;

            RaycastHit2D RC = SetRaycast(position, vector, Distance, TargetLayerMask, color, true);

            // The loop stops at the first hit, so later angles are not cast.
            if (RC) return RC.rigidbody.gameObject;


        }
        return null;
    }

    public static RaycastHit2D SetRaycast(Vector2 rayOriginPoint, Vector2 rayDirection, float rayDistance, LayerMask mask, Color color, bool drawGizmo = false)
    {
        // The drawn ray always shows the full distance, whether or not it hits.
        if (drawGizmo == true)
            Debug.DrawRay(rayOriginPoint, rayDirection * rayDistance, color); // 在 Scene 窗口可见

        return Physics2D.Raycast(rayOriginPoint, rayDirection, rayDistance, mask);
    }

}
