/*
 * Passes pointer down, enter and up on a board cell to the game panel. Down and enter send the
 * cell's own transform, and up sends nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// 游戏格子的触摸事件，交给GamePanelLLK处理
/// </summary>
public class GeZiTouchLLK : MonoBehaviour, IPointerDownHandler, IPointerEnterHandler, IPointerUpHandler
{
    public void OnPointerDown(PointerEventData eventData)
    {
        GameManagerLLK.gameManagerInstace.gamePanel.GeZiTouchDown(transform);
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        GameManagerLLK.gameManagerInstace.gamePanel.GeZiTouchEnter(transform);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        GameManagerLLK.gameManagerInstace.gamePanel.GeZiTouchUp();
    }
}
