/*
 * Serializes objects to XML files with XmlSerializer and reads them back from text assets fetched
 * through the resource manager. Save and Load both add ".xml" when the name has no extension.
 * Errors are logged and not thrown, so a failed Save gives no signal and a failed Load returns
 * null. A third helper collects the element names that XmlElementAttribute gives on a type's
 * public members.
 */
using System;
using System.Collections;
using System.IO;
using System.Xml.Serialization;
using System.Reflection;
using UnityEngine;


public class XmlHelper
{
    public static void Save(string xmlPath, object saveData)
    {
        string strExt = Path.GetExtension(xmlPath);
        // GetExtension returns an empty string when there is no extension, so "save/data" becomes
        // "save/data.xml" while "data.txt" stays as it is.
        if (strExt == string.Empty)
            xmlPath += ".xml";

        try
        {
            using (StreamWriter writer = new StreamWriter(xmlPath))
            {
                XmlSerializer serializer = new XmlSerializer(saveData.GetType());
                serializer.Serialize(writer, saveData);
            }
        }
        catch (Exception)
        {
            fcDebug.Log("File save failed! " + xmlPath);
        }
    }

    public static object Load(string xmlPath, Type type)
    {
        // Only the file name is kept, so any directory in xmlPath is dropped before the resource
        // lookup.
        string fileName = Path.GetFileName(xmlPath);
        if (!Path.HasExtension(fileName))
            fileName += ".xml";

        try
        {
            // If the result is not a TextAsset, `as` yields null, the next line throws, and the
            // catch makes the method return null.
            TextAsset m_TextAsset = (fcSingleton<fcResourceManager>.Instance.Load(fileName, typeof(TextAsset)) as TextAsset);
            MemoryStream m_stream = new MemoryStream(m_TextAsset.bytes);
            using (StreamReader reader = new StreamReader(m_stream))
            {
                XmlSerializer serializer = new XmlSerializer(type);
                return serializer.Deserialize(reader);
            }
        }
        catch (Exception)
        {
            fcDebug.Log("File load failed! " + fileName);
        }
        return null;
    }


    public static ArrayList GetXmlElimentAttributes(Type type)
    {
        ArrayList arrayList = new ArrayList();

        // GetMembers returns public members only, and GetCustomAttributes(true) also includes
        // inherited attributes, so one name can appear more than once.
        foreach (MemberInfo mi in type.GetMembers())
        {
            foreach (Attribute att in mi.GetCustomAttributes(true))
            {
                XmlElementAttribute xmlElementAttr = att as XmlElementAttribute;
                if (xmlElementAttr != null)
                    arrayList.Add(xmlElementAttr.ElementName);
            }
        }
        return arrayList;
    }
}
