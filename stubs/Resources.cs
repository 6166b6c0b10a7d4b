// Stand-in for UnityEngine.Resources: loads from the Resources folder beside the program. A prefab is
// kept as text: line 1 lists the root's components, each later line is a path from the root and that
// object's components. The game's art is missing, so sprites, materials and clips are blank.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Resources
	{
		/// <summary>A GameObject is built anew at each load, so loading also serves as Instantiate.</summary>
		public static T Load<T>(string path) where T : Object
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			if (typeof(T) == typeof(GameObject))
				return File.Exists(file + ".prefab") ? (T)(Object)LoadPrefab(path, File.ReadAllLines(file + ".prefab")) : null;
			if (typeof(T) == typeof(TextAsset))
				return File.Exists(file + ".json") ? (T)(Object)new TextAsset { name = path, text = File.ReadAllText(file + ".json") } : null;
			T blank = Activator.CreateInstance<T>();
			blank.name = path;
			return blank;
		}

		private static GameObject LoadPrefab(string path, string[] lines)
		{
			GameObject root = new GameObject(Path.GetFileName(path));
			List<GameObject> objects = new List<GameObject> { root };
			AddComponents(root, lines[0].Split(' ', StringSplitOptions.RemoveEmptyEntries));
			foreach (string[] words in lines.Skip(1).Select(l => l.Split(' ', StringSplitOptions.RemoveEmptyEntries)).Where(w => w.Length > 0))
			{
				string[] names = words[0].Split('/');
				Transform parent = root.transform;
				for (int ii = 0; ii < names.Length - 1; ++ii)
					parent = objects.Find(o => o.transform.parent == parent && o.name == names[ii]).transform;
				GameObject go = new GameObject(names[^1]);
				go.transform.SetParent(parent);
				AddComponents(go, words.Skip(1));
				objects.Add(go);
			}

			// A public field is set to the object of its name, or to that object's component of the
			// field's type; a List starts empty.
			foreach (MonoBehaviour behaviour in objects.SelectMany(o => o.mComponents.OfType<MonoBehaviour>()))
			{
				foreach (FieldInfo field in behaviour.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
				{
					GameObject target = objects.Find(o => o.name == field.Name);
					if (field.FieldType.IsGenericType && field.FieldType.GetGenericTypeDefinition() == typeof(List<>))
						field.SetValue(behaviour, Activator.CreateInstance(field.FieldType));
					else if (target != null && field.FieldType == typeof(GameObject))
						field.SetValue(behaviour, target);
					else if (target != null && typeof(Component).IsAssignableFrom(field.FieldType))
						field.SetValue(behaviour, target.GetComponent(field.FieldType));
				}
			}
			return root;
		}

		private static void AddComponents(GameObject go, IEnumerable<string> typeNames)
		{
			foreach (string typeName in typeNames)
			{
				go.AddComponent(typeof(Object).Assembly.GetTypes().Concat(Assembly.Load("Assembly-CSharp").GetTypes())
					.First(t => t.Name == typeName && typeof(Component).IsAssignableFrom(t)));
			}
		}
	}
}
