using UnityEngine;

public class InputKeyText : MonoBehaviour
{
    public string KeyPrefCode;
    public UILabel LblKey;

    private bool changing;

    public void OnEnable()
    {
        new InputKeys();
        LblKey.text = string.Format("[ {0} ]", ((KeyCode)PlayerPrefs.GetInt(KeyPrefCode, 0)));
    }

    public void Reload()
    {
        this.OnEnable();
    }

    public void changeClick()
    {
        LblKey.text = "PRESS...";
        changing = true;
    }
}
