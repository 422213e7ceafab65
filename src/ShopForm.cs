/*
 * Lists shop offers and shows only those valid today. OnInit caches the DRShopData and DRBagItem
 * tables; OnOpen creates one child per offer whose prop is not tied to the current entrance, then
 * activates each child only if today falls between its start and finish dates. Each child is named
 * with its shop row id, which UpdateShop parses to find the row again. The close button destroys
 * the children, so the next open builds them anew.
 */
using GameFramework.DataTable;
using TeltaTix;
using System;
using UnityEngine;

public class ShopForm : UGuiForm
{
    IDataTable<DRShopData> idtMMB;
    IDataTable<DRBagItem> dRBags;
    public GameObject parent;
    int itemName;
    public GameObject shopItem;

    protected internal override void OnInit(object userData)
    {
        base.OnInit(userData);
        idtMMB = GameEntry.DataTable.GetDataTable<DRShopData>();
        dRBags = GameEntry.DataTable.GetDataTable<DRBagItem>();
        Debug.Log("now=" + DateTime.Now.ToString("yyyyMMdd"));
        Debug.Log("dataTime = " + GetDateData(idtMMB.GetDataRow(1).StartDate));
    }

    protected internal override void OnOpen(object userData)
    {
        base.OnOpen(userData);
        initShopData();
        UpdateShop();
    }

    protected internal override void OnResume()
    {
        base.OnResume();
    }

    protected internal override void OnUpdate(float elapseSeconds, float realElapseSeconds)
    {
        base.OnUpdate(elapseSeconds, realElapseSeconds);
    }

    protected internal override void OnClose(object userData)
    {
        base.OnClose(userData);
    }

    public void OnClickCloseBtn()
    {
        Close();
        destroyChild();
    }

    private void destroyChild()
    {
        for (int i = 0; i < parent.transform.childCount; i++)
        {
            Destroy(parent.transform.GetChild(i).gameObject);
        }
        Debug.Log("删除");
    }

    private void initShopData()
    {
        foreach (DRShopData shopData in idtMMB)
        {
            // The shop row's PropsId selects a DRBagItem row; offers whose item MarketId equals
            // GameData.entranceID get no entry.
            if (dRBags.GetDataRow(shopData.PropsId).MarketId != GameEntry.GameData.entranceID)
            {
                createObj(shopData.Id.ToString());
            }
        }
    }

    private void createObj(string objName)
    {
        var obj = Instantiate(shopItem);
        obj.transform.SetParent(parent.transform);
        // SetParent keeps the world scale by default, so the scale is reset to 1 under the new
        // parent.
        obj.transform.localScale = new Vector3(1, 1, 1f);
        obj.name = objName;
    }

    private void UpdateShop()
    {
        for (int i = 0; i < parent.transform.childCount; i++)
        {
            // Dates are compared as yyyyMMdd integers, which order the same way as the dates; the
            // item stays active only when StartDate <= today <= FinishDate, and every other case
            // falls through to deactivation.
            if (GetDateData(idtMMB.GetDataRow(int.Parse(parent.transform.GetChild(i).name)).StartDate) <= int.Parse(DateTime.Now.ToString("yyyyMMdd")))
            {
                if (int.Parse(DateTime.Now.ToString("yyyyMMdd")) <= GetDateData(idtMMB.GetDataRow(int.Parse(parent.transform.GetChild(i).name)).FinishDate))
                {
                    parent.transform.GetChild(i).gameObject.SetActive(true);
                    continue;
                }
            }
            parent.transform.GetChild(i).gameObject.SetActive(false);
        }
    }

    private int GetDateData(string date)
    {
        // Slashes are removed before parsing, e.g. "2024/03/05" becomes 20240305; any other
        // non-digit character makes int.Parse throw.
        string dateString = date.Replace(@"/", System.String.Empty);
        //转化为yyyyMMdd型式
        int key = int.Parse(dateString);
        return key;
    }
}
