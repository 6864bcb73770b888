/*
 * Each frame it queries colliders on the chosen layers, triggers included, in a box of the given
 * size centred on this object. It then calls DoSomething so subclasses can read the hits.
 */
using UnityEngine;

public class OverlapArea2D : MonoBehaviour 
{
	[HeaderAttribute("OverlapArea2D")]
	public Vector2 size;
	public LayerMask Layers;
		
	
	protected int hitCount = 0;
	
	protected ContactFilter2D m_ContactFilter;
	/// <summary>
	/// At most ten hits are stored, and entries past hitCount keep colliders from earlier frames.
	/// </summary>
	protected readonly Collider2D[] m_OverlapResults = new Collider2D[10];
	protected Collider2D m_LastHit;
	
	public virtual void Awake ()
	{
		m_ContactFilter.layerMask = Layers;
		m_ContactFilter.useLayerMask = true;
		m_ContactFilter.useTriggers = true;
	}
	
	public virtual void Update()
	{
	    Vector2 topLeft = new Vector2(transform.position.x-size.x/2, transform.position.y +size.y/2); 
	    Vector2 bottomRight = new Vector2(transform.position.x+size.x/2, transform.position.y -size.y/2); 
	    
		hitCount = Physics2D.OverlapArea(topLeft, bottomRight, m_ContactFilter, m_OverlapResults);

        DoSomething();
	}
	
	public virtual void DoSomething()
	{
	}
}
