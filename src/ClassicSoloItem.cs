using UnityEngine;

/// <summary>
/// One level card of a select screen; a tap goes to the screen.
/// </summary>
public class ClassicSoloItem : MonoBehaviour
{
    ClassicSelectUI selectUi;

    public void SetSelectUi(ClassicSelectUI ui)
    {
        selectUi = ui;
    }

    public void ClickItem()
    {
        selectUi.ClickItemBtn();
    }
}
