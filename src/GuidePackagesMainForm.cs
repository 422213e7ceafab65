/*
 * Shows the user's guide packages in two lists, owned and purchasable, each grouped by map under a
 * clickable header. Every resume sends two GET requests that differ only in buyFlag. Their success
 * callbacks cache the responses in GameData and in this form, and rebuild a list only on the first
 * response after opening or when its total package count changes. Headers are named by their even
 * sibling index so OnToggleValueChange can find the hidden item container that follows each one,
 * and item objects carry the package id as their name.
 */
using System.Collections.Generic;
using GameFramework.Event;
using GameFramework.Resource;
using TeltaTix;
using UnityEngine;
using UnityEngine.UI;

public class GuidePackagesMainForm : UGuiForm
{
    public GameObject goTempGuiPackageMarke;
    public GameObject goTempPackageNotItem;
    public GameObject goTempPackageHadItem;
    public GameObject goTempItemParent;
    public Transform packageHaveParent;
    public Transform packageNotHaveParent;
    /// <summary>
    /// Last purchasable response shown; it stays null until the first N response after opening,
    /// which forces a full rebuild.
    /// </summary>
    public m2c_get_navigationPackageAll needBuyNavePackage;
    /// <summary>
    /// Despite its name, this holds the last owned response, filled from the buyFlag Y request.
    /// </summary>
    public m2c_get_navigationPackageAll needNotBuyNavePackage;

    public GameObject guidePackageCommendPanel;
    public InputField inputCommond;
    public Slider sliderPackageCommond;
    protected internal override void OnInit(object userData)
    {
        base.OnInit(userData);

    }
    /// <summary>
    /// Countdown in seconds that must fall below zero before Escape is acted on; it is reset to 0.5
    /// on resume and after hiding the comment panel.
    /// </summary>
    float splitEscTime = 0.5f;
    protected internal override void OnOpen(object userData)
    {
        base.OnOpen(userData);

    }

    protected internal override void OnClose(object userData)
    {
        base.OnClose(userData);
        // Clearing both caches makes the first responses after reopening rebuild the lists
        // whatever their counts.
        needBuyNavePackage = null;
        needNotBuyNavePackage = null;
    }

    protected internal override void OnPause()
    {
        base.OnPause();
    }

    protected internal override void OnResume()
    {
        base.OnResume();
        splitEscTime = 0.5f;
        // Requests are sent on every resume, not only on open, so returning to this form refreshes
        // which packages are owned.
        GetAllNavigationPackage();


    }

    protected internal override void OnUpdate(float elapseSeconds, float realElapseSeconds)
    {
        base.OnUpdate(elapseSeconds, realElapseSeconds);
        OnClickEscape(elapseSeconds, realElapseSeconds);
    }


    private void GetAllNavigationPackage()
    {
        m2s_get_navigationPackageAll request = new m2s_get_navigationPackageAll();
        request.postValues = new List<postValue>();
        request.postValues.Add(new postValue("userId", GameEntry.GameData.userId));
        request.postValues.Add(new postValue("buyFlag", "Y"));
        // Y asks for packages already bought; the reply goes to GetOwnerNavigationPackageSuccess.
        M2SInfo msgInfoHave = new M2SInfo(request, GetOwnerNavigationPackageSuccess, GetOwnerNavigationPackageFailure, true);
        GameEntry.WebRequestToServerComponent.SendGetMsg(msgInfoHave);

        m2s_get_navigationPackageAll request1 = new m2s_get_navigationPackageAll();
        request1.postValues = new List<postValue>();
        request1.postValues.Add(new postValue("userId", GameEntry.GameData.userId));
        request1.postValues.Add(new postValue("buyFlag", "N"));
        M2SInfo msgInfoNeedBuy = new M2SInfo(request1, GetNeedBuyNavigationPackageSuccess, GetNeedBuyNavigationPackageFailure, true);
        GameEntry.WebRequestToServerComponent.SendGetMsg(msgInfoNeedBuy);
    }
    public void GetOwnerNavigationPackageSuccess(object obj)
    {
        m2c_get_navigationPackageAll back = obj as m2c_get_navigationPackageAll;
        // The response is published to GameData before the change check, so other code sees it
        // even when the list is not rebuilt.
        GameEntry.GameData.needOwnerNavePackage = back;
        if (needNotBuyNavePackage == null)
        {
            needNotBuyNavePackage = back;

            InitNavigationHadPackage(back);
        }
        else
        {
            // Only totals are compared: cached maps holding 3 and 2 packages against a reply with
            // 4 and 1 both give 5, so the list stays as it is.
            int backInt = 0;
            for (int i = 0; i < needNotBuyNavePackage.data.Count; i++)
            {
                backInt += needNotBuyNavePackage.data[i].navigationPackageList.Count;
            }

            int objInt = 0;
            for (int i = 0; i < back.data.Count; i++)
            {
                objInt += back.data[i].navigationPackageList.Count;
            }

            if (backInt != objInt)
            {
                needNotBuyNavePackage = back;
                InitNavigationHadPackage(back);
            }
        }


    }

