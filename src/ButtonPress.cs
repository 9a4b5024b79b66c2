/*
 * Keeps an enable flag that starts true in Awake and can be switched through SetEnable.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonPress : MonoBehaviour
{
    private Image imagePress;

    private bool enable;

    private void Awake()
    {
        enable = true;
    }
    public void ShowImagePress()
    {

    }

    public void HideImagePress()
    {

    }

    public void SetEnable(bool flag)
    {
        enable = flag;
    }
}
