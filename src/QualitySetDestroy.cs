/*
 * At start, hides, unrenders or destroys its object, depending on disableMode, when
 * QualitySet.GlobalLevel is below the threshold.
 */
using UnityEngine;

public class QualitySetDestroy : MonoBehaviour
{
    public enum QualitySetDisableMode
    {
        ActiveFalse,
        MeshRender,
        Destroy
    }

    public QualitySetDisableMode disableMode;

    /// <summary>
    /// With the default 2, the object goes away on the low tier (1) and on markets where no tier is
    /// applied (0).
    /// </summary>
    public int DestroyIfQualityGlobalLevelUnder = 2;
	// Use this for initialization
	void Start () 
    {
        if (QualitySet.GlobalLevel < DestroyIfQualityGlobalLevelUnder)
        {
            if (disableMode == QualitySetDisableMode.ActiveFalse)
                gameObject.SetActive(false);
            if (disableMode == QualitySetDisableMode.MeshRender)
                renderer.enabled = false;
            if (disableMode == QualitySetDisableMode.Destroy)
                Destroy(gameObject);
        }
	}
}
