/*
 * Debug hotkey: each frame Ctrl and P are held, Debug.Break pauses the editor and a log line is
 * written.
 */
using UnityEngine;
using ZendaRa;

//在任意地方挂载此代码，可以实现某些快速运行功能
public class KeyBoardExtension : MonoBehaviour
{
	/// <summary>
	/// 设置调试快捷键，请在下列快捷键上方查看具体内容
	/// </summary>
	private void Update()
	{
		if (Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.RightControl))
		{
			//如果是按下了Ctrl+P
			if (Input.GetKey(KeyCode.P))
			{
				Debug.Break();
				Debugx.Log("Ctrl+P, 运行暂停");
			}
		}
	}
}
