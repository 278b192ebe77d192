using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.IO;
using System;

/// <summary>
/// Holds the open show in memory. Each change is written to the show file and to a copy in the
/// security folder.
/// </summary>
public class DataSavedManager : MonoBehaviour {

	public int maxChannels = 512;
	public int maxGroupCuesListingInSheet = 50;

	public Slider sliderToHandle;
	public InputField inputFieldMaxViewChannelsBottom;
	public InputField inputFieldMaxViewChannelsTop;

	public Struct_DataToSave dataToSave;

	public int currentConfigurationIndex;
	public int availableConfigurationIndexes;
	public int availableCUEIndexes;
	public int availableCrossfadeIndexes;

	public static DataSavedManager instance;

	bool formatMismatchDetected;

	string lastFilename;

	public void Awake()
	{
		// Si la carpeta de seguridad no existe... se crea.
		if (!Directory.Exists(Application.persistentDataPath + "/security/"))
		{
			// The backup folder must exist before SavePersistentData writes into it.
			Directory.CreateDirectory(Application.persistentDataPath + "/security/");
		}

		instance = this;

		GetAvailableShows ();

		//create defaults in case it doesn't exist
		dataToSave = new Struct_DataToSave ();

		dataToSave.savedConfigurationsGroups = new List<Struct_PersistentData>();
		dataToSave.savedConfigurationsCues = new List<Struct_PersistentData>();
		dataToSave.savedConfigurationCrossfade = new List<Struct_CrossfadeData>();

		// The default view shows all channels. Bottom is one-based and top is inclusive.
		dataToSave.viewMaxChannelsBottom = 1;
		dataToSave.viewMaxChannelsTop = maxChannels;

			// Top is kept at or above bottom. Bottom 5 and top 5 still show one channel, index 4.
			if (dataToSave.viewMaxChannelsBottom > dataToSave.viewMaxChannelsTop) {
				dataToSave.viewMaxChannelsTop = dataToSave.viewMaxChannelsBottom;
			}

		inputFieldMaxViewChannelsBottom.text = dataToSave.viewMaxChannelsBottom.ToString ();
		inputFieldMaxViewChannelsTop.text = dataToSave.viewMaxChannelsTop.ToString ();

		// These counters mirror the list sizes and must change along with them.
		availableConfigurationIndexes = 0;
		availableCUEIndexes = 0;
		availableCrossfadeIndexes = 0;
	}


	/// <summary>
	/// Gets the max channels.
	/// </summary>
	/// <returns>The max channels.</returns>
	public int GetMaxChannels()
	{
		return maxChannels;
	}

		/// <summary>
		/// Gets the max group cues listing in sheet.
		/// </summary>
		/// <returns>The max group cues listing in sheet.</returns>
		public int GetMaxGroupCuesListingInSheet()
		{
			return maxGroupCuesListingInSheet;
		}

		/// <summary>
		/// Gets the view max channels top value.
		/// </summary>
		/// <returns>The view max channels top value.</returns>
		public int GetViewMaxChannelsTopValue()
	{
		return dataToSave.viewMaxChannelsTop;
	}

	/// <summary>
	/// Gets the view max channels bottom value.
	/// </summary>
	/// <returns>The view max channels bottom value.</returns>
	public int GetViewMaxChannelsBottomValue()
	{
		return dataToSave.viewMaxChannelsBottom;
	}

	/// <summary>
	/// Gets the view max channels bottom value starting at zero.
	/// </summary>
	/// <returns>The view max channels bottom value starting at zero.</returns>
	public int GetViewMaxChannelsBottomValueStartingAtZero()
	{
		// Converts the one-based bottom to an array index: channel 1 becomes index 0.
		return dataToSave.viewMaxChannelsBottom - 1;
	}

	/// <summary>
	/// Sets the view max channels bottom and top and save.
	/// </summary>
	/// <param name="numChannelsBottom">Number channels bottom.</param>
	/// <param name="numChannelsTop">Number channels top.</param>
	public void SetViewMaxChannelsBottomAndTopAndSave(int numChannelsBottom, int numChannelsTop)
	{
			// Only the ordering is enforced here. A bottom above top raises top to match.
			dataToSave.viewMaxChannelsBottom = numChannelsBottom;
			dataToSave.viewMaxChannelsTop = numChannelsTop;

				if (dataToSave.viewMaxChannelsBottom > dataToSave.viewMaxChannelsTop) {
					dataToSave.viewMaxChannelsTop = dataToSave.viewMaxChannelsBottom;
				}

		SavePersistentData ();
	}