    public void GetOwnerNavigationPackageFailure(object obj)
    {
        Debug.Log("comment failure");
    }

    public void GetNeedBuyNavigationPackageSuccess(object obj)
    {
        m2c_get_navigationPackageAll back = obj as m2c_get_navigationPackageAll;
        GameEntry.GameData.needBuyNavePackage = back;
        if (needBuyNavePackage == null)
        {
            needBuyNavePackage = back;
            InitNavigationNotHavePackage(back);
        }
        else
        {
            // Same total-count check as the owned list, applied to the purchasable cache.
            int backInt = 0;
            for (int i = 0; i < needBuyNavePackage.data.Count; i++)
            {
                backInt += needBuyNavePackage.data[i].navigationPackageList.Count;
            }

            int objInt = 0;
            for (int i = 0; i < back.data.Count; i++)
            {
                objInt += back.data[i].navigationPackageList.Count;
            }

            if (backInt != objInt)
            {
                needBuyNavePackage = back;
                InitNavigationNotHavePackage(back);
            }
        }
    }

    public void GetNeedBuyNavigationPackageFailure(object obj)
    {
        Debug.Log("comment failure");
    }

    /// <summary>
    /// Rebuilds the owned list as alternating children: a header at index 2i named (i*2), then an
    /// inactive container of that map's packages at 2i+1. Every package is listed, with no flag
    /// filter.
    /// </summary>
    private void InitNavigationHadPackage(m2c_get_navigationPackageAll navePackage)
    {
        CommonTools.DestoryChild(packageHaveParent.gameObject);
        for (int i = 0; i < navePackage.data.Count; i++)
        {

            GameObject go = Instantiate(goTempGuiPackageMarke);
            // The header template must hold the map name Text at child 2.
            go.transform.GetChild(2).GetComponent<Text>().text = navePackage.data[i].mapName;
            go.transform.SetParent(packageHaveParent);
            go.transform.localScale = Vector3.one;
            go.name = (i * 2).ToString();
            go.SetActive(true);

            GameObject itemParent = Instantiate(goTempItemParent);
            itemParent.transform.SetParent(packageHaveParent);
            itemParent.transform.localScale = Vector3.one;
            // Containers start collapsed; OnToggleValueChange shows one when its header toggle
            // turns on.
            itemParent.SetActive(false);
            for (int j = 0; j < navePackage.data[i].navigationPackageList.Count; j++)
            {
                GameObject itemgo = Instantiate(goTempPackageHadItem);
                itemgo.transform.SetParent(itemParent.transform);
                // The owned-item template takes the name at child 2 and the remark at child 4.
                itemgo.transform.GetChild(2).GetComponent<Text>().text = navePackage.data[i].navigationPackageList[j].name;

                itemgo.transform.GetChild(4).GetComponent<Text>().text = navePackage.data[i].navigationPackageList[j].remark;
                // The package id becomes the object name so handlers given this object can
                // identify the package.
                itemgo.name = navePackage.data[i].navigationPackageList[j].id.ToString();
                itemgo.transform.localScale = Vector3.one;
                itemgo.SetActive(true);

            }

        }
    }

