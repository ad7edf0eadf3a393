/*
 * Serves as the base for interactable objects. Start pairs each entry of texts with the delay at
 * the same index in messages, then finds the scene object named MessageBox. DoEvent is virtual, so
 * subclasses supply their own behaviour.
 */
using System.Collections.Generic;
using UnityEngine;

public class Interactable : MonoBehaviour
{
    public Font printFont;

    public string[] texts;
    public float[] delays;

    public List<KeyValuePair<string, float>> messages;
    
    [SerializeField] private GameObject mMessageBox;

    private int currentMessage;
    private bool isReading;
    // Use this for initialization
    public void Start ()
    {
        
            messages = new List<KeyValuePair<string, float>>();
            if (texts.Length > 0)
            {
                // delays must be at least as long as texts or indexing throws. Extra delays are
                // ignored.
                for (int i = 0; i < texts.Length; i++)
                {
                    messages.Add(new KeyValuePair<string, float>(texts[i], delays[i]));
                }
            }

            // Overwrites any serialized value; the result is null if no object of that name
            // exists.
            mMessageBox = GameObject.Find("MessageBox");
    }

    public virtual void DoEvent()
    {
        if (messages.Count > 0)
        {
        }
    }

    public List<KeyValuePair<string, float>> getMessages ()
    {
        return messages;
    }

}
