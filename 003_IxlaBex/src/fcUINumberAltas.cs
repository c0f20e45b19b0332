/*
 * Exposes a single UIAtlas as a public field for the Inspector or other code to set.
 */
using UnityEngine;

public class fcUINumberAltas : MonoBehaviour 
{
    public UIAtlas          m_atlas;
}
