/*
 * Pages a strip of aircraft sideways by touch swipe, mouse drag or the Next/Prev buttons, one page
 * per id in aircrafts. Update eases this transform to x = -page*pagesize and PanelCamera to its
 * start x minus page*Offset. OnPageChanged refreshes the labels, lock icon and buttons, saves the
 * page's id as ShowedAircraft, and also makes it Aircraft when owned. OnEnable jumps straight to
 * the page of the shown aircraft.
 */
using UnityEngine;
using System.Linq;

public class SlideAircraft : MonoBehaviour
{
    /// <summary>
    /// The index in this array is the page number; each id is the key used with AircraftsData.
    /// </summary>
    string[] aircrafts = new string[] { "R340", "RU145", "RN123" };



    public UIButton Next;
    public UIButton Prev;
    public Transform PanelCamera;
    public Transform PanelAircrafts;
    public UIScrollBar ScrollBar;
    public UILabel LblAircraftTitle;
    public UILabel LblAircraftFullDescription;

    public SingleControlManager_Hider lockIcon;

    /// <summary>
    /// Set once the current drag passes its dead zone; cleared when the drag ends or when
    /// SetDraggingOff runs.
    /// </summary>
    [HideInInspector]
    public bool Slided;
    [HideInInspector]
    public AircraftMenu ActiveAircraftMenu;

    protected bool dragging = false;
    protected bool started = false;
    protected int page = 0;

    public int pages = 1;

    public float pagesize = 1f;
    protected Rect rectBoundingBox;
    protected float deltaX = 0F;
    protected float firstX = 0F;
    /// <summary>
    /// -1 means no finger is tracked; while one is, touches from other fingers are ignored.
    /// </summary>
    protected int fingerId = -1;
    protected float lastTime;
    protected Vector3 PanelCameraInitPos;

    /// <summary>
    /// Camera shift per page in PanelCamera local units; during a drag the camera also moves
    /// deltaX*Offset.
    /// </summary>
    public float Offset = 30;

    /// <summary>
    /// Vertical band, as fractions of screen height, in which a drag may begin.
    /// </summary>
    public float touchStartZone = 0.45f;
    public float touchSizeZone = 0.5f;


    void Awake()
    {
        PanelCameraInitPos = PanelCamera.localPosition;
        // With a screen height of 1000, the band covers y 450 to 950 across the full width.
        rectBoundingBox = new Rect(0, (Screen.height * touchStartZone), Screen.width, Screen.height * touchSizeZone);
    }


    protected virtual void OnEnable()
    {
        SetDraggingOff();

        for (int i = 0; i < aircrafts.Length; i++)
        {
            if (Master.ShowedAircraft == aircrafts[i])
            {
                page = i;
                // Snaps the panel and camera instead of easing them, so the screen opens on the
                // shown aircraft.
                transform.position = new Vector3(-page, 0, 0);
                PanelCamera.localPosition = new Vector3(PanelCameraInitPos.x - page * Offset, PanelCameraInitPos.y, PanelCameraInitPos.z);

                // A locked aircraft is only shown; Aircraft keeps the last owned one.
                if (AircraftsData.isAircraftPurchased(aircrafts[i]))
                {
                    Master.Aircraft = aircrafts[i];
                    PlayerPrefs.SetString("Aircraft", Master.Aircraft);                    
                }
                
                break;
            }
        }

        setScrollImages();

    }

    public virtual void Shop()
    {
        // Outside the lite version this does nothing; the product id comes from the current page.
        if (Master.LiteVersion)
        {
            MenuViewShopAndMore.SourceMenu = MenuMaster.instance.ActiveMenuView.name;
            MenuViewShopAndMore.ProductID = AircraftsData.Aircraft[aircrafts[page]].productId;

            MenuMaster.instance.LoadView("ShopAndMore");
        }
    }

