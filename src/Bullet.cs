/*
 * Base for projectile weapons: after Weapon's setup, it caches the sprite renderer and 2D
 * rigidbody for subclasses.
 */
using UnityEngine;

public class Bullet : Weapon
{		
	public AudioClip bulletAudio;
	
	protected SpriteRenderer _spriteRenderer;
	
	protected Rigidbody2D body2d;

	public override void Awake()
	{
		base.Awake();
		
		_spriteRenderer = GetComponent<SpriteRenderer>();
		
		body2d = GetComponent<Rigidbody2D>();
	}
}
