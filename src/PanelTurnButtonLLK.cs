/*
 * Makes a button image pulse between its colour and half opacity with a linear 1.5 s tween that
 * loops back and forth forever; auto-kill is off, and OnDestroy kills the tween.
 */
using UnityEngine;
using DG.Tweening;
using DG.Tweening.Core;
using UnityEngine.UI;

public class PanelTurnButtonLLK : MonoBehaviour
{
    Tween tween;
    public Image buttonImage;
    //开始菜单浮动按钮透明度闪烁效果
    // Use this for initialization
    void Start()
    {
        tween = DOTween.To(() => buttonImage.color, x => buttonImage.color = x,
            new Color(buttonImage.color.r, buttonImage.color.g, buttonImage.color.b, 0.5f)
            , 1.5f);
        tween.SetAutoKill(false);
        tween.SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);

    }

    //物体销毁时停止闪烁
    void OnDestroy()
    {
        if (tween != null)
        {
            tween.Kill();
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