    public virtual void OnPageChanged()
    {
        setScrollImages();

        // ShowedAircraft is saved for every page, but Aircraft only for owned ones. Browsing past
        // a locked aircraft therefore leaves the previous owned choice in place.
        Master.ShowedAircraft = aircrafts[page];
        PlayerPrefs.SetString("ShowedAircraft", Master.ShowedAircraft);

        if (AircraftsData.isAircraftPurchased(aircrafts[page]))
        {
            Master.Aircraft = aircrafts[page];
            PlayerPrefs.SetString("Aircraft", Master.Aircraft);
        }

    }

    public void NextPage()
    {
        page++;
        OnPageChanged();
    }
    public void PrevPage()
    {
        page--;
        OnPageChanged();
    }

    protected void setScrollImages()
    {
        LblAircraftTitle.GetComponent<UILabelWriter>().setText(AircraftsData.Aircraft[aircrafts[page]].Title, true);

        if (LblAircraftFullDescription != null)
            LblAircraftFullDescription.GetComponent<UILabelWriter>().setText(AircraftsData.Aircraft[aircrafts[page]].Decription, true);

        lockIcon.isHide = AircraftsData.isAircraftPurchased(aircrafts[page]);

        if (Next != null)
        {
            if (page < pages - 1)
            {
                Next.isEnabled = true;
                Next.gameObject.SetActive(true);
            }
            else
            {
                // If keyboard focus sits on a button about to be hidden, focus moves to the other
                // button first so it isn't left on an inactive object.
                if (UICamera.selectedObject == Next.gameObject && Master.InputKeyboard)
                    UICamera.selectedObject = Prev.gameObject;

                Next.isEnabled = false;
                Next.gameObject.SetActive(false);
            }
        }

        if (Prev != null)
        {
            if (page > 0)
            {
                Prev.isEnabled = true;
                Prev.gameObject.SetActive(true);
            }
            else
            {
                if (UICamera.selectedObject == Prev.gameObject && Master.InputKeyboard)
                    UICamera.selectedObject = Next.gameObject;

                Prev.isEnabled = false;
                Prev.gameObject.SetActive(false);
            }
        }

    }

    public virtual void SetPage(float OffsetX, float OffsetY)
    {
        OffsetX += transform.position.x;
        OffsetY += transform.position.y;

        // The page is the number of whole pagesize steps in the combined offset. With pagesize 1
        // and a total of -1.6, |-1.6| gives page 1; OnPageChanged runs only when that differs from
        // the current page.
        if (page != Mathf.FloorToInt(Mathf.Abs(OffsetX) / pagesize))
        {
            page = Mathf.FloorToInt(Mathf.Abs(OffsetX) / pagesize);
            OnPageChanged();
        }
    }

    public void SetDraggingOff()
    {
        dragging = false;
        fingerId = -1;
        Slided = false;
    }

