/*
 * Depth-first searches below a transform. GetChildTransform returns the first descendant with a
 * given name, checking each child before its subtree. GetChildComponents appends one named
 * component per descendant to the caller's list. The starting transform itself is never checked.
 */
using System.Collections.Generic;
using UnityEngine;

public class fcCutSceneUtil
{
	public static Transform GetChildTransform( Transform srcTrans, string childName )
	{
		int iCount = srcTrans.GetChildCount();
		for( int i = 0; i < iCount; i++ )
		{
			Transform trans = srcTrans.GetChild( i );

			if( trans.name == childName )
				return trans;

			Transform childTrans = fcCutSceneUtil.GetChildTransform( trans, childName );
			if( childTrans != null )
				return childTrans;
		}

		return null;
	}

	public static void GetChildComponents( Transform srcTrans, string componentName, List<Component> listComponents )
	{
		int iCount = srcTrans.GetChildCount();
		for( int i = 0; i < iCount; i++ )
		{
			Transform trans = srcTrans.GetChild( i );

			Component component = trans.gameObject.GetComponent( componentName );
			if( component != null )
				listComponents.Add( component );

			fcCutSceneUtil.GetChildComponents( trans, componentName, listComponents );
		}
	}
}
