/*
 * String helpers that write tab-indented XML tags and read the text between a tag pair within one
 * line, with no escaping or attribute handling.
 */
using System;

public class VerySimpleXml {
	
	/// <summary>
	/// Returns num tabs, but always at least one, even for 0.
	/// </summary>
	public static string Indent(int num)
	{
		var tabs = "\t";
		for (int i = 0; i < num - 1; i++) {
			tabs += "\t";
		}
		return tabs;
	}
	
	public static string StartNode(string nodeName)
	{
		return "<"+nodeName+">";
	}
	
	public static string StartNode(string nodeName, int indent)
	{
		return Indent(indent) + StartNode(nodeName);
	}
	
	public static string EndNode(string nodeName)
	{
		return "</" +nodeName+">";
	}
	
	public static string EndNode(string nodeName, int indent)
	{
		return Indent(indent) +EndNode(nodeName);
	}
	
	public static string NodeValue(string line, string nodeName)
	{
		string begin = StartNode(nodeName); 
		string ending = EndNode(nodeName);
		
		// Takes the text between the first start tag and the first end tag; "\t<a>5</a>" with "a"
		// gives "5".
		int index = line.IndexOf(begin)+begin.Length;
		return line.Substring(index, line.IndexOf(ending)-index);
	}
}
