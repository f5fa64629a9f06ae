/*
 * Loads five XML string tables from TextAssets and looks up localized strings by walking element
 * paths under languages and the selected language. Awake publishes the instance through
 * _TextManager, while Start parses the tables, so every getter must run after Start or it calls
 * into a null document. Each getter follows a fixed path with SelectSingleNode and returns the
 * InnerText of the first match; on any missing step it logs "Text not found" and returns an empty
 * string. SwitchLanguague changes only the language element name used by later lookups.
 */
using UnityEngine;
using System.Xml;

public class TextManager : Manager {

    XmlDocument xml_dialogues;
    XmlDocument xml_documents;
    XmlDocument xml_mails;
    XmlDocument xml_objects_description;
    XmlDocument xml_interface;


    public TextAsset text_dialogues;
    public TextAsset text_documents;
    public TextAsset text_mails;
    public TextAsset text_objects_description;
    public TextAsset text_interface;

    
    /// <summary>
    /// Name of the element under languages that every lookup reads; defaults to English.
    /// </summary>
    string selected_language = "English";

    void Awake()
    {
        // Set in Awake so other components can take the reference before Start parses the files.
        _TextManager = this;
    }

    // Use this for initialization
    void Start ()
    {
        xml_dialogues = new XmlDocument();
        xml_documents = new XmlDocument();
        xml_mails = new XmlDocument();
        xml_objects_description = new XmlDocument();
        xml_interface = new XmlDocument();

        // With no resolver, external DTDs or entities referenced by the XML are not fetched.
        xml_dialogues.XmlResolver = null;
        xml_documents.XmlResolver = null;
        xml_mails.XmlResolver = null;
        xml_objects_description.XmlResolver = null;
        xml_interface.XmlResolver = null;

        // Each asset must be assigned and well-formed; LoadXml throws on bad XML, and a throw here
        // leaves the later documents unloaded.
        xml_dialogues.LoadXml(text_dialogues.text);
        xml_documents.LoadXml(text_documents.text);
        xml_mails.LoadXml(text_mails.text);
        xml_objects_description.LoadXml(text_objects_description.text);
        xml_interface.LoadXml(text_interface.text);
    }

    public string GetTextDialogues(string _section, string _Character)
    {
        // Each argument is an XPath expression, normally a child element name, and a malformed one
        // throws instead of returning null. The ?. chain turns any missing step into null; e.g.
        // section S and character C read languages/English/S/C. Only the first match is used, so
        // later duplicates are ignored.
        string msg = xml_dialogues.SelectSingleNode("languages")?.SelectSingleNode(selected_language)?.SelectSingleNode(_section)?.SelectSingleNode(_Character)?.InnerText;
        // A missing entry gives an empty string plus an error log instead of null, so callers
        // always get a string.
        if (msg == null)
        {
            Debug.LogError("Text not found");
            msg = string.Empty;
        }
     
        
       return msg;
    }

    /// <summary>
    /// One level deeper: a sentence element under the character.
    /// </summary>
    public string GetTextDialogues(string _section, string _Character, string sentence)
    {
        string msg = xml_dialogues.SelectSingleNode("languages")?.SelectSingleNode(selected_language)?.SelectSingleNode(_section)?.SelectSingleNode(_Character)?.SelectSingleNode(sentence)?.InnerText;
        if (msg == null)
        {
            Debug.LogError("Text not found");
            msg = string.Empty;
        }

        return msg;
    }

    /// <summary>
    /// Documents table path: _node, document, part; the four-argument overload adds an action
    /// element below part.
    /// </summary>
    public string GetTextDocuments(string _node, string document, string part)
    {
        string msg = xml_documents.SelectSingleNode("languages")?.SelectSingleNode(selected_language)?.SelectSingleNode(_node)?.SelectSingleNode(document)?.SelectSingleNode(part)?.InnerText;
        if (msg == null)
        {
            Debug.LogError("Text not found");
            msg = string.Empty;
        }

        return msg;
    }

    public string GetTextDocuments(string _node, string document, string part, string action)
    {
        string msg = xml_documents.SelectSingleNode("languages")?.SelectSingleNode(selected_language)?.SelectSingleNode(_node)?.SelectSingleNode(document)?.SelectSingleNode(part)?.SelectSingleNode(action)?.InnerText;
        if (msg == null)
        {
            Debug.LogError("Text not found");
            msg = string.Empty;
        }

        return msg;
    }

    /// <summary>
    /// Mails table path: _node, remitente, part.
    /// </summary>
    public string GetTextMails(string _node, string remitente, string part)
    {
        string msg = xml_mails.SelectSingleNode("languages")?.SelectSingleNode(selected_language)?.SelectSingleNode(_node)?.SelectSingleNode(remitente)?.SelectSingleNode(part)?.InnerText;
        if (msg == null)
        {
            Debug.LogError("Text not found");
            msg = string.Empty;
        }

        return msg;
    }

    public string GetTextScannerDescription(string _node, string line)
    {
        // Scanner here and Scanner_Files below are fixed element names, so these lookups read only
        // those branches of the objects-description table.
        string msg = xml_objects_description.SelectSingleNode("languages")?.SelectSingleNode(selected_language)?.SelectSingleNode("Scanner")?.SelectSingleNode(_node)?.SelectSingleNode(line)?.InnerText;
        if (msg == null)
        {
            Debug.LogError("Text not found");
            msg = string.Empty;
        }

        return msg;
    }

    public string GetTextScannerDescription(string _node)
    {
        // Returns the InnerText of the whole _node element, which joins the text of all its
        // children, including any line elements.
        string msg = xml_objects_description.SelectSingleNode("languages")?.SelectSingleNode(selected_language)?.SelectSingleNode("Scanner")?.SelectSingleNode(_node)?.InnerText;
        if (msg == null)
        {
            Debug.LogError("Text not found");
            msg = string.Empty;
        }

        return msg;
    }

    public string GetTextScannerDescriptionDocument(string _node)
    {
        string msg = xml_objects_description.SelectSingleNode("languages")?.SelectSingleNode(selected_language)?.SelectSingleNode("Scanner_Files")?.SelectSingleNode(_node)?.InnerText;
        if (msg == null)
        {
            Debug.LogError("Text not found");
            msg = string.Empty;
        }

        return msg;
    }

    public string GetTextInterface(string _node)
    {
        // The interface table has a single level below the language.
        string msg = xml_interface.SelectSingleNode("languages")?.SelectSingleNode(selected_language)?.SelectSingleNode(_node)?.InnerText;
        if (msg == null)
        {
            Debug.LogError("Text not found");
            msg = string.Empty;
        }
        return msg;
    }

    /// <summary>
    /// The name is not checked; one with no matching element makes every lookup log and return
    /// empty.
    /// </summary>
    public void SwitchLanguague(string _language)
    {
        selected_language = _language;
    }
}