	/// <summary>
	/// Loads the sliders configuration.
	/// </summary>
	/// <returns>The sliders configuration.</returns>
	/// <param name="configIndex">Config index.</param>
	public int[] LoadSlidersConfiguration(int configIndex)
	{
		int[] values = new int[maxChannels];

		// An index past the end returns all zeros instead of throwing.
		if (configIndex < dataToSave.savedConfigurationsGroups.Count) {
			for (int i = 0; i < maxChannels; i++) {
				// Each stored array must hold at least maxChannels values.
				values [i] = dataToSave.savedConfigurationsGroups [configIndex].dataArrayValue [i];
			}
		}

		return values;
	}

		/// <summary>
		/// Loads the sliders CUE.
		/// </summary>
		/// <returns>The sliders CUE.</returns>
		/// <param name="configIndex">Config index.</param>
		public int[] LoadSlidersCUE(int configIndex)
		{
			int[] values = new int[maxChannels];

			for (int i = 0; i < maxChannels; i++) {
				// An index past the end throws.
				values [i] = dataToSave.savedConfigurationsCues [configIndex].dataArrayValue [i];
			}

			return values;
		}

		/// <summary>
		/// Gets all sliders crossfade data.
		/// </summary>
		/// <returns>The all sliders crossfade data.</returns>
		/// <param name="configIndex">Config index.</param>
		public Struct_CrossfadeData GetAllSlidersCrossfadeData(int configIndex)
		{
			return dataToSave.savedConfigurationCrossfade [configIndex];
		}

		/// <summary>
		/// Loads the sliders crossfade data.
		/// </summary>
		/// <returns>The sliders crossfade data.</returns>
		/// <param name="configIndex">Config index.</param>
		public int[] LoadSlidersCrossfadeData(int configIndex, int eventIndex)
		{
			int[] values = new int[maxChannels];

			for (int i = 0; i < maxChannels; i++) {
				values [i] = dataToSave.savedConfigurationCrossfade [configIndex].cuesData [eventIndex].dataArrayValue [i];
			}

			return values;
		}

		/// <summary>
		/// Deletes the configuration by index.
		/// </summary>
		/// <param name="index">Index.</param>
		public void DeleteConfigurationByIndex(int index)
		{
			dataToSave.savedConfigurationsGroups.RemoveAt (index);
			// Later entries shift down by one, so indices held elsewhere, such as the last loaded
			// group, may now point to a different entry.
			availableConfigurationIndexes--;

			SavePersistentData ();
		}

		/// <summary>
		/// Deletes the CUE by index.
		/// </summary>
		/// <param name="index">Index.</param>
		public void DeleteCUEByIndex(int index)
		{
			dataToSave.savedConfigurationsCues.RemoveAt (index);
			availableCUEIndexes--;

			SavePersistentData ();
		}

		/// <summary>
		/// Deletes the crossfade by index.
		/// </summary>
		/// <param name="index">Index.</param>
		public void DeleteCrossfadeByIndex(int index)
		{
			dataToSave.savedConfigurationCrossfade.RemoveAt (index);
			availableCrossfadeIndexes--;

			SavePersistentData ();
		}

		/// <summary>
		/// Saves the sliders configuration in new configuration slot.
		/// </summary>
		/// <param name="values">Values.</param>
		public void SaveSlidersConfigurationInNewConfigurationSlot(ref int[] values)
		{
		Debug.LogError (values [0]);


		Struct_PersistentData auxData = new Struct_PersistentData ();
				auxData.dataArrayValue = new int[maxChannels];
					int lastIndex = dataToSave.savedConfigurationsGroups.Count;
				// The name follows the current count. With 3 groups the new one is GRUPO 4, and
				// names can repeat after deletions.
				auxData.configurationName = "GRUPO " + (lastIndex+1).ToString();
				dataToSave.savedConfigurationsGroups.Add(auxData);

				Debug.LogError(maxChannels);

				// Values are copied into a fresh array, so later changes to the caller's array do
				// not alter the stored group.
				for (int i = 0; i < maxChannels; i++) {
					dataToSave.savedConfigurationsGroups[lastIndex].dataArrayValue [i] = values[i];
				}

		Debug.LogError (dataToSave.savedConfigurationsGroups [lastIndex].dataArrayValue[0]);
		Debug.LogError ("SALVANDO GRUPO EN NUEVO SLOT");

		SavePersistentData ();
		availableConfigurationIndexes++;
		}

