using UnityEngine;

/// <summary>
/// Attaching this script makes it a container for drag & drop operations.
/// </summary>

[AddComponentMenu("NGUI/Examples/Drag and Drop Container")]
public class DragDropContainer : MonoBehaviour { }
