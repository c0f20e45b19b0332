/*
 * Once, at Start, sets the material render queue of every renderer on this object and its children
 * to the chosen queue value plus m_AddQueue.
 */
using UnityEngine;

public class fcRenderQueueChange : MonoBehaviour 
{
	public fcE_RenderQueue m_RenderQueue = fcE_RenderQueue.Geometry;
	public int m_AddQueue = 0;

	// Use this for initialization
	void Start () 
	{
		Renderer[] allChildren = gameObject.GetComponentsInChildren<Renderer>();
		
		if ( allChildren == null || allChildren.Length == 0 )
		{
			enabled = false;
			return;
		}
	
		foreach( Renderer child in allChildren )
		{
			if ( child.sharedMaterial == null )
			{
				continue;
			}

			// Reading .material gives each renderer its own material instance, so the shared
			// material asset keeps its queue.
			child.material.renderQueue = (int)m_RenderQueue + m_AddQueue;
		}
	}
}
