/*
 * Whenever the aircraft is more than 500 units from the last drop point, clones Reference at the
 * aircraft's pose under targetParent. It then links the clone's FlyPathCollider to the previous
 * one through next, building a path chained in flight order.
 */
using UnityEngine;

public class TestPathCreator : MonoBehaviour
{
    public GameObject Reference;

    public GameObject targetParent;

    FlyPathCollider prevObject;

    private int index = 0;
    private Vector3 lastPos;

    private Aircraft aircraft;

    // Use this for initialization
    void Start()
    {
        aircraft = Level.ActiveLevel.ActiveAircraft;
        lastPos = aircraft.transform.position;
        FlyPathCollider.recordActive = true;
    }

    // Update is called once per frame
    void Update()
    {

        float distance = Vector3.Distance(lastPos, aircraft.transform.position);
        if (distance > 500)
        {
            Reference.transform.position = aircraft.transform.position;
            Reference.transform.eulerAngles = aircraft.transform.eulerAngles;
            GameObject aa = (GameObject)Instantiate(Reference);


            aa.transform.position = aircraft.transform.position;
            aa.transform.eulerAngles = aircraft.transform.eulerAngles;
            aa.transform.parent = targetParent.transform;
            // Names are the two-digit index 00, 01 and so on; from 100 upward they simply grow
            // longer.
            aa.name = string.Format("{0:00}",index);
            index++;

            // The clone needs a Lod1 child containing a 3dRect child; otherwise Find returns null.
            FlyPathCollider fr = aa.transform.Find("Lod1").Find("3dRect").GetComponent<FlyPathCollider>();

            if (prevObject != null)
                prevObject.next = fr;
            
            prevObject = fr;

            aa.SetActive(true);
            lastPos = Level.ActiveLevel.ActiveAircraft.transform.position;
        }
    }
}
