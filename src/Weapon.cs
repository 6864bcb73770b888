/*
 * Base for weapons and bullets: it caches the animator and can deactivate its object after dur
 * seconds. While time is stopped, it pauses both the animation and that timer.
 */
using UnityEngine;

public class Weapon : MonoBehaviour
{
	protected Animator animator;
    
    protected bool theWorld;

    public float dur = -1f;
	
	private float durTimer = 10f;



	public virtual void Awake ()
	{
		animator = GetComponent<Animator>();

        ResetDur();
    }

    public virtual void Update()
    {
        if (theWorld) return;
        // A dur of -1 means no time limit.
        if (dur == -1f) return;

        if (durTimer > 0)
        {
            durTimer -= Time.deltaTime;
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

	public virtual void TheWorld()
	{
		theWorld = true;
		
		if(animator != null) animator.speed = 0f;
	}
	
	public virtual void TheWorldExit()
	{
		theWorld = false;

		if (animator != null) animator.speed = 1f;
	}
	
    public void ResetDur()
    {
        // SetVelocity calls this on every shot, so a pooled bullet's lifetime restarts each time
        // it is fired.
        durTimer = dur;
    }
}
