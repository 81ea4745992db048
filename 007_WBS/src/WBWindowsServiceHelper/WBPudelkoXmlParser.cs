/*
 * Turns an XML catalogue of functions into plain records. The parser reads a file, by default
 * Box.xml under the Program Files WorkBox folder, keeps its text, and turns each Function element
 * into a WBPudelkoXmlFunctionData whose Attribute children become
 * WBPudelkoXmlFunctionAttributeData entries. GetWBPudelkoXmlFunctionsData works on any string and
 * needs no file.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.IO;
using System.Runtime.CompilerServices;

namespace WBWindowsServiceHelper
{
  public sealed class WBPudelkoXmlParser
  {
    public String StdPath = String.Empty;
    public String pudelkoDllLocation = String.Empty;
    public String functionXml = String.Empty;

    public WBPudelkoXmlParser()
    {
      var programFiles = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
      // The parts are joined with a literal backslash, so this is a Windows path.
      // pudelkoDllLocation keeps a trailing separator so a file name can be appended directly.
      this.StdPath = programFiles + @"\Sysabex\WorkBox\Box\Box.xml";
      this.pudelkoDllLocation = programFiles + @"\Sysabex\WorkBox\Box\";
    }

    public String LoadFile(string filePath)
    {
      var myFile = File.ReadAllText(filePath, Encoding.UTF8);
      // Each call overwrites functionXml with the latest file text.
      functionXml = myFile; 
      return myFile; 
    }

    public List<WBPudelkoXmlFunctionData> GetWBPudelkoXmlFunctionsDataFromStdPath()
    {
      return GetWBPudelkoXmlFunctionsData(LoadFile(this.StdPath)); 
    }

    public List<WBPudelkoXmlFunctionData> GetWBPudelkoXmlFunctionsData(String xmlToParse)
    {
      var doc = new XmlDocument();
      // With no resolver, external DTDs or entities named in the document are not fetched.
      doc.XmlResolver = null;
      doc.LoadXml(xmlToParse);
      // Only Function elements directly under a root named Functions match, so any other root
      // yields an empty list.
      var functions = doc.SelectNodes(@"/Functions/Function");
      var data = new List<WBPudelkoXmlFunctionData>();
      for (int i = 0; i < functions.Count; i++)
      {
        var function = functions[i];
        var fd = new WBPudelkoXmlFunctionData();
        // A missing XML attribute makes the indexer return null and InnerText throws, so each
        // Function and Attribute must carry every attribute read here.
        fd.Name = function.Attributes["Name"].InnerText;
        fd.FileName = function.Attributes["FileName"].InnerText;
        fd.Title = function.Attributes["Title"].InnerText;
        fd.ReturnType = function.Attributes["ReturnType"].InnerText;
        // A Function with no Attributes child keeps an empty list rather than null.
        var attributes = function.SelectNodes(@"./Attributes/Attribute");
        for (int j = 0; j < attributes.Count; j++)
        {
          var attribute = attributes[j];
          var attributeName = attribute.Attributes["Name"].InnerText;
          var attributeType = attribute.Attributes["Type"].InnerText;
          var attributeTitle = attribute.Attributes["Title"].InnerText;          
          fd.AddAttribute(attributeName, attributeType, attributeTitle);
        }
        data.Add(fd);
      }
      return data; 
    }
  }

  public sealed class WBPudelkoXmlFunctionData
  {
    public List<WBPudelkoXmlFunctionAttributeData> Attributes;
    public String FileName = String.Empty;
    public String Name = String.Empty;
    public String Title = String.Empty;
    public String ReturnType = String.Empty;

    public WBPudelkoXmlFunctionData()
    {
      Attributes = new List<WBPudelkoXmlFunctionAttributeData>(); 
    }

    public void AddAttribute(String name, String type, String title)
    {
      Attributes.Add(new WBPudelkoXmlFunctionAttributeData(name, type, title)); 
    }
  }

  public sealed class WBPudelkoXmlFunctionAttributeData
  {
    public String Name = String.Empty;
    public String Type = String.Empty;
    public String Title = String.Empty;

    public WBPudelkoXmlFunctionAttributeData()
    {
    }

    public WBPudelkoXmlFunctionAttributeData(String name, String type, String title)
    {
      Name = name;
      Type = type;
      Title = title; 
    }
  }
}
