using UnityEngine;

/// <summary>
/// Attaching this script to a game object will let you easily parent dragged and dropped items that don't have sibling scripts on them.
/// For instance, this script is what's used in the drag & drop menu system.
/// </summary>

[AddComponentMenu("NGUI/Examples/Drag and Drop Container")]
public class DragDropContainer : MonoBehaviour { }