    /// <summary>
    /// Builds the purchasable list the same way but keeps only packages whose shelfFlag and payFlag
    /// are both "Y", skipping maps that have none.
    /// </summary>
    private void InitNavigationNotHavePackage(m2c_get_navigationPackageAll navePackage)
    {
        CommonTools.DestoryChild(packageNotHaveParent.gameObject);

        int shownCount = 0;
        for (int i = 0; i < navePackage.data.Count; i++)
        {
            int shelfCount = 0;
            // This pass only asks whether the map has any listable package, so it stops at the
            // first match and shelfCount ends as 0 or 1.
            for (int j = 0; j < navePackage.data[i].navigationPackageList.Count; j++)
            {
                if (navePackage.data[i].navigationPackageList[j].shelfFlag == "Y" && navePackage.data[i].navigationPackageList[j].payFlag == "Y")
                {
                    shelfCount++;
                    break;
                }

            }
            if (shelfCount == 0)
            {
                continue;
            }
            GameObject go = Instantiate(goTempGuiPackageMarke);
            go.transform.GetChild(2).GetComponent<Text>().text = navePackage.data[i].mapName;
            go.transform.SetParent(packageNotHaveParent);
            go.transform.localScale = Vector3.one;
            // Naming uses shownCount, not i, so skipped maps leave no gap: if map 0 is skipped,
            // map 1's header is named 0 and its container sits at index 1.
            go.name = (shownCount * 2).ToString();
            shownCount++;
            go.SetActive(true);

            GameObject itemParent = Instantiate(goTempItemParent);
            itemParent.transform.SetParent(packageNotHaveParent);
            itemParent.transform.localScale = Vector3.one;
            itemParent.SetActive(false);
            for (int j = 0; j < navePackage.data[i].navigationPackageList.Count; j++)
            {
                if (navePackage.data[i].navigationPackageList[j].shelfFlag == "Y" && navePackage.data[i].navigationPackageList[j].payFlag == "Y")
                {
                    GameObject itemgo = Instantiate(goTempPackageNotItem);
                    itemgo.transform.SetParent(itemParent.transform);
                    itemgo.transform.GetChild(2).GetComponent<Text>().text = navePackage.data[i].navigationPackageList[j].name;
                    itemgo.transform.GetChild(3).GetComponent<Text>().text = navePackage.data[i].navigationPackageList[j].remark;
                    // The price goes to the first child of child 4 in the purchasable-item
                    // template.
                    itemgo.transform.GetChild(4).GetChild(0).GetComponent<Text>().text = navePackage.data[i].navigationPackageList[j].price;
                    itemgo.name = navePackage.data[i].navigationPackageList[j].id.ToString();
                    itemgo.transform.localScale = Vector3.one;

                    itemgo.SetActive(true);
                }


            }

        }
    }

    public void OnClickClosePanelBtn()
    {
        this.Close();
    }

    public void haveGuidePacekageValueChange(Toggle toggle)
    {
        toggle.transform.GetChild(0).GetChild(0).GetChild(0).gameObject.SetActive(toggle.isOn);

    }

    /// <summary>
    /// Stores the clicked object's name on the panel object itself; OnClickSubmitCommend later
    /// sends that name as remark2.
    /// </summary>
    public void OnClickCommendPackage(GameObject go)
    {
        guidePackageCommendPanel.SetActive(true);
        guidePackageCommendPanel.name = go.name;
        TextExtension.SetSensitiveWord(inputCommond);
    }

