/*
 * Shop dialogue form opened with an ArContentList: it lists the shop rows for the current market
 * entrance, shows only those whose date range covers today, and fades in a role model rendered to
 * a RawImage. OnOpen creates the items, filters them by date, clears the model parent and starts a
 * model load whose callback begins a two-second fade driven from OnUpdate. OnClickCloseBtn
 * destroys the items and opens a tips form built from the content's remark fields.
 */
using UnityEngine;
using GameFramework.Event;
using LitJson;

using UnityEngine.UI;
using GameFramework.Resource;
using GameFramework.DataTable;
using System;
using TeltaTix;

public class LocalShopForm : UGuiForm
{
    private IDataTable<DRShopData> idtMMB;
    private IDataTable<DRBagItem> dRBags;
    public GameObject parent;
    private int itemName;
    public GameObject shopItem;
    public Text txtDialogdes;
    public RawImage modelImage;
    private GameObject goModel;

    private float enterAnimatorTime;
    private bool playEnterAnimator;
    private ArContentList arContent;
    public GameObject bgPanel;
    public GameObject dialogueBg;
    protected internal override void OnInit(object userData)
    {
        base.OnInit(userData);

        // The RawImage displays what the model render camera draws, so the model placed under
        // goRawModelParent appears here.
        modelImage.texture = GameEntry.entityRenderManager.RenderCameraNo1.targetTexture;
        idtMMB = GameEntry.DataTable.GetDataTable<DRShopData>();
        dRBags = GameEntry.DataTable.GetDataTable<DRBagItem>();

        Debug.Log("now=" + DateTime.Now.ToString("yyyyMMdd"));
        Debug.Log("dataTime = " + GetDateData(idtMMB.GetDataRow(1).StartDate));

        bgPanel.AddClick(closeDialogue);
    }

    protected internal override void OnOpen(object userData)
    {
        base.OnOpen(userData);
        // userData must be an ArContentList; its text, model, voice and remark fields are all read
        // later.
        arContent = userData as ArContentList;
        txtDialogdes.text = arContent.text;
        // Items must exist before UpdateShop, which finds each item's shop row by the item's name.
        initShopData();

        UpdateShop();
        CommonTools.DestoryChild(GameEntityCompment.Instances.goRawModelParent);

        ResourceUtility.LoadMediaPlayerItem("role/" + arContent.model, LoadRoleModel, new DRMarketMapBox());
    }

    protected internal override void OnResume()
    {
        base.OnResume();
    }

    protected internal override void OnUpdate(float elapseSeconds, float realElapseSeconds)
    {
        base.OnUpdate(elapseSeconds, realElapseSeconds);
        ModelEnterAnimator();
    }

    protected internal override void OnClose(object userData)
    {
        base.OnClose(userData);
    }

    private void LoadRoleModel(GameObject target, object item)
    {

        goModel = Instantiate(target);
        goModel.transform.SetParent(GameEntityCompment.Instances.goRawModelParent.transform);
        goModel.transform.localPosition = Vector3.zero;
        goModel.transform.localScale = Vector3.one;
        goModel.transform.Rotate(new Vector3(0f, 0f, 0f));
        enterAnimatorTime = 2f;
        playEnterAnimator = true;
        // Alpha starts at zero so the fade in ModelEnterAnimator begins from invisible.
        modelImage.color = new Color(1f, 1f, 1f, 0f);
        goModel.SetActive(true);
    }

    private void ModelEnterAnimator()
    {
        if (playEnterAnimator)
        {
            enterAnimatorTime -= Time.deltaTime;
            if (enterAnimatorTime > 0)
            {
                // Alpha rises linearly over two seconds: with 1.5 s left it is 1 - 0.75 = 0.25.
                modelImage.color = new Color(1f, 1f, 1f, 1f - enterAnimatorTime / 2f);
            }
            else
            {

                playEnterAnimator = false;
                // When the fade ends, the image moves 50 units right, becomes fully opaque and the
                // content's voice plays once.
                modelImage.transform.localPosition = new Vector3(50f, 0, 0);
                modelImage.color = new Color(1f, 1f, 1f, 1f);

                GameEntry.AudioSourcePlayVoiceManager.PlayVoice(arContent.voice);
            }
        }
    }

    public void OnClickCloseBtn()
    {
        this.Close();
        TipsGuideNextParams tipsData = new TipsGuideNextParams();
        tipsData.imagename = arContent.remark3;
        tipsData.title = arContent.remark2;
        tipsData.btnText = arContent.remark6;
        tipsData.posx = arContent.remark4;
        tipsData.posy = arContent.remark5;
        UIExtension.OpenUIForm(GameEntry.UI, UIFormId.Tips10Form, tipsData);
        destroyChild();
    }

    private void destroyChild()
    {
        // Destroy is deferred to the end of the frame, so childCount stays fixed and the index
        // loop reaches every child.
        for (int i = 0; i < parent.transform.childCount; i++)
        {
            Destroy(parent.transform.GetChild(i).gameObject);
        }

        Debug.Log("删除");

    }

    private void initShopData()
    {
        foreach (DRShopData item in idtMMB)
        {
            // Only shop rows whose bag item belongs to the current entrance's market are created,
            // each named by its shop row Id.
            if (dRBags.GetDataRow(item.PropsId).MarketId==GameEntry.GameData.entranceID)
            {
                createObj(item.Id.ToString());
            }
        }
    }
    private void createObj(string objName)
    {
        GameObject go = Instantiate(shopItem);
        go.transform.SetParent(parent.transform);
        go.transform.localScale = Vector3.one;
        go.name = objName;
    }

    private void UpdateShop()
    {

        for (int i = 0; i < parent.transform.childCount; i++)
        {
            // Each child's name is parsed back to its shop row Id; the item shows only if
            // StartDate <= today <= FinishDate, both ends inclusive, compared as yyyyMMdd
            // integers.
            if (GetDateData(idtMMB.GetDataRow(int.Parse(parent.transform.GetChild(i).name)).StartDate) <= int.Parse(DateTime.Now.ToString("yyyyMMdd")))
            {
                if (int.Parse(DateTime.Now.ToString("yyyyMMdd")) <= GetDateData(idtMMB.GetDataRow(int.Parse(parent.transform.GetChild(i).name)).FinishDate))
                {
                    parent.transform.GetChild(i).gameObject.SetActive(true);
                }
                else
                {

                    parent.transform.GetChild(i).gameObject.SetActive(false);
                }
            }
            else
            {
                parent.transform.GetChild(i).gameObject.SetActive(false);
            }

        }
    }
    private int GetDateData(string date)
    {
        // Removing the slashes turns a yyyy/MM/dd value into an eight-digit number whose order
        // matches date order, as long as month and day are zero-padded.
        string Date = date.Replace("/", string.Empty);
        int dateGo = int.Parse(Date);
        return dateGo;
    }

    private void closeDialogue()
    {
        dialogueBg.SetActive(false);
    }
}
