/*
 * Detail form that clones the pingjiaItem template once under pingjiaParent on each open and
 * clears that parent on close, so every reopening starts from one fresh entry.
 */
using GameFramework.Event;
using TeltaTix;
using UnityEngine;
using UnityEngine.UI;

public class GuidePackageDetailForm : UGuiForm
{
    public GameObject pingjiaItem;
    public GameObject pingjiaParent;

    protected internal override void OnInit(object userData)
    {
        base.OnInit(userData);
    }

    protected internal override void OnOpen(object userData)
    {
        base.OnOpen(userData);
        // The bound of 1 makes this loop run exactly once; raising it adds that many review
        // entries.
        for (int i = 0; i < 1; i++)
        {
            GameObject go = Instantiate(pingjiaItem);
            go.transform.SetParent(pingjiaParent.transform);
            // Scale is reset after reparenting so the clone keeps unit size under a scaled layout
            // parent.
            go.transform.localScale = Vector3.one;
            go.SetActive(true);
        }
    }

    protected internal override void OnClose(object userData)
    {
        base.OnClose(userData);
        CommonTools.DestoryChild(pingjiaParent);
    }

    protected internal override void OnPause()
    {
        base.OnPause();
    }

    protected internal override void OnResume()
    {
        base.OnResume();
    }

    protected internal override void OnUpdate(float elapseSeconds, float realElapseSeconds)
    {
        base.OnUpdate(elapseSeconds, realElapseSeconds);
    }

    public void OnClickClosePanelBtn()
    {
        this.Close();
    }
}