    protected virtual void Update()
    {

        // Touch handling runs when Master.InputKeyboard is false; mouse handling runs when it is
        // true.
        if (!Master.InputKeyboard)
        {

            foreach (Touch touch in Input.touches)
            {
                switch (touch.phase)
                {
                    case TouchPhase.Began:
                        // A touch that starts outside the band leaves Update at once, skipping the
                        // positioning below for this frame.
                        if (!rectBoundingBox.Contains(touch.position)) return;

                        if (!dragging)
                        {
                            fingerId = touch.fingerId;
                            firstX = touch.position.x / Screen.width;
                            dragging = true;
                        };
                        break;

                    case TouchPhase.Moved:
                        if (dragging && (touch.fingerId == fingerId))
                        {
                            // Moves under 5% of screen width count as no move, so the panel keeps
                            // easing to rest.
                            deltaX = touch.position.x / Screen.width - firstX;
                            if (Mathf.Abs(deltaX) > 0.05f)
                            {
                                Slided = true;
                            }
                            else
                                deltaX = 0;
                        };

                        break;

                    case TouchPhase.Ended:
                        if (dragging && (touch.fingerId == fingerId))
                        {
                            int newpage = page;
                            // A right swipe past 0.15*pagesize of screen width goes back one page,
                            // and a left swipe goes forward, clamped to 0..pages-1. Example: a
                            // finger moving from 0.6 to 0.4 of the width gives deltaX -0.2, so
                            // page 1 becomes 2 if pages allows.
                            if (deltaX > 0.15f * pagesize)
                            {
                                newpage = Mathf.Max(0, page - 1);
                            }
                            else if (deltaX < -0.15f * pagesize)
                            {
                                newpage = Mathf.Min(pages - 1, page + 1);
                            };

                            if (newpage != page)
                            {
                                page = newpage;
                                OnPageChanged();
                            }
                            deltaX = 0;
                            fingerId = -1;
                            Slided = false;
                            dragging = false;
                        };

                        break;

                    case TouchPhase.Canceled:
                        if (dragging && (touch.fingerId == fingerId))
                        {
                            deltaX = 0;
                            SetDraggingOff();
                        };
                        break;

                    default:
                        break;
                }
            };

        }
        else
        {
            if (!dragging)
            {
                if (Input.GetMouseButtonDown(0))
                {
                    if (!rectBoundingBox.Contains(Input.mousePosition)) return;
                    firstX = Input.mousePosition.x / Screen.width;
                    dragging = true;
                };
            }
            else
            {
                if (Input.GetMouseButtonUp(0))
                {
                    int newpage = page;
                    // The mouse uses a fixed 0.2 threshold and has no dead zone on deltaX, so the
                    // panel follows even tiny moves; 0.01 only decides Slided.
                    if (deltaX > 0.2f)
                    {
                        newpage = Mathf.Max(0, page - 1);
                    }
                    else if (deltaX < -0.2f)
                    {
                        newpage = Mathf.Min(pages - 1, page + 1);
                    };
                    if (newpage != page)
                    {
                        page = newpage;
                        OnPageChanged();
                    }
                    deltaX = 0;
                    dragging = false;
                    Slided = false;
                    return;
                }
                else
                {
                    deltaX = Input.mousePosition.x / Screen.width - firstX;
                    if (Mathf.Abs(deltaX) > 0.01f)
                    {
                        Slided = true;
                    }

                }
            }
        }
        // At rest, the panel eases toward its page using unscaled real time since the last frame,
        // while the camera uses Time.deltaTime. During a drag, both track deltaX directly.
        if (deltaX == 0)
        {
            transform.localPosition = new Vector3(Mathf.Lerp(transform.localPosition.x, -page * pagesize, (Time.realtimeSinceStartup - lastTime) * 10), transform.localPosition.y, transform.localPosition.z);
            PanelCamera.localPosition = new Vector3(Mathf.Lerp(PanelCamera.localPosition.x, PanelCameraInitPos.x - page * Offset, Time.deltaTime * 10), PanelCamera.localPosition.y, PanelCameraInitPos.z);
        }
        else
        {
            // Example: page 1, pagesize 1 and deltaX -0.2 give x = -1.2; with Offset 30, the
            // camera sits 36 units left of its start.
            transform.localPosition = new Vector3(-page * pagesize + deltaX, transform.localPosition.y, transform.localPosition.z);
            PanelCamera.localPosition = new Vector3(PanelCameraInitPos.x - page * Offset + deltaX * Offset, PanelCameraInitPos.y, PanelCameraInitPos.z);
        }


        // The scroll bar fades in quickly while dragging and fades out slowly at rest.
        if (!dragging )
        {
            if (ScrollBar != null)
                ScrollBar.alpha = Mathf.Lerp(ScrollBar.alpha, 0, Time.deltaTime * 3);
        }
        else
            if (ScrollBar != null)
                ScrollBar.alpha = Mathf.Lerp(ScrollBar.alpha, 1, Time.deltaTime * 10);

        if (ScrollBar != null)
            ScrollBar.value = -transform.position.x / (pages - 1);

        lastTime = Time.realtimeSinceStartup;
    }
}
