/*
 * Runs a callback after a delay by wrapping a coroutine in a Task. The AddTask overloads wait in
 * scaled game time through WaitForSeconds. The AddUnScaleTask overloads count real time, so they
 * still fire when Time.timeScale is zero. TaskKiller stops another task after a delay. The
 * non-generic overloads pass a null Action<int> and 0 so they can share the generic iterators.
 */
using UnityEngine;
using System;
using System.Collections;

public class TaskFast
{
    public TaskFast()
    {
    }

    public static Task TaskKiller(Task task, float delay)
    {
        return new Task(Killer(delay, task), true);
    }

    private static IEnumerator Killer(float delay, Task task)
    {
        yield return new WaitForSeconds(delay);
        task.Stop();
    }

    public static Task AddTask(float delay, Action handler)
    {
        return new Task(ScaleTask(delay, handler, (Action<int>)null, 0), true);
    }

    public static Task AddTask<T>(float delay, Action<T> handlers, T arg1)
    {
        return new Task(ScaleTask(delay, null, handlers, arg1), true);
    }

    /// <summary>
    /// A non-null handler takes priority; otherwise handlers is called with arg1.
    /// </summary>
    private static IEnumerator ScaleTask<T>(float delay, Action handler, Action<T> handlers, T arg1)
    {
        yield return new WaitForSeconds(delay);

        if (handler != null)
        {
            handler();
        }
        else {
            handlers(arg1);
        }

    }

    public static Task AddUnScaleTask(float delay, Action handler)
    {
        return new Task(UnScaleTask(delay, handler, (Action<int>)null, 0), true);
    }

    public static Task AddUnScaleTask<T>(float delay, Action<T> handlers, T arg1)
    {
        return new Task(UnScaleTask(delay, null, handlers, arg1), true);
    }

    /// <summary>
    /// Sums the real seconds between checks. With delay 1 and frames 0.4 s apart, the checks see 0,
    /// 0.4, 0.8 and then 1.2, which fires.
    /// </summary>
    private static IEnumerator UnScaleTask<T>(float delay, Action handler, Action<T> handlers, T arg1)
    {
        float fDelta = 0;
        float time1 = 0;
        float time2 = 0;
        float fTime = 0;
        bool flag = true;

        time1 = Time.realtimeSinceStartup;

        while (flag) {

            time2 = Time.realtimeSinceStartup;
            fTime = time2 - time1;
            time1 = time2;
            fDelta += fTime;

            // A delay of zero or less fires on the first pass, before any frame wait.
            if (fDelta >= delay) {

                if (handler != null)
                {
                    handler();
                }
                else {
                    handlers(arg1);
                }

                flag = false;

            }

            yield return new WaitForEndOfFrame();
        }

    }
}