    /// <summary>
    /// Finds the clicked object's name among the purchasable packages by id, stamps the match with
    /// its map name and opens DealForm with it; nothing opens if no id matches.
    /// </summary>
    public void OnClickGetPackage(GameObject go)
    {
        navigationPackageList packagelist = null;
        for (int i = 0; i < needBuyNavePackage.data.Count; i++)
        {
            for (int j = 0; j < needBuyNavePackage.data[i].navigationPackageList.Count; j++)
            {
                if (needBuyNavePackage.data[i].navigationPackageList[j].id == go.name)
                {
                    packagelist = needBuyNavePackage.data[i].navigationPackageList[j];
                    packagelist.landMarkName = needBuyNavePackage.data[i].mapName;
                    break;
                }
            }
            if (packagelist != null)
            {
                // The inner break leaves only the j loop, so this second check ends the search
                // over maps.
                break;
            }
        }

        if (packagelist != null)
        {

            UIExtension.OpenUIForm(GameEntry.UI, UIFormId.DealForm, packagelist);
        }

    }




    public void OnToggleValueChange(Toggle toggle)
    {
        if (toggle.isOn)
        {
            toggle.gameObject.transform.GetChild(1).GetComponent<Image>().enabled = false;
        }
        else
        {

            toggle.gameObject.transform.GetChild(1).GetComponent<Image>().enabled = true;
        }
        // Header names are even indices, so a header named 4 toggles sibling 5, its item
        // container; int.Parse throws if the toggle's object is not a numbered header.
        toggle.transform.parent.GetChild(int.Parse(toggle.gameObject.name) + 1).gameObject.SetActive(toggle.isOn);

    }

    public void OnClickEscape(float elapseSeconds, float realElapseSeconds)
    {
        splitEscTime -= elapseSeconds;
        // GetKey stays true while Escape is held, so without the countdown one press would act on
        // many frames.
        if (splitEscTime < 0 && Input.GetKey(KeyCode.Escape))
        {
            if (this.guidePackageCommendPanel.activeInHierarchy)
            {
                // Re-arming the delay stops the same held key from also closing the form on the
                // following frames.
                splitEscTime = 0.5f;
                this.guidePackageCommendPanel.SetActive(false); ;
            }
            else
            {
                this.Close();
            }

        }
    }
    public void OnClickSubmitCommend()
    {
        // Posts the rating with typeFlag 1, the slider value as starLevel, the user's sign as
        // remark and the name kept on the panel as remark2.
        m2s_get_commentSave request = new m2s_get_commentSave();
        request.postValues = new List<postValue>();
        request.postValues.Add(new postValue("userId", GameEntry.GameData.userId));
        request.postValues.Add(new postValue("typeFlag", "1"));
        request.postValues.Add(new postValue("starLevel", this.sliderPackageCommond.value.ToString()));
        request.postValues.Add(new postValue("commentText", this.inputCommond.text));
        request.postValues.Add(new postValue("remark", GameEntry.GameData.userSign));
        request.postValues.Add(new postValue("remark2", this.guidePackageCommendPanel.name));
        M2SInfo msgInfo = new M2SInfo(request, GetCommentSuccess, GetCommentFailure, true);
        GameEntry.WebRequestToServerComponent.SendPostMsg(msgInfo);

        Debug.Log("star:" + this.sliderPackageCommond.value);
        // The panel is hidden, the input cleared and a success dialog shown right after sending,
        // without waiting for the server's reply.
        this.guidePackageCommendPanel.SetActive(false);
        TextExtension.SetSensitiveWord(inputCommond);
        this.inputCommond.text = string.Empty;

        DialogParams dialog = new DialogParams();

        dialog.Mode = 1;
        dialog.Message = GameEntry.Localization.GetString("MainForm.PingJuaSuccess");
        UIExtension.OpenDialog(GameEntry.UI, dialog);
    }
    public void GetCommentSuccess(object obj)
    {
        Debug.Log("comment back");

    }

    public void GetCommentFailure(object obj)
    {
        Debug.Log("pay failure");

    }
}
