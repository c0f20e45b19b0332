/*
 * Exposes an inspector-editable array of materials on a component.
 */
using UnityEngine;

public class fcIncludeShaderList : MonoBehaviour 
{
	public Material[]				Materials;
}
