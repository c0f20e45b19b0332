// Stand-in for NGUI's UIButtonScale (with this game's own p_mScale member): the scale a button
// takes when pressed or hovered. It keeps it; nothing is animated here.
using UnityEngine;

public class UIButtonScale : MonoBehaviour
{
	[SerializeField] Vector3 mScale = Vector3.one;

	public Vector3 p_mScale { get { return mScale; } set { mScale = value; } }
}
