/*
 * Waits on a scene-load operation in a coroutine, then shows the next panel. The public menu is
 * added when the next panel is the role panel, and the loading panel is hidden last.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 加载界面：等场景加载完成后显示下一个界面
/// </summary>
public class LoadingPanel : MonoBehaviour
{
    public void setNextPanel(AsyncOperation op, string nextPanelName, bool rolesChange, string sceneName)
    {
        StartCoroutine(WaitLoad(op, nextPanelName));
    }

    IEnumerator WaitLoad(AsyncOperation op, string nextPanelName)
    {
        // Yielding the AsyncOperation resumes only after the scene has finished loading.
        yield return op;
        UIManager.instance.ShowPanel(nextPanelName);
        if (nextPanelName == UIID.Role_Panel)
        {
            UIManager.instance.ShowPanel(UIID.PublicMenuPanel);
        }
        UIManager.instance.HidePanel("Panel_LOADING");
    }
}
