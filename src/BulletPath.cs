/*
 * A base for bullets that fly two waypoint legs. StartMove records the owner, the player and the
 * start point, lets the subclass fill path in SetPath, and arms step 0. Each Update moves toward
 * path[step] at moveSpeed, re-aiming first if that leg is set to Everytime. When within
 * Distance[step], it runs the leg's hook. The bullet is destroyed once its owner's CurrentHP is 0
 * or less, and it holds still while theWorld is set.
 */
using UnityEngine;

public class BulletPath : Bullet
{
    public float moveSpeed;
    protected GameObject ai;
    protected GameObject player;
    protected Vector2 initPosition;
    protected Vector2[] path = new Vector2[2];
    protected SetTimes[] pathTimes = new SetTimes[2];
    /// <summary>
    /// Arrival tolerances. Both default to 0, which MoveTowards can still meet because it stops
    /// exactly on the target.
    /// </summary>
    protected int[] Distance = new int[2];
    /// <summary>
    /// At -1 neither leg runs; StartMove sets it to 0.
    /// </summary>
    int step = -1;
    public enum SetTimes
    {
        Once,
        Everytime
    }
    public override void Update()
    {
        base.Update();
        if (ai.GetComponent<AI>().CurrentHP <= 0)
        {
            Destroy(gameObject);
        }
        if (theWorld)
        {
            return;
        }
        if (step == 0)
        {
            if (pathTimes[step] == SetTimes.Everytime)
            {
                SetPathEverytime0();
            }
            transform.position = Vector2.MoveTowards(transform.position, path[step], Time.deltaTime * moveSpeed);
            if (Vector2.Distance(path[step], transform.position) <= Distance[0])
            {
                Step1DoSomething();
                step = 1;
            }
        }
        else if (step == 1)
        {
            if (pathTimes[step] == SetTimes.Everytime)
            {
                SetPathEverytime1();
            }
            transform.position = Vector2.MoveTowards(transform.position, path[step], Time.deltaTime * moveSpeed);
            if (Vector2.Distance(path[step], transform.position) <= Distance[1])
            {
                // Step stays 1, so this hook runs on every frame the bullet remains within
                // Distance[1].
                Step2DoSomething();
            }
        }
    }

    public virtual void StartMove(GameObject goAI, GameObject goPlayer)
    {
        ai = goAI;
        player = goPlayer;
        initPosition = transform.position;
        SetPath();
        step = 0;
    }

    protected virtual void SetPath()
    {
    }

    protected virtual void SetPathEverytime0()
    {
    }

    protected virtual void SetPathEverytime1()
    {
    }

    protected virtual void Step1DoSomething()
    {

    }

    protected virtual void Step2DoSomething()
    {

    }
}
