/*
 * GUIWindow subclass that only adds a TextMesh reference set in the inspector.
 */
using UnityEngine;

public class GUITextWindow : GUIWindow
{
    public TextMesh textMesh;
}
