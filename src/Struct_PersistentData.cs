/*
 * Serializable named configuration that pairs a name with an array of 32-bit integer values.
 */
using UnityEngine;
using System;

[Serializable]
public struct Struct_PersistentData{
		public string configurationName;
		public Int32[] dataArrayValue;
}
