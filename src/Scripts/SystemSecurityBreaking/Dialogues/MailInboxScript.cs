/*
 * GenerateMail records a sender's mail number, marks it unread and shows that sender's inbox entry
 * with its subject; OpenMail fills the reading panel from the same text node. Opening an unread
 * mail lowers EventManager's unread count; Jack's mail also fills three reply buttons, each
 * clearing one EventManager flag.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Bandeja de entrada: cada correo es un hijo con el nombre de su remitente.
/// </summary>
public class MailInboxScript : Manager {

    public GameObject MailPanel;
    public Text Subject, Body;
    public GameObject Answers;

    private Dictionary<string, int> mails = new Dictionary<string, int>();
    private List<string> unread = new List<string>();

    public void GenerateMail(string rem, int i)
    {
        mails[rem] = i;
        unread.Add(rem);
        Transform mail = transform.FindChild(rem);
        // GenerateMail("Jack", 2) reads node Mail_2, sender Jack, field Subject; passing true
        // finds the label while the entry is still inactive.
        mail.GetComponentInChildren<Text>(true).text = _TextManager.GetTextMails("Mail_" + i, rem, "Subject");
        mail.gameObject.SetActive(true);
    }

    public void OpenMail(string rem)
    {
        string node = "Mail_" + mails[rem];
        Subject.text = _TextManager.GetTextMails(node, rem, "Subject");
        Body.text = _TextManager.GetTextMails(node, rem, "Body");
        MailPanel.SetActive(true);
        // True only while the sender is still listed, so reopening a read mail leaves the count
        // alone.
        if (unread.Remove(rem))
        {
            EventManager.nMessageUnRead--;
            _EventManager.RefreshMails();
        }
        if (rem == "Alice")
        {
            EventManager.Mail_Alice_1 = false;
        }
        else if (rem == "Jack")
        {
            EventManager.JackBlowMailOpen = false;
            // Children 0, 1 and 2 pair with AnswerPolite, AnswerInPolite and NotReply.
            Answers.transform.GetChild(0).GetComponentInChildren<Text>(true).text = _TextManager.GetTextMails(node, rem, "Polite");
            Answers.transform.GetChild(1).GetComponentInChildren<Text>(true).text = _TextManager.GetTextMails(node, rem, "InPolite");
            Answers.transform.GetChild(2).GetComponentInChildren<Text>(true).text = _TextManager.GetTextMails(node, rem, "NotReply");
            Answers.SetActive(true);
        }
    }

    public void AnswerPolite()
    {
        EventManager.JackBlowPolite = false;
        Answers.SetActive(false);
    }

    public void AnswerInPolite()
    {
        EventManager.JackBlowInPolite = false;
        Answers.SetActive(false);
    }

    public void NotReply()
    {
        EventManager.JackBlowNotReply = false;
        Answers.SetActive(false);
    }
}
