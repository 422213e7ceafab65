/*
 * Variant of the sign marker that requests the match form through UIExtension.OpenUIForm the first
 * time its renderer becomes visible. matchPanelShow then stays true, so later visibility changes
 * only log.
 */
using UnityEngine;

namespace TeltaTix
{
    public class CheckSignAndShowRacing : CheckSignAndShow
    {
        //传送点UI只弹一次
        public bool matchPanelShow;

        void OnBecameVisible()
        {
            if (!matchPanelShow)
            {
                matchPanelShow = true;
                UIExtension.OpenUIForm(GameEntry.UI, UIFormId.MatchForm, null);
            }
            Debug.Log("~~~~~~~~~~~~~~~~~~");
        }
        void OnBecameInvisible()
        {
            Debug.Log("~~~~~~~~~~~~~~~~~~");
        }
    }
}
