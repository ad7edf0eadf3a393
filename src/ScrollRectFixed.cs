/*
 * Scroll view whose drag handlers are left empty, so dragging does nothing. Each frame it clamps
 * the content's y between minimumYScroll and maximumYScroll, both derived from the children of
 * outputParent. It snaps to the bottom whenever the maximum changes. The mouse wheel and arrow
 * keys move the content in 36-unit steps.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ScrollRectFixed : ScrollRect
{
	public float minimumYScroll;
	public float maximumYScroll;
	private float newMax;
	public Transform outputParent;
	public override void OnBeginDrag(PointerEventData eventData){
	}
	public override void OnDrag(PointerEventData eventData){
	}
	public override void OnEndDrag(PointerEventData eventData){
	}

	void Update()
	{
		if (Terminal.currentLine == 0)
		{
			maximumYScroll = 0;
		}

		if (outputParent != null) {
			if (outputParent.childCount > 0) {
				minimumYScroll = outputParent.GetChild (0).localPosition.y;
			}
			if (outputParent.childCount > 0) {
				// Once the last output line sits 720 or more from the origin, the maximum becomes
				// that distance less 720; a last line at y = -900 gives 180.
				if (Mathf.Abs (outputParent.GetChild (outputParent.childCount - 1).localPosition.y) >= 720) {
					maximumYScroll = Mathf.Abs (outputParent.GetChild (outputParent.childCount - 1).localPosition.y) - 720;
					if (outputParent.childCount >= 50) {
						minimumYScroll = Mathf.Abs (outputParent.GetChild (0).localPosition.y);
					}
				}
			}
		}

		// newMax holds the last applied maximum, so JumpToEnd fires once per change.
		if (newMax != maximumYScroll)
		{
			JumpToEnd ();
			newMax = maximumYScroll;
		}
		UpdateScrollLock();

	}

	public void ResetScroll()
	{
		maximumYScroll = 0f;
	}

	private void UpdateScrollLock()
	{
		if (Input.GetAxis ("Mouse ScrollWheel") > 0f) // forward
		{
			scrollSensitivity = 36f;
		}
		else if (Input.GetAxis ("Mouse ScrollWheel") < 0f) // backwards
		{
			scrollSensitivity = 36f;
		}

		// Up lowers the content's y and Down raises it, each by 36.
		if (Input.GetKeyDown (KeyCode.UpArrow))
		{
			scrollSensitivity = 36f;
			content.localPosition = new Vector2 (content.localPosition.x, content.localPosition.y - scrollSensitivity);
		}
		else if (Input.GetKeyDown (KeyCode.DownArrow))
		{
			scrollSensitivity = 36f;
			content.localPosition = new Vector2 (content.localPosition.x, content.localPosition.y + scrollSensitivity);
		}
		// An out-of-range position is pinned to the nearest bound and wheel sensitivity is set to
		// zero, so the wheel cannot push further that frame.
		if (content.localPosition.y < minimumYScroll)
		{
			scrollSensitivity = 0;
			content.localPosition = new Vector2 (content.localPosition.x, minimumYScroll);
		} else if (content.localPosition.y > maximumYScroll)
		{
			scrollSensitivity = 0;
			content.localPosition = new Vector2 (content.localPosition.x, maximumYScroll);
		}
	}

	public void JumpToEnd()
	{
		if (RPS_UpdateHands.m_rpsController == null
			||
			RPS_UpdateHands.m_rpsController.gameObject == null) {
			if (Terminal.currentLine != 143 && Terminal.currentLine != 144) {
				UpdateScrollLock ();
			}
		}
		if (Terminal.currentLine != 147 && Terminal.currentLine !=  148 && Terminal.currentLine != 149)
		{
			content.localPosition = new Vector2 (content.localPosition.x, maximumYScroll);
		}
	}
}
