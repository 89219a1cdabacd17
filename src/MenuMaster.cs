/*
 * Switches between named MenuView children and starts scene loads. LoadView picks the target,
 * pre-closes the other active views and starts the cross-fade; the swap itself happens in
 * CrossFadeMiddle, reached when this object receives that message from the fade, and CrossFadeEnd
 * is passed on to the new view. LoadViewImmediate does the same swap at once. MenuViewToLoad
 * carries the target between these calls, and instance exposes the last awakened menu to other
 * scripts.
 */
using UnityEngine;

public class MenuMaster : MonoBehaviour 
{
    public string StartView;

    public MenuView[] Views;

    public MenuCrossFade CrossFade;

    public GameObject Loading;
    public AudioClip[] AudioClips;

    public Camera NGUICamera;

    [HideInInspector]
    public static MenuMaster instance;
    [HideInInspector]
    public MenuView MenuViewToLoad;
    [HideInInspector]
    public MenuView ActiveMenuView;

    protected virtual void Awake()
    {
        instance = this;

        // A single ad object is kept: it is loaded from Resources only when no object of that name
        // is found.
        if (Master.LiteVersion && Master.Ads)
        {
            GameObject iAD = GameObject.Find("iAD");
            if (iAD == null)
                iAD = (GameObject)Instantiate(Resources.Load("Menu/iAD"));
        }
    }

    protected virtual void Start()
    {
        if (!string.IsNullOrEmpty(StartView))
            LoadView(StartView);
    }

    public MenuView GetView(string ViewName)
    {
        // The first view whose GameObject name matches wins; null when none does.
        foreach (MenuView view in Views)
        {
            if (view.name == ViewName)
                return view;
        }
        return null;
    }

    public void LoadView(string ViewName)
    {
        // A remote-controlled server outside the menu scene forwards the request to clients before
        // switching itself.
        if (Master.RemoteControlled && Network.isServer && Application.loadedLevelName != "menu")
                NetworkManager.ActiveNetworkManager.LoadViewClient(ViewName);
        
        MenuViewToLoad = null;
        foreach (MenuView view in Views)
        {
            // A name that is unknown or already active leaves MenuViewToLoad null and starts no
            // fade.
            if (view.name == ViewName && view != ActiveMenuView)
            {
                MenuViewToLoad = view;
                foreach (MenuView closeview in Views)
                {
                    if (closeview != MenuViewToLoad && closeview.gameObject.activeSelf)
                        closeview.PreCloseView();
                }

                CrossFade.CrossFade();
                break;
            }
        }
    }

    void CrossFadeMiddle()
    {
        foreach (MenuView closeview in Views)
        {
            if (closeview != MenuViewToLoad && closeview.gameObject.activeSelf)
            {
                // Tweens of the closing view are reset to their beginning before it is
                // deactivated.
                UITweener[] tweeners = closeview.GetComponentsInChildren<UITweener>();
                foreach (UITweener tweener in tweeners)
                    tweener.ResetToBeginning();
                closeview.CloseView();
            }
        }
        ActiveMenuView = MenuViewToLoad;
        ActiveMenuView.InitView();
        MenuViewToLoad = null;
    }

    void CrossFadeEnd()
    {
        ActiveMenuView.gameObject.SendMessage("CrossFadeEnd", SendMessageOptions.DontRequireReceiver);
    }

    public void LoadViewImmediate(string ViewName)
    {
        if (Master.RemoteControlled && Network.isServer && Application.loadedLevelName != "menu")
            NetworkManager.ActiveNetworkManager.LoadViewImmediateClient(ViewName);
        
        MenuViewToLoad = null;
        foreach (MenuView view in Views)
        {
            if (view.name == ViewName && view != ActiveMenuView)
            {
                MenuViewToLoad = view;
                foreach (MenuView closeview in Views)
                {
                    if (closeview != MenuViewToLoad && closeview.gameObject.activeSelf)
                        closeview.PreCloseView();
                }
                break;
            }
        }
        // Unlike LoadView, an unknown or already active name stops here, before any view is
        // closed.
        if (MenuViewToLoad == null)
            return;

        foreach (MenuView closeview in Views)
        {
            if (closeview != MenuViewToLoad && closeview.gameObject.activeSelf)
            {
                UITweener[] tweeners = closeview.GetComponentsInChildren<UITweener>();
                foreach (UITweener tweener in tweeners)
                    tweener.ResetToBeginning();
                closeview.CloseView();
            }
        }
        ActiveMenuView = MenuViewToLoad;
        ActiveMenuView.InitView();
        MenuViewToLoad = null;
    }

    public static void PlaySceneLevel(string Scene)
    {
        Debug.Log("Play scene " + Scene);
        // MenuMasterMenu.Start stops this indicator and restores system sleep when the menu scene
        // starts again.
        InputManager.ActiveInputManager.ScreenSleepNever();
        Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
        Handheld.StartActivityIndicator();
        if (Network.isClient)
        {
            NetworkManager.ActiveNetworkManager.StopClient();
        }

        Application.LoadLevel(Scene);
    }
}
