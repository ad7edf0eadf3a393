// Stand-in for Unity's UI (UnityEngine.UI, UnityEngine.EventSystems): the components keep their
// values; an InputField takes the typed text (Input.inputString) while it is focused and enabled.
using UnityEngine.EventSystems;

namespace UnityEngine.EventSystems
{
	public class UIBehaviour : MonoBehaviour
	{
		public virtual bool IsActive() { return isActiveAndEnabled; }
	}
	public class BaseEventData { }
	public class PointerEventData : BaseEventData { public Vector2 position; public Vector2 delta; }
	public interface IEventSystemHandler { }
	public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
	public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
	public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
	public class EventSystem : UIBehaviour
	{
		public static EventSystem current;
	}
}

namespace UnityEngine.UI
{
	public class Graphic : UIBehaviour
	{
		public Color color = Color.white;
		public Material material;
	}
	public class MaskableGraphic : Graphic { }

	public class Text : MaskableGraphic
	{
		public string text = "";
	}

	public class Image : MaskableGraphic
	{
		public Sprite sprite;
	}

	public class RawImage : MaskableGraphic
	{
		public Texture texture;
	}

	public class Selectable : UIBehaviour
	{
		public bool interactable = true;
		/// <summary>
		/// The body is empty here, whereas Unity's Select makes the object the EventSystem's
		/// current selection. Of the classes shown, only InputField overrides it.
		/// </summary>
		public virtual void Select() { }
	}

	public class InputField : Selectable
	{
		string m_text = "";
		bool focused;
		public Text textComponent;
		public Color caretColor = Color.white;
		public int characterLimit;
		public int caretPosition;
		public bool isFocused { get { return focused && isActiveAndEnabled; } }
		public string text
		{
			get { return m_text; }
			set
			{
				m_text = value ?? "";
				if (characterLimit > 0 && m_text.Length > characterLimit) m_text = m_text.Substring(0, characterLimit);
				caretPosition = Mathf.Clamp(caretPosition, 0, m_text.Length);
				if (textComponent != null) textComponent.text = m_text;
			}
		}
		public void ActivateInputField() { focused = true; caretPosition = m_text.Length; }
		public void DeactivateInputField() { focused = false; }
		public override void Select() { if (!focused) ActivateInputField(); }

		/// <summary>Types this frame's Input.inputString at the caret ('\b' deletes the character before it).</summary>
		void Update()
		{
			if (!isFocused || !interactable) return;
			foreach (char c in Input.inputString)
			{
				if (c == '\b')
				{
					if (caretPosition > 0) { int at = caretPosition - 1; text = m_text.Remove(at, 1); caretPosition = at; }
				}
				else if (c != '\n' && c != '\r' && (characterLimit <= 0 || m_text.Length < characterLimit))
				{
					int at = caretPosition;
					text = m_text.Insert(at, c.ToString());
					caretPosition = at + 1;
				}
			}
		}
	}

	public class ScrollRect : UIBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
	{
		public RectTransform content;
		public RectTransform viewport;
		public float scrollSensitivity = 1f;
		public bool horizontal = true, vertical = true;
		/// <summary>
		/// The drag handlers do nothing in this stub, whereas Unity's ScrollRect moves its content
		/// as the pointer drags.
		/// </summary>
		public virtual void OnBeginDrag(PointerEventData eventData) { }
		public virtual void OnDrag(PointerEventData eventData) { }
		public virtual void OnEndDrag(PointerEventData eventData) { }
	}
}
