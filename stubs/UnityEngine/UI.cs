// Part of the engine stand-in: UnityEngine.UI as plain data (nothing is drawn; a Button's onClick is
// what a click would call).
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public abstract class UIBehaviour : MonoBehaviour { }

    public abstract class Graphic : UIBehaviour
    {
        public Color color { get; set; } = Color.white;
        public RectTransform rectTransform => (RectTransform)transform;
    }
    public abstract class MaskableGraphic : Graphic { }

    public class Image : MaskableGraphic
    {
        Sprite overrideS;
        public Sprite sprite { get; set; }
        public Sprite overrideSprite { get => overrideS ? overrideS : sprite; set => overrideS = value; }
    }

    public class Text : MaskableGraphic
    {
        public string text { get; set; } = "";
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable { get; set; } = true;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
    }

    public class Slider : Selectable
    {
        float val, max = 1f;
        public float maxValue { get => max; set { max = value; this.value = val; } }
        /// <summary>
        /// The minimum is fixed at 0 here, unlike Unity's Slider, which has a settable minValue.
        /// </summary>
        public float value { get => val; set => val = Mathf.Clamp(value, 0f, max); }
    }

    public class Scrollbar : Selectable
    {
        float val;
        public float value { get => val; set => val = Mathf.Clamp01(value); }
    }
}
