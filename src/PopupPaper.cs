/*
 * Fills a popup's text fields from a per-language XML file. The first time the component is
 * enabled it picks the file by the device's system language (Vietnamese, English, Spanish,
 * Portuguese, French, German, else English), loads it from Resources, and maps each child element
 * name of the root to its inner text. The chosen map stays in Language, so later enables skip the
 * load and only refresh the labels.
 */
using System.Collections.Generic;
using UnityEngine;
using Core;
using Core.Model;
using Core.Util;
using UnityEngine.UI;
using System.Xml;
using System.IO;

/// <summary>
/// load content for paper
/// </summary>
public class PopupPaper : MonoBehaviour
{

	/// <summary>
	/// Active table read by every label; once set it is not reloaded on later enables, so a system
	/// language change is not picked up by this instance.
	/// </summary>
	public Dictionary<string, string> Language;

    /// <summary>
    /// Per-language tables; only the one matching the system language is filled, the others stay
    /// null.
    /// </summary>
    public Dictionary<string, string> LanguageEN;
    public Dictionary<string, string> LanguageVI;
    public Dictionary<string, string> LanguageSp;
    public Dictionary<string, string> LanguagePo;
    public Dictionary<string, string> LanguageFr;
    public Dictionary<string, string> LanguageGe;

    public Text txt_labelUpdate;
    public Text txt_Caption;
    public Text txt_Title;
    public Text txt_CaptionNew;
    public Text txt_TitleNew1;
    public Text txt_TitleNew2;
    public Text txt_TitleNew3;
    public Text txt_TitleEnd;
    public Text txtNext;


	void Start () {
	}