		/// <summary>
		/// Saves the sliders configuration in new CUE slot.
		/// </summary>
		/// <param name="values">Values.</param>
		public void SaveSlidersConfigurationInNewCUESlot(ref int[] values)
		{
			Struct_PersistentData auxData = new Struct_PersistentData ();
				auxData.dataArrayValue = new int[maxChannels];
					int lastIndex = dataToSave.savedConfigurationsCues.Count;
				auxData.configurationName = "CUE " + (lastIndex+1).ToString();
				dataToSave.savedConfigurationsCues.Add(auxData);

				for (int i = 0; i < maxChannels; i++) {
					dataToSave.savedConfigurationsCues[lastIndex].dataArrayValue [i] = values[i];
				}
			Debug.LogError ("SALVANDO CUE EN NUEVO SLOT");

			SavePersistentData ();
			availableCUEIndexes++;
		}

		/// <summary>
		/// Saves the crossfade configuration in new crossfade slot.
		/// </summary>
		/// <param name="sCrossfadeData">Crossfade data.</param>
		public void SaveCrossfadeConfigurationInNewCrossfadeSlot (ref Struct_CrossfadeData sCrossfadeData)
	{
			Debug.LogError ("SAVING CROSSFADER PROGRAM");

			int lastIndex = dataToSave.savedConfigurationCrossfade.Count;


			// Passed by ref so the caller also sees the assigned name.
			sCrossfadeData.crossfadeDataName = "CROSSFADE " + (lastIndex+1).ToString();

			dataToSave.savedConfigurationCrossfade.Add (sCrossfadeData);

			SavePersistentData ();

			availableCrossfadeIndexes++;
	}

		/// <summary>
		/// Saves the sliders configuration slot.
		/// </summary>
		/// <param name="index">Index.</param>
		/// <param name="values">Values.</param>
		public void SaveSlidersConfigurationInConfigurationSlot(int index, ref int[] values)
		{
			for (int i = 0; i < maxChannels; i++) {
				dataToSave.savedConfigurationsGroups[index].dataArrayValue [i] = values[i];
			}

			SavePersistentData ();
		}

		/// <summary>
		/// Saves the sliders CUE slot.
		/// </summary>
		/// <param name="index">Index.</param>
		/// <param name="values">Values.</param>
		public void SaveSlidersConfigurationInCUESlot(int index, ref int[] values)
		{
			for (int i = 0; i < maxChannels; i++) {
				dataToSave.savedConfigurationsCues[index].dataArrayValue [i] = values[i];
			}

			SavePersistentData ();
		}

		/// <summary>
		/// Saves the name of the configuration.
		/// </summary>
		/// <param name="configIndex">Config index.</param>
		/// <param name="newLabel">New label.</param>
		public void SaveConfigurationName(int configIndex, string newLabel)
		{
			// Copied out, changed and stored back so the change reaches the list even when the
			// element is a value type.
			Struct_PersistentData values = dataToSave.savedConfigurationsGroups[configIndex];
			values.configurationName = newLabel;

			dataToSave.savedConfigurationsGroups [configIndex] = values;

			SavePersistentData ();
		}

		/// <summary>
		/// Saves the name of the CUE.
		/// </summary>
		/// <param name="configIndex">Config index.</param>
		/// <param name="newLabel">New label.</param>
		public void SaveCUEName(int configIndex, string newLabel)
		{
			Struct_PersistentData values = dataToSave.savedConfigurationsCues[configIndex];
			values.configurationName = newLabel;

			dataToSave.savedConfigurationsCues [configIndex] = values;

			SavePersistentData ();
		}

		/// <summary>
		/// Saves the name of the crossfade.
		/// </summary>
		/// <param name="configIndex">Config index.</param>
		/// <param name="newLabel">New label.</param>
		public void SaveCrossfadeName(int configIndex, string newLabel)
		{
			Struct_CrossfadeData values = dataToSave.savedConfigurationCrossfade[configIndex];
			values.crossfadeDataName = newLabel;

			dataToSave.savedConfigurationCrossfade [configIndex] = values;

			SavePersistentData ();
		}

