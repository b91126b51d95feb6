/*
 * Parses the XML TextAsset at Awake into XmlLabel entries. The root's children are systems, named
 * by their element names, and each system's children are labels. A label's Position child gives
 * its anchor offset and every other child adds one text in document order, so the first text is
 * the one Label uses as the label's name.
 */
using UnityEngine;
using System.Xml;
using System.Globalization;
using System.Collections.Generic;

public class XmlLabel
{
    public string humanSystem;
    public Vector3 anchorPosition;
    public List<string> xmlLabels;

    /// <summary>
    /// Without a Position child the anchor stays at zero; with several, the last one wins.
    /// </summary>
    public XmlLabel(string humanSystem, XmlNodeList labels)
    {
        this.humanSystem = humanSystem;
        anchorPosition = Vector3.zero;
        xmlLabels = new List<string>();

        foreach (XmlNode label in labels)
        {
            if (label.Name == "Position")
            {
                // Written with a dot decimal in any culture, as SaveLabelToXML writes them.
                anchorPosition = new Vector3(
                    float.Parse(label.SelectSingleNode("x").InnerText, CultureInfo.InvariantCulture),
                    float.Parse(label.SelectSingleNode("y").InnerText, CultureInfo.InvariantCulture),
                    float.Parse(label.SelectSingleNode("z").InnerText, CultureInfo.InvariantCulture)
                    );
            }
            else
            {
                // Texts are indexed by language in the order written, so the XML must list
                // English, French and Arabic in that order.
                xmlLabels.Add(label.InnerText);
            }
        }
    }
}

public class LoadXmlLabels : MonoBehaviour
{
    public TextAsset xmlTextAsset;
    public List<XmlLabel> xmlLabels = new List<XmlLabel>();

    private void Awake()
    {
        LoadLabels();
    }

    private void LoadLabels()
    {
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.LoadXml(xmlTextAsset.text);
        XmlNode systems = xmlDoc.DocumentElement;

        XmlNodeList humanSystem = systems.ChildNodes;
        foreach (XmlNode nodeSystem in humanSystem)
        {
            XmlNodeList systemLabels = nodeSystem.ChildNodes;
            foreach (XmlNode label in systemLabels)
            {
                // The system element's name is the name Label.CreateLabels looks up among the
                // body's children.
                XmlLabel xmlLabel = new XmlLabel(nodeSystem.Name, label.ChildNodes);
                xmlLabels.Add(xmlLabel);
            }
        }
    }

    private void PrintLabels()
    {
        foreach (XmlLabel label in xmlLabels)
        {
            print(
                "System: " + label.humanSystem +
                ", English: " + label.xmlLabels[0] +
                ", French: " + label.xmlLabels[1] +
                ", Arabic: " + label.xmlLabels[2]
                );
        }
    }
}
