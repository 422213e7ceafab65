/*
 * Label image on the map. Update adds up time only while isFirstShow holds, which ends once more
 * than two seconds have passed. ImageChangeClick reads the DRMarketMapBox row whose id is this
 * object's name, opens the tips form with its TypeName, hides warmingImage and, on Engine10, fires
 * ItemIDEventArgs with the name.
 */
using GameFramework.DataTable;
using UnityEngine;
using UnityEngine.UI;
namespace TeltaTix
{
    //地标签图片对象
    public class UiImageItem : MonoBehaviour
    {
        private float totalTime;
        private armarkermap marketMap;
        private bool isFirstShow = true;
        private bool needLoadItem = true;

        public GameObject warmingImage;

        void Start()
        {

        }

        void Update()
        {
            if (isFirstShow)
            {
                if (needLoadItem)
                {
                    needLoadItem = false;
                }

                totalTime += Time.deltaTime;
                if (totalTime > 2)
                {
                    isFirstShow = false;

                }
                else if (totalTime > 1)
                {

                }
            }
        }
        //点击查看详情
        public void ImageChangeClick()
        {
            IDataTable<DRMarketMapBox> aboutDesList = GameEntry.DataTable.GetDataTable<DRMarketMapBox>();
            // The object's name must be an integer id, or int.Parse throws.
            DRMarketMapBox aboutDes = aboutDesList.GetDataRow(int.Parse(transform.name));
            GameEntry.UI.OpenUIForm(UIFormId.TipsForm, aboutDes.TypeName);
            warmingImage.SetActive(false);
            if (GameConfig.plantform == PlantForm.Engine10)
            {
                GameEntry.Event.Fire(ItemIDEventArgs.EventId, new ItemIDEventArgs(transform.name));
            }
        }
    }
}
