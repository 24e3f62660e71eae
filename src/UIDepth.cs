/*
 * Applies one sorting order at Awake. In UI mode it forces a Canvas with overrideSorting on this
 * object; otherwise it sets sortingOrder on every Renderer beneath it.
 */
using UnityEngine;

public class UIDepth : MonoBehaviour {

    public int order = 0;
    public bool isUI;

    //进入场景的时候将深度值进行赋值
    private void Awake()
    {
        if(isUI)
        {
            //获得ui的canvas组件，然后让它在它的父布局里是否激活时会覆盖
            Canvas canvas = GetComponent<Canvas>();
            if (canvas==null)
            {
                // A Canvas is added when absent, because overrideSorting and sortingOrder live on
                // Canvas.
                canvas = gameObject.AddComponent<Canvas>();
            }
            canvas.overrideSorting = true;
            canvas.sortingOrder = order;
        }
        else
        {
            //获得场景中所有的renderer组件
            Renderer[] renders = GetComponentsInChildren<Renderer>(true);
            foreach (Renderer r in renders)
            {
                r.sortingOrder = order;
            }
        }
    }
}
