using UnityEngine;

/// <summary>
/// Platform that travels from each of its points to the next at speed units per second, and from
/// the last back to the first. PlatformCatcher carries whatever stands on it.
/// </summary>
public class MovingPlatform : MonoBehaviour
{
    [SerializeField] private Transform[] points;
    [SerializeField] private float speed = 2f;

    private float initSpeed;
    private Vector2[] pointsV2;
    private int nextPoint;

    /// <summary>
    /// The points are read once, so they may be children of the platform.
    /// </summary>
    private void Awake()
    {
        initSpeed = speed;

        pointsV2 = new Vector2[points.Length];
        for (int i = 0; i < points.Length; i++)
        {
            pointsV2[i] = points[i].position;
        }
    }

    private void Update()
    {
        transform.position = Vector2.MoveTowards(transform.position, pointsV2[nextPoint], speed * Time.deltaTime);

        if ((Vector2)transform.position == pointsV2[nextPoint])
        {
            nextPoint = (nextPoint + 1) % pointsV2.Length;
        }
    }

    /// <summary>
    /// Time stop: the platform halts where it is.
    /// </summary>
    public void SetSpeedTo0()
    {
        speed = 0;
    }

    public void SetSpeedToInit()
    {
        speed = initSpeed;
    }
}
