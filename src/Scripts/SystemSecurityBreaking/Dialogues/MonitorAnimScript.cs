/*
 * Writes EventManager's unread message count into the UnReadText label.
 */
using UnityEngine;
using UnityEngine.UI;

public class MonitorAnimScript : MonoBehaviour {

    public Text UnReadText;

    public void GetUnReadText()
    {
        UnReadText.text = EventManager.nMessageUnRead.ToString();
    }
}
