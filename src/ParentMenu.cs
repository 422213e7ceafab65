/*
 * Builds a submenu under a sibling named "quanItemContent" and shows or hides it when this
 * object's Button is clicked. Init fills it with at most three children and must run before any
 * click. Showing waits a frame before enabling the GridLayoutGroup; hiding disables that layout
 * and stacks the children on the first child's position.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class ParentMenu : MonoBehaviour
{
    public bool isOpening { get; private set; }
    private RectTransform childMenu;
    public void Init(RectTransform rect,int count, RectTransform item)
    {
        childMenu = transform.parent.Find("quanItemContent").gameObject.GetComponent<RectTransform>();
        childMenu.gameObject.SetActive(false);
        isOpening = false;

        // The count is capped at three: for example count 5 gives rect, rect, item, and count 1
        // gives a single rect.
        if (count >= 3)
        {
            count = 3;
        }
        for (int i = 0; i < count; i++)
        {
            if (i < 2)
            { 
                RectTransform go = Instantiate(rect, childMenu.transform);
            }
            else if (i == 2)
            {
                RectTransform go = Instantiate(item, childMenu.transform);
            }
        }

        // Each call to Init adds another listener and more children.
        GetComponent<Button>().onClick.AddListener(OnButtonClick);
    }
    /// <summary>
    /// 按下按钮
    /// </summary>
    void OnButtonClick()
    {
        if (isOpening == false)
        {
            StartCoroutine(showInit());
        }
        else
        {
            StartCoroutine(hideInit());
        }
    }
    /// <summary>
    /// 隐藏初始化
    /// </summary>
    IEnumerator hideInit()
    {
        childMenu.gameObject.SetActive(false);
        childMenu.GetComponent<GridLayoutGroup>().enabled = false;

        //将子菜单 恢复到默认位置
        for (int i = 0; i < childMenu.childCount - 1; i++)
        {
            // Walks from the last child down to index 1, moving each onto child 0's position.
            childMenu.GetChild(childMenu.childCount - 1 - i).localPosition = childMenu.GetChild(0).localPosition;
        }

        yield return new WaitForEndOfFrame();
        isOpening = false;
    }

    /// <summary>
    /// 显示初始化
    /// </summary>
    IEnumerator showInit()
    {
        childMenu.gameObject.SetActive(true);
        // Waits one frame after activation before enabling the layout group; isOpening flips only
        // after that frame.
        yield return new WaitForEndOfFrame();
        childMenu.GetComponent<GridLayoutGroup>().enabled = true;
        isOpening = true;
    }
}
