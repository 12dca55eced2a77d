// Stand-in for the Unity engine (Unity 4 API) for this project, not Unity itself: plain, but it
// really runs the scripts. This file is the host side, which is not Unity's API: the example and
// the tests register scene builders by name, load a scene, run frames of a given length, set the
// pointer and the back key, and send messages (contacts, triggers, the app going to the
// background) to objects. A frame runs Start for what has not started, then Update, then the
// coroutines and invokes that are due, then the destructions and a level load that are due.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		internal static readonly List<GameObject> sObjects = new List<GameObject>();
		static readonly Dictionary<string, Action> sScenes = new Dictionary<string, Action>();
		static readonly List<KeyValuePair<Object, float>> sDestroys = new List<KeyValuePair<Object, float>>();
		internal static string sPendingLevel;
		internal static bool sbBuilding;

		public static int FrameCount { get; private set; }
		public static bool HasQuit { get; internal set; }

		/// <summary>The scene's objects, children included, in the order they were made.</summary>
		public static GameObject[] Objects { get { return sObjects.ToArray(); } }

		/// <summary>Objects the builder makes are woken once it returns, as a scene is.</summary>
		public static void RegisterScene(string pName, Action pBuilder) { sScenes[pName] = pBuilder; }

		/// <summary>Takes the hierarchy out of the scene: it is only copied, never woken or updated.</summary>
		public static GameObject MakePrefab(GameObject pObject)
		{
			pObject.mbPrefab = true;
			sObjects.Remove(pObject);
			foreach (Transform child in pObject.transform.mChildren)
				MakePrefab(child.gameObject);
			return pObject;
		}

		/// <summary>Starts afresh: drops every object, resets the clock and the input, and loads the scene.</summary>
		public static void Start(string pScene)
		{
			sObjects.Clear();
			sDestroys.Clear();
			sPendingLevel = null;
			HasQuit = false;
			Time.time = 0f;
			FrameCount = 0;
			Input.sbPressed = Input.sbWasPressed = Input.sbBack = false;
			Load(pScene);
		}

		static void Load(string pScene)
		{
			int siFirst = sObjects.Count;
			sbBuilding = true;
			try
			{
				sScenes[pScene]();
			}
			finally
			{
				sbBuilding = false;
			}
			foreach (GameObject go in sObjects.Skip(siFirst).ToArray())
				go.Wake();
		}

		/// <summary>The pointer in pixels, from the bottom left; pressed is the button's or the touch's state for the coming frames.</summary>
		public static void SetPointer(Vector3 pPosition, bool pPressed)
		{
			Input.mousePosition = pPosition;
			Input.sbPressed = pPressed;
		}

		/// <summary>The back key comes up in the next frame.</summary>
		public static void PressBack() { Input.sbBack = true; }

		/// <summary>Calls the message on each script of the object, enabled or not, as Unity sends contacts.</summary>
		public static void Send(GameObject pTarget, string pMessage, object pArg)
		{
			foreach (MonoBehaviour b in pTarget.mComponents.OfType<MonoBehaviour>().ToArray())
				if (b.mbAwoken && !b.mbDestroyed)
					b.Send(pMessage, pArg);
		}

		public static void Frame(float pDeltaTime)
		{
			FrameCount++;
			Time.deltaTime = pDeltaTime;
			Time.time += pDeltaTime;
			foreach (MonoBehaviour b in Behaviours())
			{
				if (!b.Live || b.mbStarted)
					continue;
				b.mbStarted = true;
				IEnumerator sRoutine = b.Send("Start") as IEnumerator;
				if (sRoutine != null)
					b.StartCoroutine(sRoutine);
			}
			foreach (MonoBehaviour b in Behaviours())
				if (b.Live && b.mbStarted)
					b.Send("Update");
			foreach (MonoBehaviour b in Behaviours())
				b.RunTimers();

			foreach (KeyValuePair<Object, float> d in sDestroys.ToArray())
			{
				if (d.Value > Time.time)
					continue;
				sDestroys.Remove(d);
				Remove(d.Key);
			}
			if (sPendingLevel != null)
			{
				string sLevel = sPendingLevel;
				sPendingLevel = null;
				foreach (GameObject go in sObjects.ToArray())
				{
					Transform t = go.transform;
					while (t.parent != null)
						t = t.parent;
					if (!t.gameObject.mbKeepOnLoad)
						Remove(go);
				}
				Load(sLevel);
			}
			Input.sbWasPressed = Input.sbPressed;
			Input.sbBack = false;
		}

		static MonoBehaviour[] Behaviours() { return sObjects.SelectMany(g => g.mComponents.OfType<MonoBehaviour>()).ToArray(); }

		internal static void Destroy(Object pObject, float pDelay) { sDestroys.Add(new KeyValuePair<Object, float>(pObject, Time.time + pDelay)); }

		static void Remove(Object pObject)
		{
			if (pObject.mbDestroyed)
				return;
			GameObject go = pObject as GameObject;
			if (go == null)
			{
				((Component)pObject).gameObject.mComponents.Remove((Component)pObject);
				Kill((Component)pObject);
				return;
			}
			foreach (Transform child in go.transform.mChildren.ToArray())
				Remove(child.gameObject);
			foreach (Component c in go.mComponents)
				Kill(c);
			go.mbDestroyed = true;
			sObjects.Remove(go);
			if (go.transform.parent != null)
				go.transform.parent.mChildren.Remove(go.transform);
		}

		static void Kill(Component pComponent)
		{
			MonoBehaviour b = pComponent as MonoBehaviour;
			if (b != null)
			{
				b.Clear();
				if (b.mbAwoken)
					b.Send("OnDestroy");
			}
			pComponent.mbDestroyed = true;
		}

		/// <summary>Copies the hierarchy; fields that point inside it are pointed at the copies.</summary>
		internal static GameObject Instantiate(GameObject pOriginal)
		{
			Dictionary<Object, Object> sMap = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject sCopy = Copy(pOriginal, null, sMap);
			sCopy.name = pOriginal.name + "(Clone)";
			foreach (Component c in sMap.Values.OfType<Component>().Where(c => !(c is Transform)))
				Remap(c, sMap);
			sCopy.Wake();
			return sCopy;
		}

		static GameObject Copy(GameObject pSource, Transform pParent, Dictionary<Object, Object> pMap)
		{
			GameObject go = new GameObject(pSource.name) { tag = pSource.tag, layer = pSource.layer };
			go.mbActive = pSource.mbActive;
			Transform t = go.transform, s = pSource.transform;
			t.localPosition = s.localPosition;
			t.localRotation = s.localRotation;
			t.localScale = s.localScale;
			if (pParent != null)
				t.Attach(pParent);
			pMap[pSource] = go;
			pMap[s] = t;
			foreach (Component c in pSource.mComponents.Where(c => !(c is Transform)))
			{
				Component k = c.Copy();
				k.mGameObject = go;
				go.mComponents.Add(k);
				pMap[c] = k;
			}
			foreach (Transform child in s.mChildren)
				Copy(child.gameObject, t, pMap);
			return go;
		}

		static void Remap(Component pCopy, Dictionary<Object, Object> pMap)
		{
			for (Type t = pCopy.GetType(); t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(pCopy);
					Array a = v as Array;
					if (a != null)
					{
						a = (Array)a.Clone();
						for (int i = 0; i < a.Length; i++)
							a.SetValue(Mapped(a.GetValue(i), pMap), i);
						v = a;
					}
					f.SetValue(pCopy, Mapped(v, pMap));
				}
			}
		}

		static object Mapped(object pValue, Dictionary<Object, Object> pMap)
		{
			Object o = pValue as Object, sCopy;
			return (object)o != null && pMap.TryGetValue(o, out sCopy) ? sCopy : pValue;
		}
	}
}
