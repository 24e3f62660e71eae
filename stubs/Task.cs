// Stand-in for the Task/TaskManager coroutine helper: a Task runs its routine as a coroutine on a
// hidden root object named "TaskManager" (made when first needed, and again after a scene load
// destroyed it); Stop() ends the routine before its next step.
using System.Collections;
using UnityEngine;

public class Task
{
	class TaskManager : MonoBehaviour { }

	static TaskManager s_Runner;

	IEnumerator m_Routine;
	bool m_Stopped;

	public Task(IEnumerator routine, bool autoStart)
	{
		m_Routine = routine;
		if (autoStart)
		{
			if (s_Runner == null)
				s_Runner = new GameObject("TaskManager").AddComponent<TaskManager>();
			s_Runner.StartCoroutine(Wrapper());
		}
	}

	public void Stop()
	{
		m_Stopped = true;
	}

	IEnumerator Wrapper()
	{
		while (!m_Stopped && m_Routine.MoveNext())
			yield return m_Routine.Current;
	}
}
