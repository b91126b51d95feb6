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
        string labelName = type == LType.Body ? transform.name : transform.parent.name;

        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.LoadXml(xmlTextAsset.text);

		// Get the node you want by name
        XmlElement root = xmlDoc.DocumentElement;
        bool found = false;

        // Expects root, then groups, then entries whose first child holds the label name.
        XmlNodeList systemNodes = root.ChildNodes;
        foreach (XmlNode systemNode in systemNodes)
        {
            XmlNodeList labelNodes = systemNode.ChildNodes;
            foreach (XmlNode labelNode in labelNodes)
            {
                // There is no break, so every entry with this name is updated.
                if (labelNode.FirstChild.InnerText == labelName)
                {
                    found = true;

					// Check if position sub node already exists, otherwise add a new one
                    if (labelNode.LastChild.Name == "Position")
                    {
                        foreach (XmlNode pos in labelNode.LastChild.ChildNodes)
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

                        labelNode.AppendChild(position);
                    }

                }
            }
        }

        if(!found)
            print(labelName + " was not found in the XML file");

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
