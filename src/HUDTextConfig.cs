using UnityEngine;

/// <summary>
/// 飘血的一些配置文件
/// </summary>
[System.Serializable]
public class HUDTextConfig
{
	/// <summary>
	/// 预设体，即需要使用的特效
	/// </summary>
	[Header("预设体路径")]
	public string prefabPath;

	/// <summary>
	/// 初始化的字号
	/// </summary>
	[Header("初始字号")]
	public int initTextSize;

	/// <summary>
	/// 初始化的字体
	/// </summary>
	[Header("备选字体")]
	public Font[] fonts;

	/// <summary>
	/// 初始化的颜色
	/// </summary>
	[Header("备选颜色")]
	public Color[] color;
}
