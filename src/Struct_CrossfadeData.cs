using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// A crossfade program: its name and its cues in running order.
/// </summary>
[Serializable]
public struct Struct_CrossfadeData{
		public string crossfadeDataName;
		public List<Struct_PersistentData> cuesData;
}
