/*
 * Both buttons perform the same swap: show Panel_JijiaGift with 700 and hide Panel_DashengGift.
 * Unlike the in-panel switches, no cancel callback is passed on.
 */
using UnityEngine;

public class LoginGiftChange : MonoBehaviour
{
    public GameObject ButtonLeft;
    public GameObject ButtonRight;

    public void ClicktoLeft()
    {
        UIManager.instance.ShowPanel("Panel_JijiaGift", 700);
        UIManager.instance.HidePanel("Panel_DashengGift");
    }

    public void ClicktoRight()
    {
        UIManager.instance.ShowPanel("Panel_JijiaGift", 700);
        UIManager.instance.HidePanel("Panel_DashengGift");
    }
}
