/*
 * Paged gallery of the current map's vuforia target images, six per page. OnOpen works out the
 * page count, and the first page loads half a second after OnResume. LoadImage clears the grid,
 * shows the loading overlay and creates up to six items, each downloading its image.
 * CheckLoadingFinished polls every 0.2 seconds until every item has a sprite, then hides the
 * overlay and clears doLoadImag. Only then does OnValueChange allow paging by dragging the content
 * past ±150.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace TeltaTix
{
    public class ScanningWhatForm : UGuiForm
    {
        public GameObject goImageParent;
        public GameObject goImageItem;
        public GameObject goLoadingForm;

        /// <summary>
        /// Seconds left until the next check of whether the page has finished loading.
        /// </summary>
        private float waitTime = 0.2f;

        /// <summary>
        /// True while a page is loading, which blocks page changes in OnValueChange. OnOpen sets
        /// it, so scrolling before the first page finishes does nothing.
        /// </summary>
        public bool doLoadImag = true;
        public int pageNum = 0;
        public int allPageNum = 1;

        protected internal override void OnInit(object userData)
        {
            base.OnInit(userData);
        }
        protected internal override void OnOpen(object userData)
        {
            base.OnOpen(userData);
            pageNum = 0;
            doLoadImag = true;
            // The page count is the ceiling of count / 6, with at least one page. For example 13
            // images give 13 / 6 = 2, and the remainder of 1 makes 3 pages; 0 images give 1 page.
            allPageNum = GameEntry.GameData.currentMarketMapInfo.vuforiaImageInfoList.Count / 6;
            if (GameEntry.GameData.currentMarketMapInfo.vuforiaImageInfoList.Count % 6 > 0)
            {
                allPageNum++;
            }
            if (allPageNum == 0)
            {
                allPageNum = 1;
            }
        }
        protected internal override void OnUpdate(float elapseSeconds, float realElapseSeconds)
        {
            base.OnUpdate(elapseSeconds, realElapseSeconds);
            CheckLoadingFinished(elapseSeconds, realElapseSeconds);
        }
        protected internal override void OnClose(object userData)
        {
            base.OnClose(userData);
        }
        protected internal override void OnPause()
        {
            base.OnPause();
        }
        protected internal override void OnResume()
        {
            base.OnResume();
            StartCoroutine(ShowImageDelay());
        }

        public void OnClickClose()
        {
            // Destroys the created items before closing, so the grid starts empty next time.
            CommonTools.DestoryChild(goImageParent);
            this.Close();           
        }

        IEnumerator ShowImageDelay()
        {
            // The first page loads 0.5 seconds after the form regains focus.
            yield return new WaitForSeconds(0.5f);
            LoadImage();
        }

        public void OnValueChange()
        {
            Vector3 pos = goImageParent.transform.localPosition;
            Debug.Log(pos.y);
            if (!doLoadImag)
            {
                // Dragging above 150 moves to the next page if one exists, and dragging below -150
                // moves back if this is not the first page.
                if (goImageParent.transform.localPosition.y > 150f)
                {
                    if (pageNum + 1 < allPageNum)
                    {
                        doLoadImag = true;
                        pageNum++;
                        LoadImage();
                    }
                }
                else if (goImageParent.transform.localPosition.y < -150f && pageNum > 0)
                {
                    doLoadImag = true;
                    pageNum--;
                    LoadImage();
                }
            }
        }

        public void LoadImage()
        {
            goLoadingForm.SetActive(true);
            CommonTools.DestoryChild(goImageParent);
            // Page p covers indices 6p to 6p + 5. For example page 2 of 13 images creates only
            // index 12, then breaks at 13.
            for (int i = pageNum * 6; i < (pageNum + 1) * 6; i++)
            {   
                if (i >=  GameEntry.GameData.currentMarketMapInfo.vuforiaImageInfoList.Count)
                {
                    break;
                }
                GameObject go = Instantiate(goImageItem,goImageParent.transform);
                go.transform.localScale = Vector3.one;
                GameEntry.ImageDownLoadHelper.DownLoadImage(GameEntry.GameData.currentMarketMapInfo.vuforiaImageInfoList[i].vuforiaImage,go.GetComponent<Image>());
            }
        }

        public void CheckLoadingFinished(float elapseSeconds, float realElapseSeconds)
        {
            if (goLoadingForm.activeInHierarchy)
            {
                // The countdown uses the elapseSeconds passed in by the form's update.
                waitTime -= elapseSeconds;
                if (waitTime < 0)
                {
                    waitTime = 0.2f;
                    bool doLoadAll = true;
                    for (int i = 0; i < goImageParent.transform.childCount; i++)
                    {
                        // A null sprite means the item is still downloading. With no items at all,
                        // the page counts as loaded at the first check.
                        if (goImageParent.transform.GetChild(i).GetComponent<Image>().sprite == null)
                        {
                            doLoadAll = false;
                            break;
                        }
                    }
                    if (doLoadAll)
                    {
                        goLoadingForm.SetActive(false);
                        doLoadImag = false;
                    }
                }
            }
        }
    }
}
