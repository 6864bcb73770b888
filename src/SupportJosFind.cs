/*
 * On request, it queries a box around this object and sets AlertTarget to the leftmost collider on
 * the Player2 layer tagged AI, or to null if there is none.
 */
using UnityEngine;
using System.Collections.Generic;

public class SupportJosFind : MonoBehaviour
{   
    [HeaderAttribute("OverlapArea2D")]
	public Vector2 size;
	public LayerMask Layers;
	
	protected int hitCount = 0;
	
	protected ContactFilter2D m_ContactFilter;
	protected readonly Collider2D[] m_OverlapResults = new Collider2D[10];
	protected Collider2D m_LastHit = null;
	public GameObject AlertTarget;
	
	
	
	public virtual void Awake ()
	{
		// The filter is built once here, so later changes to Layers are not applied.
		m_ContactFilter.layerMask = Layers;
		m_ContactFilter.useLayerMask = true;
		m_ContactFilter.useTriggers = true;
	}
	
	public List<Collider2D> unitsList = new List<Collider2D>();
	private float minX;
	
	public void DoSomething()
	{
		Vector2 topLeft = new Vector2(transform.position.x-size.x/2, transform.position.y +size.y/2); 
		Vector2 bottomRight = new Vector2(transform.position.x+size.x/2, transform.position.y -size.y/2); 
		
		unitsList.Clear();

		AlertTarget = null;

		hitCount = Physics2D.OverlapArea(topLeft, bottomRight, m_ContactFilter, m_OverlapResults);
		
		// No hits leave the list empty and AlertTarget null.
		if (hitCount == 0) return;

		for (int i = 0; i < hitCount; i++)
		{
			m_LastHit = m_OverlapResults[i];
			
			if (m_LastHit.gameObject.layer != LayerMask.NameToLayer("Player2")) continue;
			if (m_LastHit.gameObject.tag != "AI") continue;

			// Meeting a collider that is already listed returns with AlertTarget still null.
			if ( unitsList.Contains(m_LastHit) ) return; //有Contain return
		
			unitsList.Add(m_LastHit);
			
		}
        
        // The smallest x wins and ties keep the first; for example, x values of 3, -2 and 5 select
        // -2.
        minX = int.MaxValue;

        for (int j = 0; j < unitsList.Count; j++)
        {
        	float posX = unitsList[j].transform.position.x;
		
	        if (posX < minX)
	        {	
		        minX = posX;
		        AlertTarget = unitsList[j].gameObject;
	        }
        }
	}
}
