using System.Xml;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Saves labels from hotspot editor from where they are moved in AR mode to their language Xml file
/// </summary>
public class SaveLabelToXML : MonoBehaviour
{
    public TextAsset xmlTextAsset;  //point this to the xml config file in the editor
    public LType type;  //Corresponding type of label localled

	/// <summary>
	/// Write to language agnostic XML method
	/// </summary>
    public void WriteToXml()
    {
		// Use the label updated
        string labelString = type == LType.Body ? transform.name : transform.parent.name;

        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.LoadXml(xmlTextAsset.text);

		// Get the node you want by name
        XmlElement root = xmlDoc.DocumentElement;
        bool flag = false;

        // Expects root, then groups, then entries whose first child holds the label name.
        XmlNodeList nodes1 = root.ChildNodes;
        foreach (XmlNode n1 in nodes1)
        {
            XmlNodeList nodes2 = n1.ChildNodes;
            foreach (XmlNode n2 in nodes2)
            {
                // There is no break, so every entry with this name is updated.
                if (n2.FirstChild.InnerText == labelString)
                {
                    flag = true;

					// Check if position sub node already exists, otherwise add a new one
                    if (n2.LastChild.Name == "Position")
                    {
                        foreach (XmlNode pos in n2.LastChild.ChildNodes)
                        {
                            // Only children named x, y and z are written. Any other child is left
                            // as it is.
                            switch (pos.Name)
                            { 
                                case "x":
                                    pos.InnerText = transform.localPosition.x.ToString(CultureInfo.InvariantCulture);
                                    break;
                                case "y":
                                    pos.InnerText = transform.localPosition.y.ToString(CultureInfo.InvariantCulture);
                                    break;
                                case "z":
                                    pos.InnerText = transform.localPosition.z.ToString(CultureInfo.InvariantCulture);
                                    break;
                            }
                        }
                    }
                    else
                    {
                        XmlElement position = xmlDoc.CreateElement("Position");
                        XmlElement x = xmlDoc.CreateElement("x");
                        x.InnerText = transform.localPosition.x.ToString(CultureInfo.InvariantCulture);

                        XmlElement y = xmlDoc.CreateElement("y");
                        y.InnerText = transform.localPosition.y.ToString(CultureInfo.InvariantCulture);

                        XmlElement z = xmlDoc.CreateElement("z");
                        z.InnerText = transform.localPosition.z.ToString(CultureInfo.InvariantCulture);

                        position.AppendChild(x);
                        position.AppendChild(y);
                        position.AppendChild(z);

                        n2.AppendChild(position);
                    }

                }
            }
        }

        if(!flag)
            print(labelString + " was not found in the XML file");

		print("Saved to file: Assets/Resources/" + xmlTextAsset.name + ".xml");
        // The path is relative to the working directory, so in the editor this rewrites the
        // project's Resources file.
        xmlDoc.Save("Assets/Resources/" + xmlTextAsset.name + ".xml");
    }
}

/// <summary>
/// Where the script sits: on the label's own object, or on the anchor below the label.
/// </summary>
public enum LType { Body, Anchor }