		/// <summary>
		/// Gets the name of the configuration.
		/// </summary>
		/// <returns>The configuration name.</returns>
		/// <param name="configIndex">Config index.</param>
		public string GetConfigurationName(int configIndex)
		{
			return dataToSave.savedConfigurationsGroups[configIndex].configurationName;
		}

		/// <summary>
		/// Gets the name of the CUE.
		/// </summary>
		/// <returns>The CUE name.</returns>
		/// <param name="configIndex">Config index.</param>
		public string GetCUEName(int configIndex)
		{
			return dataToSave.savedConfigurationsCues [configIndex].configurationName;
		}

		/// <summary>
		/// Gets the name of the crossfade.
		/// </summary>
		/// <returns>The crossfade name.</returns>
		/// <param name="configIndex">Config index.</param>
		public string GetCrossfadeName(int configIndex)
		{
			return dataToSave.savedConfigurationCrossfade [configIndex].crossfadeDataName;
		}

		/// <summary>
		/// Gets the name of the crossfade cue.
		/// </summary>
		/// <returns>The crossfade cue name.</returns>
		/// <param name="configIndex">Config index.</param>
		public string GetCrossfadeCueName(int configIndex, int cueIndex)
		{
			return dataToSave.savedConfigurationCrossfade [configIndex].cuesData [cueIndex].configurationName;
		}

		/// <summary>
		/// Gets the configurations available.
		/// </summary>
		/// <returns>The configurations available.</returns>
		public int GetConfigurationsAvailable()
		{
			return availableConfigurationIndexes;
		}

		/// <summary>
		/// Gets the CUES available.
		/// </summary>
		/// <returns>The CUES available.</returns>
		public int GetCUESAvailable()
		{
			return availableCUEIndexes;
		}

		/// <summary>
		/// Gets the crossfades available.
		/// </summary>
		/// <returns>The crossfades available.</returns>
		public int GetCrossfadesAvailable()
		{
			return availableCrossfadeIndexes;
		}

    public string[] GetAvailableImportFiles()
    {
        List<string> availableImportFiles = new List<string>();

        // Returns full paths with the extension removed. The .txt match ignores case, so a.TXT
        // becomes a.
        foreach (string directory in Directory.GetFiles(Application.persistentDataPath))
        {
            if (directory.Length > 4 && directory.Substring(directory.Length - 4, 4).ToLower() == ".txt")
            {
                availableImportFiles.Add(directory.Substring(0, directory.Length - 4));
            }
        }
        return availableImportFiles.ToArray();
    }

    public string[] GetAvailableShows()
    {
        List<string> availableShows = new List<string>();

        foreach (string directory in Directory.GetFiles(Application.persistentDataPath))
        {
            // Show files use the .foca extension. Results are full paths without it.
            if (directory.Length > 5 && directory.Substring(directory.Length - 5, 5).ToLower() == ".foca")
            {
                availableShows.Add(directory.Substring(0, directory.Length - 5));
            }
        }
        return availableShows.ToArray();
    }

    public void SavePersistentData()
	{
		Debug.LogError ("LAST FILENAME " + lastFilename);

		// Nothing is written until a file name is set by SavePersistentData(string) or
		// LoadPersistentData. Until then changes stay in memory only.
		if(!string.IsNullOrEmpty(lastFilename))
		{
			byte[] objByte = NetDataConversor.ObjToBytes(dataToSave);

				// Both copies get the same bytes. The security copy is read back when the main one
				// fails to decode.
				File.WriteAllBytes(Application.persistentDataPath + "/" + lastFilename + ".foca", objByte);
				File.WriteAllBytes(Application.persistentDataPath + "/security/" +  lastFilename + ".foca", objByte);
		}
	}

		public void SavePersistentData(string fileName)
		{
			Debug.LogError(fileName);

			// Later parameterless saves write to this file.
			lastFilename = fileName;

			byte[] objByte = NetDataConversor.ObjToBytes(dataToSave);

			File.WriteAllBytes(Application.persistentDataPath + "/" + fileName + ".foca", objByte);
			File.WriteAllBytes(Application.persistentDataPath + "/security/" + fileName + ".foca", objByte);

		}

