/*
 * Opens and closes the PC panel, shows the news document and announces new mail; opening and
 * closing switch PlayerScript.PcMode and the event manager's interface mode together.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// El PC de la escena: correos y noticias.
/// </summary>
public class SO_Manager : Manager {

    public GameObject PcPanel;
    public GameObject NewsPanel;
    public Text NewsTitle, NewsBody;

    void Awake()
    {
        _SO_Manager = this;
    }

    public void OpenPc()
    {
        // Without the CanPc flag a click does nothing.
        if (PlayerScript.CanPc)
        {
            PlayerScript.PcMode = true;
            PcPanel.SetActive(true);
            _EventManager.InterfaceModeOn();
        }
    }

    public void ReadNews()
    {
        NewsTitle.text = _TextManager.GetTextDocuments("News", "Document_1", "Title");
        NewsBody.text = _TextManager.GetTextDocuments("News", "Document_1", "Body");
        NewsPanel.SetActive(true);
        // Reading the news clears CheckNews, as closing the PC clears ClosePC.
        EventManager.CheckNews = false;
    }

    public void ClosePc()
    {
        PcPanel.SetActive(false);
        PlayerScript.PcMode = false;
        _EventManager.InterfaceModeOff();
        EventManager.ClosePC = false;
    }

    public void NewMail()
    {
        // Plays the notification sound before refreshing the mail display.
        NotificationClarisseAudio.GetNotificationClarisseAudio().PlayNotify();
        _EventManager.RefreshMails();
    }
}
