using UnityEngine;
using DG.Tweening;

/// <summary>
/// Sits on a select screen's item content and slides it so one item (1-based index) is centred.
/// </summary>
public class SliderControl : MonoBehaviour
{
    const float itemWidth = 600f;
    public int index = 1;

    public void ScrollToItem(int toIndex, bool isAnim)
    {
        index = toIndex;
        Vector3 pos = transform.localPosition;
        pos.x = -(toIndex - 1) * itemWidth;
        if (isAnim)
        {
            transform.DOLocalMove(pos, 0.3f).SetEase(Ease.OutQuad);
        }
        else
        {
            transform.localPosition = pos;
        }
    }
}
