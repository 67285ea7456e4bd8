/*
 * Parses every dialog tree from an XML document into static InteractionTree objects and lets
 * callers start a tree by name and then step through it. LoadData reads the XML, preferring a file
 * named "Dialog" under Application.dataPath and falling back to a TextAsset named "Dialog" in
 * Resources. It then turns each Tree element and its child nodes into typed node objects.
 * LaunchATree picks the current tree, and ExecuteNextNode advances it using _nextNodeID, which the
 * trees keep up to date.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Xml;
using System;
using System.IO;



public class InteractionTreeManager : MonoBehaviour
{

    /// <summary>
    /// This list is static, so it is shared by all instances. LoadData appends to it without
    /// clearing it, so each call adds another copy of every tree.
    /// </summary>
    public static List<InteractionTree> _trees = new List<InteractionTree>();
    private static XmlDocument _xmlDoc;
    private static string _fileName = "Dialog";

    private static InteractionTree _currentTree = null;
    /// <summary>
    /// This is the ID the Next button runs next. InteractionTree sets it, and -1 means the current
    /// node is last in its list.
    /// </summary>
    public static int _nextNodeID = -1;

    public static bool _DEBUG_TREE = false;

    public void Start()
    {
        LoadData();
    }

    public static void LoadData()
    {
        LoadXMLFromAsset();
        ReadXmlToData();
    }

    private static string GetPath()
    {
        // The file name has no extension appended, so the file on disk must be named exactly
        // "Dialog".
        return Application.dataPath + "/" + _fileName;
    }

    private static void LoadXMLFromAsset()
    {
        _xmlDoc = new XmlDocument();
        // With no resolver, external DTDs and entities referenced by the XML are not fetched.
        _xmlDoc.XmlResolver = null;

        if (File.Exists(GetPath()))
        {
            _xmlDoc.LoadXml(File.ReadAllText(GetPath()));
        }
        else
        {
            // If neither the file nor the Resources asset exists, textAsset is null and the next
            // line throws.
            TextAsset textAsset = (TextAsset)Resources.Load(_fileName, typeof(TextAsset));
            _xmlDoc.LoadXml(textAsset.text);
        }
    }

    private static void ReadXmlToData()
    {
        // The Tree elements must be children of the document's first node. A leading XML
        // declaration or comment would be that first node instead, and then no trees would load.
        XmlNode allNodes = _xmlDoc.FirstChild;

        if (allNodes.HasChildNodes)
        {
            for (int i = 0; i < allNodes.ChildNodes.Count; i++)
            {
                XmlNode individualTree = allNodes.ChildNodes[i];

                // Children with any other name are skipped.
                if (individualTree.Name == "Tree")
                {
                    InteractionTree tree = new InteractionTree();
                    tree._treeName = individualTree.Attributes["Name"].Value;
                    tree._treeID = Int32.Parse(individualTree.Attributes["ID"].Value);

                    for (int j = 0; j < individualTree.ChildNodes.Count; j++)
                    {
                        XmlNode individualNode = individualTree.ChildNodes[j];

                        // Text and ID are read before the element name is checked, so every child
                        // of a Tree needs both attributes, including children of unrecognized
                        // types. Otherwise the missing attribute gives a NullReferenceException,
                        // and a non-numeric ID makes Int32.Parse throw a FormatException.
                        string text = individualNode.Attributes["Text"].Value;
                        int nodeID = Int32.Parse(individualNode.Attributes["ID"].Value);

                        if (individualNode.Name == "Text")
                        {
                            InteractionTreeNodeText newNode = new InteractionTreeNodeText();
                            newNode._text = text;
                            newNode._ID = nodeID;
                            tree._nodes.Add(newNode);
                        }
                        else if (individualNode.Name == "SetFlag")
                        {
                            InteractionTreeNodeSetFlag newNode = new InteractionTreeNodeSetFlag();
                            newNode._text = text;
                            newNode._ID = nodeID;
                            newNode._flag = PublicEnums.GetEnumFromString(individualNode.Attributes["Flag"].Value);
                            // Boolean.Parse accepts "true" or "false" in any case and throws on
                            // anything else.
                            newNode._state = Boolean.Parse(individualNode.Attributes["State"].Value);
                            tree._nodes.Add(newNode);
                        }
                        else if (individualNode.Name == "TestFlag")
                        {
                            InteractionTreeNodeTestFlag newNode = new InteractionTreeNodeTestFlag();
                            newNode._text = text;
                            newNode._ID = nodeID;
                            newNode._flag = PublicEnums.GetEnumFromString(individualNode.Attributes["Flag"].Value);

                            // These are the IDs of the nodes to branch to when the flag is true or
                            // false.
                            newNode._nodeIDTRUE = Int32.Parse(individualNode.Attributes["NodeIDTRUE"].Value);
                            newNode._nodeIDFALSE = Int32.Parse(individualNode.Attributes["NodeIDFALSE"].Value);

                            tree._nodes.Add(newNode);
                        }
                        else if (individualNode.Name == "Question")
                        {
                            InteractionTreeNodeQuestion newNode = new InteractionTreeNodeQuestion();
                            newNode._text = text;
                            newNode._ID = nodeID;

                            // Every child of a Question element is read as an answer and needs
                            // Text and a numeric ToNode.
                            for (int k = 0; k < individualNode.ChildNodes.Count; k++)
                            {
                                XmlNode individualAnswer = individualNode.ChildNodes[k];

                                InteractionTreeNodeQuestion.Answer newAnswer = new InteractionTreeNodeQuestion.Answer();
                                newAnswer._answerText = individualAnswer.Attributes["Text"].Value;
                                newAnswer._answerNextNodeID = Int32.Parse(individualAnswer.Attributes["ToNode"].Value);

                                newNode._answers.Add(newAnswer);
                            }
                            tree._nodes.Add(newNode);
                        }
                        else if (individualNode.Name == "Jump")
                        {
                            InteractionTreeNodeJump newNode = new InteractionTreeNodeJump();
                            newNode._text = text;
                            newNode._ID = nodeID;
                            newNode._nextNodeID = Int32.Parse(individualNode.Attributes["NextNodeID"].Value);

                            tree._nodes.Add(newNode);
                        }
                        else if (individualNode.Name == "End")
                        {
                            InteractionTreeNodeEnd newNode = new InteractionTreeNodeEnd();
                            newNode._text = text;
                            newNode._ID = nodeID;

                            tree._nodes.Add(newNode);
                        }

                    }

                    // A tree is added even if it has no nodes. Launching such a tree throws in
                    // InteractionTree.Launch.
                    _trees.Add(tree);
                }
            }

        }

    }

    public static void LaunchATree(string treeName)
    {
        foreach (InteractionTree t in _trees)
        {
            // The first tree with a matching name is used. If no name matches, the current tree
            // and _nextNodeID stay as they were.
            if (t._treeName == treeName)
            {
                _currentTree = t;
                t.Launch();
                return;
            }
        }
    }

    /// <summary>
    /// Runs the node whose ID is _nextNodeID. It does nothing before any tree has been launched.
    /// </summary>
    public static void ExecuteNextNode()
    {
        if (_currentTree != null)
        {
            _currentTree.ExecuteNextNode(_nextNodeID);
        }
    }
}
