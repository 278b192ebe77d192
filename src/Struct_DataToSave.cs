/*
 * Serializable bundle saved as one unit: two channel view limits plus lists of saved group, cue
 * and crossfade configurations.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

[Serializable]
public struct Struct_DataToSave{
	public int viewMaxChannelsBottom;
	public int viewMaxChannelsTop;
	public List<Struct_PersistentData> savedConfigurationsGroups;
	public List<Struct_PersistentData> savedConfigurationsCues;
	public List<Struct_CrossfadeData> savedConfigurationCrossfade;
	
}
