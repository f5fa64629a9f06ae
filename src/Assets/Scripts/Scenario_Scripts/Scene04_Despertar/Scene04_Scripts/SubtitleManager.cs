/*
 * Shows a subtitle for a given time: ShowText sets the text and plays SubtitleOn, FadeOff plays
 * SubtitleOff after _Time seconds, and StopAnim disables the animator 1.5 s later.
 */
using UnityEngine;
using UnityEngine.UI;

public class SubtitleManager : MonoBehaviour {

    Text Subtitle;
    Animator anim;

    void Start () {
        Subtitle = transform.GetChild(0).GetComponentInChildren<Text>();
        anim = transform.GetChild(0).GetComponentInChildren<Animator>();

    }

    public void ShowText(string _Text, float _Time)
    {
        // Cancelling first stops an older subtitle's pending fade from cutting the new one short.
        CancelInvoke();
        Subtitle.text = _Text;
        anim.enabled = true;
        anim.Play("SubtitleOn",0);
        Invoke("FadeOff", _Time);
    }

    void FadeOff()
    {
        anim.Play("SubtitleOff",0);
        Invoke("StopAnim", 1.5f);
    }

    void StopAnim()
    {
        anim.enabled = false;
    }
}