	void OnEnable () {
		
		// Null only before the first load, so the XML is parsed at most once per instance.
		if(Language==null)
		{

            #region read xml Vietnamese
            // Each branch below repeats the same steps for one file: load the text asset, parse it
            // with XmlDocument through a StringReader, copy the root's children into a new table,
            // and make that table current.
            if (Application.systemLanguage == SystemLanguage.Vietnamese)
            {
                LanguageVI = new Dictionary<string, string>();

                // Path is relative to a Resources folder and given without file extension.
                TextAsset binAsset = Resources.Load<TextAsset>("Xml/PAPER/paperVI");

                XmlDocument xmlDoc = new XmlDocument();

                StringReader reader = new StringReader (binAsset.text);

                xmlDoc.Load(reader);

                // Only direct children of the root are read, and nested elements contribute their
                // joined text through InnerText; a root whose child element title holds Hi gives
                // the entry title to Hi.
                XmlNodeList nodes = xmlDoc.DocumentElement.ChildNodes;
                // The document is already fully parsed, so the reader can be released before the
                // node list is walked.
                reader.Dispose();
                reader.Close();

                foreach (XmlNode node in nodes) {
                		// Dictionary.Add throws ArgumentException on a repeated element name, so
                		// each child name in the file must be unique.
                		LanguageVI.Add(node.Name, node.InnerText);
                }

                Language =LanguageVI;
            }

            #endregion
            #region read xml English

            else if (Application.systemLanguage == SystemLanguage.English)
            {
                // The English table also serves as the fallback in the last branch; both paths
                // fill LanguageEN.
                LanguageEN = new Dictionary<string, string>();

                TextAsset binAsset = Resources.Load<TextAsset>("Xml/PAPER/paperEN");

                XmlDocument xmlDoc = new XmlDocument();

                StringReader reader = new StringReader(binAsset.text);

                xmlDoc.Load(reader);

                XmlNodeList nodes = xmlDoc.DocumentElement.ChildNodes;
                reader.Dispose();
                reader.Close();

                foreach (XmlNode node in nodes)
                {
                    LanguageEN.Add(node.Name, node.InnerText);
                }

                Language = LanguageEN;
            }

            #endregion
            #region read xml Spain

            else if (Application.systemLanguage == SystemLanguage.Spanish)
            {
                LanguageSp = new Dictionary<string, string>();

                TextAsset binAsset = Resources.Load<TextAsset>("Xml/PAPER/paperSP");

                XmlDocument xmlDoc = new XmlDocument();

                StringReader reader = new StringReader(binAsset.text);

                xmlDoc.Load(reader);

                XmlNodeList nodes = xmlDoc.DocumentElement.ChildNodes;
                reader.Dispose();
                reader.Close();

                foreach (XmlNode node in nodes)
                {
                    LanguageSp.Add(node.Name, node.InnerText);
                }

                Language = LanguageSp;
            }

            #endregion
            #region read xml Portuguese

            else if (Application.systemLanguage == SystemLanguage.Portuguese)
            {
                LanguagePo = new Dictionary<string, string>();

                TextAsset binAsset = Resources.Load<TextAsset>("Xml/PAPER/paperPO");

                XmlDocument xmlDoc = new XmlDocument();

                StringReader reader = new StringReader(binAsset.text);

                xmlDoc.Load(reader);

                XmlNodeList nodes = xmlDoc.DocumentElement.ChildNodes;
                reader.Dispose();
                reader.Close();

                foreach (XmlNode node in nodes)
                {
                    LanguagePo.Add(node.Name, node.InnerText);
                }

                Language = LanguagePo;
            }

            #endregion
            #region read xml French

            else if (Application.systemLanguage == SystemLanguage.French)
            {
                LanguageFr = new Dictionary<string, string>();

                TextAsset binAsset = Resources.Load<TextAsset>("Xml/PAPER/paperFR");

                XmlDocument xmlDoc = new XmlDocument();

                StringReader reader = new StringReader(binAsset.text);

                xmlDoc.Load(reader);

                XmlNodeList nodes = xmlDoc.DocumentElement.ChildNodes;
                reader.Dispose();
                reader.Close();

                foreach (XmlNode node in nodes)
                {
                    LanguageFr.Add(node.Name, node.InnerText);
                }

                Language = LanguageFr;
            }

            #endregion
            #region read xml German

            else if (Application.systemLanguage == SystemLanguage.German)
            {
                LanguageGe = new Dictionary<string, string>();

                TextAsset binAsset = Resources.Load<TextAsset>("Xml/PAPER/paperGE");

                XmlDocument xmlDoc = new XmlDocument();

                StringReader reader = new StringReader(binAsset.text);

                xmlDoc.Load(reader);

                XmlNodeList nodes = xmlDoc.DocumentElement.ChildNodes;
                reader.Dispose();
                reader.Close();

                foreach (XmlNode node in nodes)
                {
                    LanguageGe.Add(node.Name, node.InnerText);
                }

                Language = LanguageGe;
            }

            #endregion
            #region read other language
            else
            {
                // Any other system language falls back to the English file.
                LanguageEN = new Dictionary<string, string>();

                TextAsset binAsset = Resources.Load<TextAsset>("Xml/PAPER/paperEN");

                XmlDocument xmlDoc = new XmlDocument();

                StringReader reader = new StringReader(binAsset.text);

                xmlDoc.Load(reader);

                XmlNodeList nodes = xmlDoc.DocumentElement.ChildNodes;
                reader.Dispose();
                reader.Close();

                foreach (XmlNode node in nodes)
                {
                    LanguageEN.Add(node.Name, node.InnerText);
                }

                Language = LanguageEN;

            }
            #endregion
        }

        //load all content
        txt_labelUpdate.text = "" + Language["Labelupdate"];
        // Each key must exist in the loaded file or the indexer throws KeyNotFoundException; keys
        // are case-sensitive, e.g. title is lowercase while Caption is capitalized.
        txt_Caption.text = "" + Language["Caption"];
        txt_Title.text = "" + Language["title"];
        txt_CaptionNew.text = "" + Language["Captionnew"];
        txt_TitleNew1.text = "" + Language["Titlenew1"];
        txt_TitleNew2.text = "" + Language["Titlenew2"];
        txt_TitleNew3.text = "" + Language["Titlenew3"];
        txt_TitleEnd.text = "" + Language["Titleend"];
        txtNext.text = "" + Language["Titlenext"];
	}
}
