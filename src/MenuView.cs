/*
 * Base menu screen: InitView shows the view and its Main content, PreCloseView hides only Main
 * before a cross-fade, and CloseView hides both; on enable, keyboard input moves controller focus
 * to FirstControlFocus.
 */
using UnityEngine;

public class MenuView : MonoBehaviour {
    public GameObject Main;
    public GameObject FirstControlFocus;

    public virtual void InitView()
    {
        gameObject.SetActive(true);
        if (Main != null)
            Main.SetActive(true);
    }

    protected virtual void OnEnable()
    {
        if (FirstControlFocus != null && Master.InputKeyboard)
        {
            UICamera.currentScheme = UICamera.ControlScheme.Controller;
            UICamera.selectedObject = FirstControlFocus;
        }
    }

    public virtual void PreCloseView()
    {
        if (Main != null)
            Main.SetActive(false);
    }

    public virtual void CloseView()
    {
        if (Main != null)
            Main.SetActive(false);
        gameObject.SetActive(false);
    }
}
