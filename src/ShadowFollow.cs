/*
 * Keeps a shadow projector under the active aircraft, facing straight down and turned with its
 * heading. Awake picks the shadow type from the quality level: the attached projector at level 0,
 * otherwise a spawned high-detail blob shadow. The low shadow projector is enabled only without
 * realtime shadows.
 */
using UnityEngine;

public class ShadowFollow : MonoBehaviour
{
	public Vector3 Offset = Vector3.zero;

	public Projector LowShadowProjector;

	public float BlobShadowHDSize = 10f;

	private Projector projector;

	private Transform shadowTarget;

	private GameObject shadowhd;


    private void Awake()
    {
        projector = base.gameObject.GetComponent<Projector>();
        if (QualitySet.BlobShadowLevel == 0)
        {
            projector.enabled = true;
        }
        else
        {
            shadowhd = (GameObject)Object.Instantiate(Resources.Load(string.Format("Aircrafts/Shared/BlobShadowHD")));
            shadowhd.GetComponent<CharacterShadow>().target = Level.ActiveLevel.ActiveAircraft.gameObject;
            shadowhd.GetComponent<CharacterShadow>().Size = BlobShadowHDSize;
            // Parenting here makes the blob shadow follow the position Update sets each frame.
            shadowhd.transform.parent = base.transform;
        }
    }

    public void RebuilTarget() {
        shadowhd.GetComponent<CharacterShadow>().target = Level.ActiveLevel.ActiveAircraft.gameObject;

    }

    private void Start()
    {
        shadowTarget = Level.ActiveLevel.ActiveAircraft.transform;
        SetLowShadow(!QualitySet.RealtimeShadows);
    }

    public void SetLowShadow(bool LowShadowEnabled)
    {
        LowShadowProjector.enabled = LowShadowEnabled;
    }

    private void Update()
    {
        // The offset is applied along this object's own axes, which still hold the previous
        // frame's rotation because rotation is set on the next line.
        base.transform.position = new Vector3(shadowTarget.position.x, shadowTarget.position.y, shadowTarget.position.z) + base.transform.forward * Offset.z + base.transform.up * Offset.y + base.transform.right * Offset.x;
        base.transform.eulerAngles = new Vector3(90f, shadowTarget.eulerAngles.y, 0f);
        // Narrows the projection as the aircraft rolls: cos of roll, so 0° gives aspect 1 and 60°
        // gives 0.5.
        projector.aspectRatio = Mathf.Abs(Mathf.Cos(shadowTarget.eulerAngles.z * ((float)System.Math.PI / 180f)));
    }
}
