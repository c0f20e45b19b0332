// Stand-in for the mobile app tracking plug-in's MATDelegate: the component that receives the
// tracker's callbacks (none come here).
using UnityEngine;

public class MATDelegate : MonoBehaviour
{
}
