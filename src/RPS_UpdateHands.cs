/*
 * Copies the controller's chosen shapes into its two child Text elements and then triggers
 * scoring, or resets both hands to rock. Start finds the controller on the parent, keeps it in a
 * static field, and moves the controller up one level in the hierarchy.
 */
using UnityEngine;
using UnityEngine.UI;

public class RPS_UpdateHands : MonoBehaviour {

	public static RPS_Controller m_rpsController;

	// Use this for initialization
	void Start () {
		m_rpsController = transform.parent.GetComponent<RPS_Controller>();
		ResetHands();
		m_rpsController.transform.parent = m_rpsController.transform.parent.parent;
	}
	
	// Update is called once per frame
	void Update () {
		return;
	}

	public void UpdateHands()
	{
		transform.GetChild(0).GetComponent<Text>().text = m_rpsController.playerShape;
		transform.GetChild(1).GetComponent<Text>().text = m_rpsController.buddyShape;
		m_rpsController.UpdateScores();
	}

	public void ResetHands()
	{
		transform.GetChild(0).GetComponent<Text>().text = m_rpsController.playerRock;
		transform.GetChild(1).GetComponent<Text>().text = m_rpsController.buddyRock;
	}
}
