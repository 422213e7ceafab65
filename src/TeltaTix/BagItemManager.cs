/*
 * Keeps an item bag in bag.txt under the persistent data path, one "id|count" line per item.
 * AddBagItem goes through UpdateBags, which creates the file if it is missing, reads every line
 * into a dictionary, adds the count and rewrites the whole file. OnClickZhaoHuanBtn takes item 2's
 * SynthesisNum from the DRBagItem table out of the bag, at most once per PlayerPrefs key. After a
 * key succeeds, later calls with it return true without touching the file. Both methods show a
 * dialog when they refuse.
 */
using GameFramework.DataTable;
using System.Collections.Generic;
using UnityEngine;
using UnityGameFramework.Runtime;

namespace TeltaTix
{
    /// <summary>
    /// 物品背包管理脚本
    /// </summary>
    public class BagItemManager : GameFrameworkComponent
    {
        /// <summary>
        /// Rebuilt from the file on every UpdateBags call. Counts are held as floats here.
        /// </summary>
        private Dictionary<int, float> porpsDic;
        public BagItemManager()
        {

        }

        public void AddBagItem(int propsID, int propsNum)
        {
            Debug.Log("物品添加了:"+ propsID+","+ propsNum);
            UpdateBags(propsID, propsNum);
        }
        /// <summary>
        /// 更新背包
        /// </summary>
        /// <param name="id"></param>
        /// <param name="num"></param>
        private void UpdateBags(int id, int num)
        {
            string aPath = Application.persistentDataPath + @"/bag.txt";
            System.IO.StreamWriter sw;
            System.IO.FileInfo fi = new System.IO.FileInfo(aPath);
            if (!fi.Exists)
            {
                System.IO.StreamWriter stm = fi.CreateText();
                stm.Dispose();
            }
            //打开并读取背包文件
            string[] lines = System.IO.File.ReadAllLines(aPath);
            // A repeated id in the file makes Add throw, and a line without a "|" or with text
            // that is not a number makes the parse throw.
            porpsDic = new Dictionary<int, float>();//新初始化一个物品详情的字典列表
            // A file with more than 99 lines is refused: a dialog opens, the new item is not added
            // and the file stays as it was.
            if (lines.Length <= 99)
            {
                for (int i = 0; i < lines.Length; i++)
                {
                    porpsDic.Add(int.Parse(lines[i].Split('|')[0]), float.Parse(lines[i].Split('|')[1]));
                }
            }
            else
            {
                DialogParams aParams = new DialogParams();
                aParams.Message = "背包容量不足";
                aParams.Mode = 1;
                GameEntry.UI.OpenDialog(aParams);
                return;
            }
            // An id already in the bag has its count increased; a new id gets num as its count.
            if (porpsDic.ContainsKey(id))
            {
                porpsDic[id] += num;
            }
            else
            {
                porpsDic.Add(id, num);
            }
            // FileMode.Create truncates the file, so the whole bag is written back in the
            // dictionary's enumeration order.
            System.IO.FileStream fs = new System.IO.FileStream(aPath, System.IO.FileMode.Create);
            sw = new System.IO.StreamWriter(fs);
            foreach (KeyValuePair<int, float> kv in porpsDic)
            {
                sw.WriteLine(kv.Key + "|" + kv.Value);
            }
            sw.Close();
            fs.Close();
        }

        /// <summary>
        /// 点击召唤按钮---背包扣除召唤石
        /// </summary>
        /// <returns></returns>
        public bool OnClickZhaoHuanBtn(string key)
        {
            bool bol = false;
            Debug.Log("key="+key);
            // A key already present in PlayerPrefs means this deduction was done before, so the
            // call returns true at once.
            if (!PlayerPrefs.HasKey(key))
            {
                IDataTable<DRBagItem> itemTable = GameEntry.DataTable.GetDataTable<DRBagItem>();
                string aPath = Application.persistentDataPath + @"/bag.txt";
                System.IO.StreamWriter sw;
                System.IO.FileInfo fi = new System.IO.FileInfo(aPath);
                if (!fi.Exists)
                {
                    System.IO.StreamWriter stm = fi.CreateText();
                    stm.Dispose();
                }
                //打开并读取背包文件
                string[] lines = System.IO.File.ReadAllLines(aPath);
                // Counts are parsed as int here, so every stored count must be a whole number or
                // int.Parse throws.
                Dictionary<int, int> porpsDic = new Dictionary<int, int>();//新初始化一个物品详情的字典列表
                for (int i = 0; i < lines.Length; i++)
                {
                    porpsDic.Add(int.Parse(lines[i].Split('|')[0]), int.Parse(lines[i].Split('|')[1]));
                }
                // The file is truncated before any branch runs, so every path below must write
                // back each entry to keep the bag intact.
                System.IO.FileStream fs = new System.IO.FileStream(aPath, System.IO.FileMode.Create);
                sw = new System.IO.StreamWriter(fs);
                if (porpsDic.ContainsKey(2))
                {
                    foreach (KeyValuePair<int, int> kv in porpsDic)
                    {
                        if (kv.Key == 2)
                        {
                            // Worked example: with a count of 5 and a SynthesisNum of 3, the line
                            // is written as "2|2" and the call returns true. With a count of 2, a
                            // dialog opens and "2|2" is written back unchanged.
                            if (kv.Value >= itemTable.GetDataRow(2).SynthesisNum)
                            {
                                int asynthesizing = kv.Value - itemTable.GetDataRow(2).SynthesisNum;
                                sw.WriteLine(kv.Key + "|" + asynthesizing);
                                bol = true;
                                // Storing the key makes repeat calls return true without deducting
                                // again.
                                PlayerPrefs.SetString(key, key);
                            }
                            else
                            {
                                DialogParams aParams = new DialogParams();
                                aParams.Mode = 1;
                                aParams.Message = GameEntry.Localization.GetString("BagItemManager.ZhaoHuanStone");
                                GameEntry.UI.OpenDialog(aParams);
                                bol = false;
                                sw.WriteLine(kv.Key + "|" + kv.Value);
                            }
                        }
                        else
                        {
                            sw.WriteLine(kv.Key + "|" + kv.Value);
                        }
                    }
                }
                else
                {
                    // Without item 2, a dialog opens and every entry is written back unchanged.
                    DialogParams aParams = new DialogParams();
                    aParams.Mode = 1;
                    aParams.Message = GameEntry.Localization.GetString("BagItemManager.ZhaoHuanStone");
                    GameEntry.UI.OpenDialog(aParams);
                    bol = false;
                    foreach (KeyValuePair<int, int> kv in porpsDic)
                    {
                        sw.WriteLine(kv.Key + "|" + kv.Value);
                    }
                }
                sw.Close();
                fs.Close();
            }
            else
            {
                bol = true;
            }
            Debug.Log("是否召唤="+bol);
            return bol;
        }
    }
}
