using UnityEngine;

/// <summary>
/// One level card of a select screen; a tap goes to the screen.
/// </summary>
public class ClassicSoloItem : MonoBehaviour
{
    ClassicSleceUI selectUi;

    public void SetSelectUi(ClassicSleceUI ui)
    {
        selectUi = ui;
    }

    public void ClickItem()
    {
        selectUi.ClickItemBtn();
    }
}
