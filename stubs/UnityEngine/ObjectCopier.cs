// Stand-in for the Unity engine's Instantiate: not the engine. Copies what the engine would
// serialize: public fields of the project's components and the stand-in's own state.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
	static class ObjectCopier
	{
		static readonly Assembly engineAssembly = typeof(ObjectCopier).Assembly;

		static readonly Dictionary<Type, List<FieldInfo>> copiedFields = new Dictionary<Type, List<FieldInfo>>();

		/// <summary>
		/// Copies the object as a new root; copies receives each original part and its copy.
		/// </summary>
		internal static GameObject Copy(GameObject original, Dictionary<Object, Object> copies)
		{
			GameObject copy = Build(original, copies);
			copy.name = original.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in copies)
			{
				if (pair.Key is Component component)
					CopyFields(component, (Component)pair.Value, copies);
			}
			if (copy.activeInHierarchy)
				Engine.Awaken(copy);
			return copy;
		}

		static GameObject Build(GameObject original, Dictionary<Object, Object> copies)
		{
			GameObject copy = new GameObject(original.name);
			copy.tag = original.tag;
			if (!original.activeSelf)
				copy.SetActive(false);
			copies[original] = copy;
			copies[original.transform] = copy.transform;
			for (int i = 1; i < original.components.Count; i++)
			{
				Component component = (Component)Activator.CreateInstance(original.components[i].GetType());
				copy.Attach(component);
				copies[original.components[i]] = component;
			}
			foreach (Transform child in original.transform.children)
				Build(child.gameObject, copies).transform.Link(copy.transform);
			return copy;
		}

		static void CopyFields(Component original, Component copy, Dictionary<Object, Object> copies)
		{
			foreach (FieldInfo field in FieldsOf(original.GetType()))
				field.SetValue(copy, Map(field.GetValue(original), copies));
		}

		static List<FieldInfo> FieldsOf(Type type)
		{
			List<FieldInfo> fields;
			if (copiedFields.TryGetValue(type, out fields))
				return fields;
			fields = new List<FieldInfo>();
			for (Type t = type; t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (field.IsNotSerialized || field.IsInitOnly)
						continue;
					// Unity also copies private fields marked SerializeField in project
					// components. This stub copies only their public fields, so such private
					// values start at their defaults in a copy.
					if (t.Assembly == engineAssembly || field.IsPublic)
						fields.Add(field);
				}
			}
			copiedFields[type] = fields;
			return fields;
		}

		static object Map(object value, Dictionary<Object, Object> copies)
		{
			if (value is Object obj)
			{
				Object copy;
				return copies.TryGetValue(obj, out copy) ? copy : obj;
			}
			if (value is UnityEventBase unityEvent)
				return unityEvent.CopyWith(target => Map(target, copies));
			if (value is Array array)
			{
				Array copyArray = (Array)array.Clone();
				for (int i = 0; i < copyArray.Length; i++)
					copyArray.SetValue(Map(array.GetValue(i), copies), i);
				return copyArray;
			}
			if (value is IList list && value.GetType().IsGenericType)
			{
				IList copyList = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list)
					copyList.Add(Map(item, copies));
				return copyList;
			}
			// A public field of a type Unity does not serialize, such as a Dictionary, starts
			// afresh in a Unity copy, but here the copy shares the original's instance.
			return value;
		}
	}
}
