/*
 * Gives a bullet hit points. Each activation restores full HP, re-enables the collider and calls
 * the damager's BulletInit, and death stops the body and switches collision and damage off.
 */
using UnityEngine;

public class BulletUnit : Unit 
{
    [SerializeField]
    private Damager damager;

	public override void Awake()
	{	
		base.Awake();
		
		// Runs after base Awake, so any shield sound assigned there is cleared.
		shieldSfx = null;
    }

    private void OnEnable()
    {
        CurrentHP = MaximumHP;

        if (boxCollider2D != null)
            boxCollider2D.enabled = true;

        if (damager != null)
            damager.BulletInit ();
    }

    public override void GetDamageThen()
    {        
        float invincibleTime = 0.2f;
        // A hit only flickers the sprite for 0.2 seconds.
        flickerCoroutine = StartCoroutine(FlickerSpriteRenderer(spriteRenderer, invincibleTime));
    }

    public override void Death() 
	{
        base.Death();

		if(animator != null) SetTriggerDeath();

        if(boxCollider2D != null) boxCollider2D.enabled = false;
	
        if(GetComponent<Rigidbody2D>() != null) GetComponent<Rigidbody2D>().velocity = Vector2.zero;

        if (damager != null) damager.enabled = false;
	}
}
