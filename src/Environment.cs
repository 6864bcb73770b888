using UnityEngine;

/// <summary>
/// Scene object tagged "Environment" that a time stop freezes: its animation stops and its body
/// holds still; TheWorldExit gives both back as they were.
/// </summary>
public class Environment : MonoBehaviour
{
    private Animator animator;
    private Rigidbody2D body2D;
    private RigidbodyType2D initBodyType;
    private Vector2 initVelocity;

    private void Awake()
    {
        animator = GetComponent<Animator>();
        body2D = GetComponent<Rigidbody2D>();
    }

    public void TheWorld()
    {
        if (animator != null) animator.speed = 0;

        if (body2D != null)
        {
            // Kinematic keeps gravity from moving the body while it is stopped.
            initBodyType = body2D.bodyType;
            initVelocity = body2D.velocity;
            body2D.bodyType = RigidbodyType2D.Kinematic;
            body2D.velocity = new Vector2(0, 0);
        }
    }

    public void TheWorldExit()
    {
        if (animator != null) animator.speed = 1;

        if (body2D != null)
        {
            body2D.bodyType = initBodyType;
            body2D.velocity = initVelocity;
        }
    }
}
