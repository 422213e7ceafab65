/*
 * Pop-up that shows a reward message rising and fading out. On open, the text passed as userData
 * is shown in red at size 50 and tweened to white, and the background moves up 540 units over 2
 * seconds. The text and image then fade to clear over 1 second, after which the background is put
 * back at its starting position and the form closes. While open, RewardMessageEventArgs events
 * replace the displayed text.
 */
using DG.Tweening;
using GameFramework.Event;
using TeltaTix;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 奖励界面
/// </summary>
public class RewardForm : UGuiForm
{
    public Transform bg;
    private Tweener myTweener;
    private Tweener myTweener1;
    /// <summary>
    /// Starting local position of bg, restored after the fade so the next opening starts from the
    /// same place.
    /// </summary>
    private Vector3 bgVec3;

    public Text wordText;    
    public Image image;

    protected internal override void OnInit(object userData)
    {
        base.OnInit(userData);

    }

    protected internal override void OnClose(object userData)
    {
        // Removes the handler added in OnOpen.
        GameEntry.Event.Unsubscribe(RewardMessageEventArgs.EventId, rewardMessage);
        base.OnClose(userData);
    }

    protected internal override void OnOpen(object userData)
    {
        base.OnOpen(userData);
        GameEntry.Event.Subscribe(RewardMessageEventArgs.EventId, rewardMessage);
        // userData is cast to string, so it must be a string or null.
        wordText.text = (string)userData;
        wordText.fontSize = 50;
        wordText.color = Color.red;
        bgVec3 = bg.localPosition;
        wordText.DOColor(Color.white, 0.1f);
        image.DOColor(Color.white, 0.1f);
        myTweener = bg.DOLocalMove(new Vector3(bgVec3.x, bgVec3.y+540, bgVec3.z), 2f).OnComplete(
            () =>
            {
                // The image fade starts together with the text fade, and completion of the text
                // fade ends the sequence.
                myTweener= wordText.DOColor(Color.clear, 1).OnStart(() => {
                    image.DOColor(Color.clear, 1);
                }).OnComplete(() => {
                    bg.localPosition = bgVec3;
                    Close();
                });
            }
            );        
    }

    void rewardMessage(object sender,GameEventArgs e)
    {
        RewardMessageEventArgs msg = e as RewardMessageEventArgs;
        print(msg.Message);
        wordText.text = msg.Message;
        wordText.fontSize = 50;
        // The start position is only re-captured when no tween is active, so a message arriving
        // mid-animation does not change where bg is restored to.
        if (myTweener == null || !myTweener.IsActive())
            bgVec3 = bg.localPosition;
    }
}
