/*
 * Both buttons perform the same swap: show Panel_DashengGift with 700 and hide Panel_JijiaGift. No
 * cancel callback is passed on.
 */
using UnityEngine;

public class LoginGiftChange2 : MonoBehaviour
{
    public GameObject ButtonLeft;
    public GameObject ButtonRight;

    public void ClicktoLeft()
    {
        UIManager.instance.ShowPanel("Panel_DashengGift", 700);
        UIManager.instance.HidePanel("Panel_JijiaGift");
    }

    public void ClicktoRight()
    {
        UIManager.instance.ShowPanel("Panel_DashengGift", 700);
        UIManager.instance.HidePanel("Panel_JijiaGift");
    }
}
