// Stand-in for the mobile app tracking plug-in's MATBinding: install and session tracking is not
// rebuilt; the calls record nothing and send nothing.
using UnityEngine;

public class MATBinding : MonoBehaviour
{
	public static void Init(string advertiserId, string conversionKey) { }

	public static void SetExistingUser(bool isExistingUser) { }

	public static void MeasureSession() { }
}