		/// <summary>
		/// Clears memory only. Nothing is written to disk here.
		/// </summary>
		public void ClearAllData()
		{
			dataToSave.savedConfigurationCrossfade.Clear ();
			dataToSave.savedConfigurationsCues.Clear ();
			dataToSave.savedConfigurationsGroups.Clear ();

			dataToSave.viewMaxChannelsBottom = 1;
			dataToSave.viewMaxChannelsTop = GetMaxChannels ();
			inputFieldMaxViewChannelsBottom.text = dataToSave.viewMaxChannelsBottom.ToString ();
			inputFieldMaxViewChannelsTop.text = dataToSave.viewMaxChannelsTop.ToString ();

			availableConfigurationIndexes = 0;
			availableCUEIndexes = 0;
			availableCrossfadeIndexes = 0;
		}

    /// <summary>
    /// Carga datos persistentes.
    /// </summary>
    /// <returns>Verdadero o falso.</returns>
    public bool LoadPersistentData(string fileName)
    {
        // Set even when the file is missing, so later saves create it.
        lastFilename = fileName;

        Debug.LogError(lastFilename);

        bool returnValue = false;

            if (File.Exists(Application.persistentDataPath + "/" + fileName + ".foca"))
            {
                Debug.LogError(Application.persistentDataPath + "/" + fileName + ".foca");

                byte[] objData = File.ReadAllBytes(Application.persistentDataPath + "/" + fileName + ".foca");

                        // Falls back to the security copy if the main file does not decode. If
                        // that copy is missing, the load fails and the previous in-memory data stays.
                        try
                        {
                            dataToSave = (Struct_DataToSave)NetDataConversor.BytesToObj(objData);
                        }
                        catch
                        {
                            if (File.Exists(Application.persistentDataPath + "/security/" + fileName + ".foca"))
                            {
                                objData = File.ReadAllBytes(Application.persistentDataPath + "/security/" + fileName + ".foca");
                                dataToSave = (Struct_DataToSave)NetDataConversor.BytesToObj(objData);
                            }
                            else
                            {
                                return false;
                            }
                        }

                // The counters are rebuilt from the loaded lists.
                availableConfigurationIndexes = dataToSave.savedConfigurationsGroups.Count;
		        availableCUEIndexes = dataToSave.savedConfigurationsCues.Count;
		        availableCrossfadeIndexes = dataToSave.savedConfigurationCrossfade.Count;

		        inputFieldMaxViewChannelsBottom.text = dataToSave.viewMaxChannelsBottom.ToString();
		        inputFieldMaxViewChannelsTop.text = dataToSave.viewMaxChannelsTop.ToString();
                returnValue = true;
            }
		// False when the main file is missing, or damaged with no security copy. The security copy
		// alone is not tried.
		return returnValue;
	}



	public bool Import(string filenameToImport)
	{
		// ImportCompleted is passed as the completion callback.
		return CuesAndGroupsImporterExporter.instance.ImportAll (filenameToImport, ImportCompleted);
	}

	public void Export(string filenameToExport)
	{
		CuesAndGroupsImporterExporter.instance.Export (filenameToExport, ExportCompleted);
	}

	/// <summary>
	/// Replaces all groups and cues. Crossfades and the view range stay as they were, and nothing
	/// is saved here. Each name list must be at least as long as its value list.
	/// </summary>
	void ImportCompleted( List<int[]> listGroups, List<string> listGroupNames, List<int[]> listCues, List<string> listCueNames)
	{
			//add all groups
				dataToSave.savedConfigurationsGroups.Clear ();
				availableConfigurationIndexes = 0;

				if (listGroups != null) {
					for (int i = 0; i < listGroups.Count; i++) {
						Struct_PersistentData newData = new Struct_PersistentData ();
				            newData.configurationName = listGroupNames [i];
				            newData.dataArrayValue = listGroups [i];
				            dataToSave.savedConfigurationsGroups.Add (newData);
						        availableConfigurationIndexes++;
					}
				}
			//add all cues
				dataToSave.savedConfigurationsCues.Clear ();
				availableCUEIndexes = 0;
				if (listCues != null) {
					for (int i = 0; i < listCues.Count; i++) {
						Struct_PersistentData newData = new Struct_PersistentData ();
				            newData.configurationName = listCueNames [i];
				            newData.dataArrayValue = listCues [i];
				            dataToSave.savedConfigurationsCues.Add (newData);
						        availableCUEIndexes++;
					}
                }
	}

	void ExportCompleted()
	{

	}

	void OnApplicationQuit()
	{
	}
}
