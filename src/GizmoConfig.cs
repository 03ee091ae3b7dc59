using UnityEngine;

[System.Serializable]
public class GizmoConfig {
	/// <summary>
	/// Gizmo绘制矩形的时候进行注解
	/// </summary>
	[Header("开启矩形Gizmo注释")]
	public bool rectGizmoRemarks;

	/// <summary>
	/// Gizmo绘制圆形的时候进行注解
	/// </summary>
	[Header("开启圆形Gizmo注释")]
	public bool circleGizmoRemarks;

	/// <summary>
	/// Gizmo绘制射线的时候进行注解
	/// </summary>
	[Header("开启射线Gizmo注释")]
	public bool rayGizmoRemarks;
}
