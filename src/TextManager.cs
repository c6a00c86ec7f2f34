using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The game's strings by id, from Resources/strings: a line [ID] starts an entry and the lines
/// under it are its text.
/// </summary>
public class TextManager {
	static Dictionary<string, string> strings;
	
	public static string GetStringByID(string id){
		if(strings == null) Load();
		string text;
		strings.TryGetValue(id, out text);
		return text;
	}
	
	static void Load(){
		strings = new Dictionary<string, string>();
		string id = null;
		foreach(string line in (Resources.Load("strings") as TextAsset).text.Replace("\r", "").Split('\n')){
			if(line.StartsWith("[") && line.EndsWith("]")){
				id = line.Substring(1, line.Length - 2);
				strings[id] = null;
			}else if(id != null && line.Length > 0){
				strings[id] = strings[id] == null ? line : strings[id] + "\n" + line;
			}
		}
	}
}
