// Stand-in for NGUI's UIDragObject: only its DragEffect kinds are used.
using UnityEngine;

public class UIDragObject : MonoBehaviour
{
	public enum DragEffect { None, Momentum, MomentumAndSpring }
}
