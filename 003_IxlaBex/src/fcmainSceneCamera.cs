using UnityEngine;

/// <summary>
/// Marks the main scene's character camera; fcUIManager turns it on and off with the screens.
/// </summary>
public class fcmainSceneCamera : MonoBehaviour
{
}
