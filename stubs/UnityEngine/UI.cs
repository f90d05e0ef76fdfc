// Stand-in for the Unity engine's UI (UnityEngine.UI: Graphic, Image, Text, Selectable, Button, Toggle,
// InputField, Slider, SpriteState, Shadow, Outline, GridLayoutGroup): the state Unity keeps for them; nothing
// is drawn. Clicks arrive through OnPointerClick (see EventSystems).
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Graphic : UIBehaviour
    {
        [SerializeField] Color m_Color = Color.white;
        public Color color { get => m_Color; set => m_Color = value; }
        public RectTransform rectTransform => transform as RectTransform;
    }

    public class Image : Graphic
    {
        [SerializeField] Sprite m_Sprite;
        [SerializeField] float m_FillAmount = 1;
        public Sprite sprite { get => m_Sprite; set => m_Sprite = value; }
        public float fillAmount { get => m_FillAmount; set => m_FillAmount = Mathf.Clamp01(value); }
    }

    public class Text : Graphic
    {
        [SerializeField] string m_Text = "";
        [SerializeField] int m_FontSize = 14;
        [SerializeField] TextAnchor m_Alignment;
        public string text { get => m_Text; set => m_Text = value ?? ""; }
        public int fontSize { get => m_FontSize; set => m_FontSize = value; }
        public TextAnchor alignment { get => m_Alignment; set => m_Alignment = value; }
    }

    public struct SpriteState
    {
        public Sprite highlightedSprite, pressedSprite;
    }

    public class Selectable : UIBehaviour
    {
        [SerializeField] bool m_Interactable = true;
        [SerializeField] Graphic m_TargetGraphic;
        [SerializeField] SpriteState m_SpriteState;

        public bool interactable { get => m_Interactable; set => m_Interactable = value; }
        public SpriteState spriteState { get => m_SpriteState; set => m_SpriteState = value; }
        /// <summary>The target graphic; by default the Image on the same object.</summary>
        public Image image { get => (m_TargetGraphic ? m_TargetGraphic : GetComponent<Graphic>()) as Image; set => m_TargetGraphic = value; }

        public void Select() => EventSystem.current.SetSelectedGameObject(gameObject, null);

        /// <summary>Automatic navigation: the nearest active, interactable Selectable below (by world position).</summary>
        public Selectable FindSelectableOnDown()
        {
            Selectable best = null;
            float bestScore = 0;
            Vector3 me = transform.position;
            // Distances run between transform positions and the navigation mode is never checked;
            // Unity measures from the edge of this RectTransform to each candidate's centre and
            // skips Selectables whose navigation is None.
            foreach (var s in FindObjectsOfType<Selectable>())
            {
                Vector3 d = s.transform.position - me;
                if (s == this || !s.IsActive() || !s.interactable || d.y >= 0) continue;
                float score = -d.y / d.sqrMagnitude;
                if (score > bestScore) { best = s; bestScore = score; }
            }
            return best;
        }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        public class ButtonClickedEvent : UnityEvent { }

        [SerializeField] ButtonClickedEvent m_OnClick = new ButtonClickedEvent();
        public ButtonClickedEvent onClick => m_OnClick;

        /// <summary>A left click on an active, interactable button invokes onClick.</summary>
        public void OnPointerClick(PointerEventData eventData)
        {
            // Only the interactable flag is checked; Unity's Button also refuses clicks when a
            // parent CanvasGroup disallows interaction.
            if (eventData.button == PointerEventData.InputButton.Left && IsActive() && interactable) onClick.Invoke();
        }
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        public class ToggleEvent : UnityEvent<bool> { }

        [SerializeField] bool m_IsOn;
        public ToggleEvent onValueChanged = new ToggleEvent();

        /// <summary>Setting a different value raises onValueChanged.</summary>
        public bool isOn
        {
            get => m_IsOn;
            set
            {
                if (m_IsOn == value) return;
                m_IsOn = value;
                onValueChanged.Invoke(value);
            }
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button == PointerEventData.InputButton.Left && IsActive() && interactable) isOn = !isOn;
        }
    }

    public class InputField : Selectable, IPointerClickHandler
    {
        [SerializeField] string m_Text = "";
        public string text { get => m_Text; set => m_Text = value ?? ""; }
        /// <summary>True after ActivateInputField, until another object gets selected.</summary>
        public bool isFocused { get; internal set; }

        public void ActivateInputField() => isFocused = true;

        public void OnPointerClick(PointerEventData eventData)
        {
            // Focuses even when the field is not interactable or not active; Unity's InputField
            // ignores such presses, reacts on pointer down rather than click, and becomes focused
            // only on its next update.
            if (eventData.button != PointerEventData.InputButton.Left) return;
            Select();
            ActivateInputField();
        }
    }

    public class Slider : Selectable
    {
        [SerializeField] float m_MinValue, m_MaxValue = 1, m_Value;
        public float minValue { get => m_MinValue; set { m_MinValue = value; this.value = m_Value; } }
        public float maxValue { get => m_MaxValue; set { m_MaxValue = value; this.value = m_Value; } }
        public float value { get => m_Value; set => m_Value = value < m_MinValue ? m_MinValue : value > m_MaxValue ? m_MaxValue : value; }
    }

    public class Shadow : UIBehaviour
    {
        [SerializeField] Color m_EffectColor = new Color(0, 0, 0, 0.5f);
        public Color effectColor { get => m_EffectColor; set => m_EffectColor = value; }
    }

    public class Outline : Shadow { }
    public class GridLayoutGroup : UIBehaviour { }
}
