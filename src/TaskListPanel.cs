/*
 * The last panel to Awake becomes m_hinstance; DuplicateTaskLoad only sets the loaded flag.
 */
using UnityEngine;

// 任务栏
public class TaskListPanel : MonoBehaviour
{
	public static TaskListPanel m_hinstance;
	public bool mDuplicateTaskLoaded;

	void Awake()
	{
		m_hinstance = this;
	}

	// 载入副本任务
	public void DuplicateTaskLoad()
	{
		mDuplicateTaskLoaded = true;
	}
}
