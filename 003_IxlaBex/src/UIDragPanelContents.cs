using UnityEngine;

/// <summary>
/// Add this script to a child widget of a Draggable Panel. The panel will move it around as part of its contents.
/// </summary>

[ExecuteInEditMode]
[AddComponentMenu("NGUI/Interaction/Drag Panel Contents")]
public class UIDragPanelContents : MonoBehaviour
{
	/// <summary>
	/// Curently active scrollview.
	/// </summary>

	public UIDraggablePanel draggablePanel;

	// Deprecated functionality. Legacy compatibility.
	[HideInInspector][SerializeField] UIPanel panel;

	/// <summary>
	/// Moves a serialized legacy panel reference onto draggablePanel, adding a UIDraggablePanel if
	/// the panel has none, then clears it so this runs once.
	/// </summary>
	void Awake ()
	{
		// Legacy compatibility
		if (panel != null)
		{
			if (draggablePanel == null)
			{
				draggablePanel = panel.GetComponent<UIDraggablePanel>();

				if (draggablePanel == null)
					draggablePanel = panel.gameObject.AddComponent<UIDraggablePanel>();
			}

			panel = null;
		}
	}

	/// <summary>
	/// Ensure we have a valid scroll view reference.
	/// </summary>

	void Start ()
	{
		// When nothing is assigned, the nearest UIDraggablePanel up the hierarchy is used.
		if (draggablePanel == null)
			draggablePanel = NGUITools.FindInParents<UIDraggablePanel>(gameObject);
	}

	/// <summary>
	/// Pass the press on to the draggable panel.
	/// </summary>
	
	void OnPress (bool pressed)
	{
		// Events are forwarded only while enabled, active and linked to a panel; otherwise they
		// are dropped.
		if (enabled && NGUITools.GetActive(gameObject) && draggablePanel != null)
			draggablePanel.Press(pressed);
	}

	/// <summary>
	/// Drag the object along the plane.
	/// </summary>

	void OnDrag (Vector2 delta)
	{
		if (enabled && NGUITools.GetActive(gameObject) && draggablePanel != null)
			draggablePanel.Drag();
	}

	/// <summary>
	/// If the object should support the scroll wheel, do it.
	/// </summary>

	void OnScroll (float delta)
	{
		if (enabled && NGUITools.GetActive(gameObject) && draggablePanel != null)
			draggablePanel.Scroll(delta);
	}
}
