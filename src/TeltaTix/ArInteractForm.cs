/*
 * Shows the aim overlay chosen by the open argument and switches between the red and green aim
 * marks as catch events arrive. Opening with 0 shows a tip that OnUpdate counts down before
 * switching to the green mark. A catch event shows the red mark and the catch button, and a lost
 * catch shows green. The form closes itself when AR content closes or after the catch button fires
 * CatchModelOkEventArgs.
 */
using UnityEngine;
using System;
using GameFramework.Event;

namespace TeltaTix
{
    /// <summary>
    /// 瞄准点白圈界面
    /// </summary>
    public class ArInteractForm : UGuiForm
    {
        /// <summary>
        /// 红色的瞄准点
        /// </summary>
        public GameObject goAimRed;
        /// <summary>
        /// 绿色的瞄准点
        /// </summary>
        public GameObject goAimGreen;

        public GameObject goTip1;
        public GameObject goCatch;
        public bool isTipShow;
        public float tipShowTime = 2;
        /// <summary>
        /// Inspector value of tipShowTime, kept so each open restarts the countdown from it.
        /// </summary>
        private float m_TipShowTimeInit;

        protected internal override void OnInit(object userData)
        {
            base.OnInit(userData);
            m_TipShowTimeInit = tipShowTime;
        }

        protected internal override void OnOpen(object userData)
        {
            base.OnOpen(userData);

            // Both handlers are added on each open and removed in OnClose.
            GameEntry.Event.Subscribe(CameraCatchModelEventArgs.EventId, OnCameraCatchModelEvent);
            GameEntry.Event.Subscribe(ArContentCloseEventArgs.EventId, OnArContentCloseEvent);

            // userData is compared as text: 0 shows the tip, 1 red and 2 green. Any other value
            // leaves all four objects hidden.
            string showPanel = userData.ToString();
            goAimRed.SetActive(false);
            goAimGreen.SetActive(false);
            goTip1.SetActive(false);
            goCatch.SetActive(false);

            if (showPanel == "0")
            {
                goTip1.SetActive(true);
                tipShowTime = m_TipShowTimeInit;
                isTipShow = true;
            }
            else if (showPanel == "1")
            {
                goAimRed.SetActive(true);
            }
            else if (showPanel == "2")
            {
                goAimGreen.SetActive(true);
            }
        }

        protected internal override void OnClose(object userData)
        {
            base.OnClose(userData);

            GameEntry.Event.Unsubscribe(CameraCatchModelEventArgs.EventId, OnCameraCatchModelEvent);
            GameEntry.Event.Unsubscribe(ArContentCloseEventArgs.EventId, OnArContentCloseEvent);
        }

        protected internal override void OnUpdate(float elapseSeconds, float realElapseSeconds)
        {
            base.OnUpdate(elapseSeconds, realElapseSeconds);

            TipShowAndChange(elapseSeconds, realElapseSeconds);
        }

        public void TipShowAndChange(float elapseSeconds, float realElapseSeconds)
        {
            if (isTipShow)
            {
                // Counts down with real elapsed time: with the default of 2, the tip hides and the
                // green mark appears after 2 real seconds.
                tipShowTime -= realElapseSeconds;
                if (tipShowTime <= 0)
                {
                    goAimGreen.SetActive(true);
                    goTip1.SetActive(false);
                    isTipShow = false;
                }
            }
        }

        private void OnCameraCatchModelEvent(object sender, GameFramework.Event.GameEventArgs args)
        {
            CameraCatchModelEventArgs ne = args as CameraCatchModelEventArgs;
            // Each branch sets all four objects, so the result does not depend on what was shown
            // before.
            if (ne._isCatch)
            {
                goAimRed.SetActive(true);
                goAimGreen.SetActive(false);
                goTip1.SetActive(false);
                goCatch.SetActive(true);
            }
            else
            {
                goAimRed.SetActive(false);
                goAimGreen.SetActive(true);
                goTip1.SetActive(false);
                goCatch.SetActive(false);
            }
        }

        /// <summary>
        /// 关闭了AR内容
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void OnArContentCloseEvent(object sender, GameFramework.Event.GameEventArgs args)
        {
            Close();
        }


        /// <summary>
        /// 点击了抓取
        /// </summary>
        public void OnClickCatch()
        {
            // The catch is reported to listeners through the event system, then the overlay
            // closes.
            GameEntry.Event.Fire(CatchModelOkEventArgs.EventId, new CatchModelOkEventArgs());

            Close();
        }

    }
}
