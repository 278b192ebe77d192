using UnityEngine;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// Writes the open show's groups and cues to a console text file and reads them back. One line per
/// group or cue: GROUP or CUE, its name and its levels, the three parts split by tabs and the levels
/// by commas.
/// </summary>
public class CuesAndGroupsImporterExporter : MonoBehaviour {

	public static CuesAndGroupsImporterExporter instance;

	void Awake ()
	{
		instance = this;
	}

	public void Export (string path, System.Action onExported)
	{
		List<string> lines = new List<string> ();

		foreach (Struct_PersistentData data in DataSavedManager.instance.dataToSave.savedConfigurationsGroups) {
			lines.Add ("GROUP\t" + data.configurationName + "\t" + string.Join (",", data.dataArrayValue));
		}
		foreach (Struct_PersistentData data in DataSavedManager.instance.dataToSave.savedConfigurationsCues) {
			lines.Add ("CUE\t" + data.configurationName + "\t" + string.Join (",", data.dataArrayValue));
		}

		File.WriteAllLines (path, lines);
		onExported ();
	}

	/// <summary>
	/// False, without calling back, when the file is missing or a line is not in the format.
	/// </summary>
	public bool ImportAll (string path, System.Action<List<int[]>, List<string>, List<int[]>, List<string>> onImported)
	{
		if (!File.Exists (path))
			return false;

		List<int[]> groups = new List<int[]> ();
		List<string> groupNames = new List<string> ();
		List<int[]> cues = new List<int[]> ();
		List<string> cueNames = new List<string> ();

		foreach (string line in File.ReadAllLines (path)) {
			string[] parts = line.Split ('\t');
			if (parts.Length != 3)
				return false;

			string[] levelTexts = parts [2].Split (',');
			if (levelTexts.Length != DataSavedManager.instance.GetMaxChannels ())
				return false;

			int[] levels = new int[levelTexts.Length];
			for (int i = 0; i < levelTexts.Length; i++) {
				if (!int.TryParse (levelTexts [i], out levels [i]))
					return false;
			}

			if (parts [0] == "GROUP") {
				groups.Add (levels);
				groupNames.Add (parts [1]);
			} else if (parts [0] == "CUE") {
				cues.Add (levels);
				cueNames.Add (parts [1]);
			} else {
				return false;
			}
		}

		onImported (groups, groupNames, cues, cueNames);
		return true;
	}
}
