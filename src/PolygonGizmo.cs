/*
 * Component that only stores an editable string in EditorText.
 */
using UnityEngine;


public class PolygonGizmo : MonoBehaviour
{

    public string EditorText;

}
