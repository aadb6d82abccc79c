// Stand-in for the Unity engine's player loop (no engine here): the hooks the host uses to build scenes, make assets and run frames, and the objects' life cycle.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Engine
	{
		internal const float Step = 1f / 30f;

		internal static readonly List<GameObject> s_Objects = new List<GameObject>();
		internal static readonly List<Component> s_Components = new List<Component>();
		internal static int s_FrameCount;
		internal static double s_Time;
		internal static bool s_BeforeEndOfFrame;

		static readonly Dictionary<string, Action> s_Scenes = new Dictionary<string, Action>();
		static readonly List<Object> s_DestroyQueue = new List<Object>();
		static List<Component> s_Deferred = new List<Component>();
		static int s_DeferDepth;
		static int s_Serial;
		static string s_PendingLevel;
		static string s_LoadedScene = "";
		static bool s_ApplicationPaused;

		public static void RegisterScene(string name, Action build)
		{
			s_Scenes[name] = build;
		}

		public static void Build(Action make)
		{
			BeginDefer();
			try
			{
				make();
			}
			finally
			{
				EndDefer();
			}
		}

		public static void MakeAsset(Object o)
		{
			if (Object.IsNull(o))
			{
				return;
			}
			if (o is GameObject go)
			{
				ChangeActive(go, () =>
				{
					go.transform.SetParentRaw(null);
					go.m_Asset = true;
				});
			}
			else
			{
				o.m_Asset = true;
			}
		}

		public static string LoadedScene
		{
			get { return s_LoadedScene; }
		}

		public static IEnumerable<GameObject> SceneObjects
		{
			get { return s_Objects.Where(go => !go.m_Destroyed && !go.IsAsset).ToList(); }
		}

		public static void Frame()
		{
			s_FrameCount++;
			s_Objects.RemoveAll(go => go.m_Destroyed);
			s_Components.RemoveAll(c => c.m_Destroyed);
			Input.BeginFrame();
			s_BeforeEndOfFrame = true;
			SendStarts();
			// FixedUpdate and the physics step run exactly once per frame here, while Unity runs
			// them as many times as its fixed timestep fits into the time that has passed, which
			// can be zero or several times in one frame.
			SendToAll("FixedUpdate");
			Physics.Simulate();
			SendToAll("Update");
			Coroutines.Resume(false);
			SendToAll("LateUpdate");
			s_BeforeEndOfFrame = false;
			Coroutines.Resume(true);
			DestroyQueued();
			if (s_PendingLevel != null)
			{
				string level = s_PendingLevel;
				s_PendingLevel = null;
				LoadNow(level);
				DestroyQueued();
			}
			s_Time += Time.deltaTime;
		}

		public static void Run(float seconds)
		{
			int frames = (int)Math.Ceiling(seconds / Step - 1e-4);
			for (int i = 0; i < frames; i++)
			{
				Frame();
			}
		}

		public static void Reset()
		{
			foreach (GameObject go in s_Objects.ToList())
			{
				if (!go.m_Destroyed && go.transform.m_Parent is null)
				{
					if (go.m_Asset)
					{
						MarkDestroyed(go);
					}
					else
					{
						DestroyGameObject(go);
					}
				}
			}
			s_Objects.Clear();
			s_Components.Clear();
			s_DestroyQueue.Clear();
			s_Deferred = new List<Component>();
			s_DeferDepth = 0;
			s_PendingLevel = null;
			s_LoadedScene = "";
			s_Scenes.Clear();
			s_FrameCount = 0;
			s_Time = 0.0;
			s_BeforeEndOfFrame = false;
			s_ApplicationPaused = false;
			Coroutines.Clear();
			Physics.Clear();
			Resources.Clear();
			Input.Clear();
			Random.seed = 0;
		}

		// The phone sends the game to the background, or brings it back.
		public static void SendApplicationPause()
		{
			s_ApplicationPaused = !s_ApplicationPaused;
			foreach (Component c in s_Components.ToArray())
			{
				if (c.m_Awoken && !c.m_Destroyed && c.m_GameObject.activeInHierarchy)
				{
					Messages.Send(c, "OnApplicationPause", s_ApplicationPaused);
				}
			}
		}

		internal static void QueueLoad(string name)
		{
			if (name == null || !s_Scenes.ContainsKey(name))
			{
				throw new ArgumentException("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
			}
			s_PendingLevel = name;
		}

		static void LoadNow(string name)
		{
			foreach (GameObject go in s_Objects.ToList())
			{
				if (!go.m_Destroyed && go.transform.m_Parent is null && !go.m_Asset && !go.m_Kept)
				{
					DestroyGameObject(go);
				}
			}
			s_LoadedScene = name;
			Build(s_Scenes[name]);
		}

		internal static void Register(GameObject go)
		{
			s_Objects.Add(go);
		}

		internal static void Attach(GameObject go, Component c)
		{
			c.m_GameObject = go;
			c.m_Serial = ++s_Serial;
			go.m_Components.Add(c);
			s_Components.Add(c);
			if (s_DeferDepth > 0)
			{
				c.m_Pending = true;
				s_Deferred.Add(c);
			}
			else
			{
				Wake(c);
			}
		}

		internal static void BeginDefer()
		{
			s_DeferDepth++;
		}

		internal static void EndDefer()
		{
			s_DeferDepth--;
			if (s_DeferDepth > 0)
			{
				return;
			}
			List<Component> woken = s_Deferred;
			s_Deferred = new List<Component>();
			foreach (Component c in woken)
			{
				c.m_Pending = false;
			}
			foreach (Component c in woken)
			{
				Wake(c);
			}
		}

		// Awake once, when the object is first active, then OnEnable.
		static void Wake(Component c)
		{
			if (c.m_Awoken || c.m_Pending || c.m_Destroyed || !c.m_GameObject.activeInHierarchy)
			{
				return;
			}
			c.m_Awoken = true;
			Messages.Send(c, "Awake");
			SendEnable(c);
		}

		internal static void SendEnable(Component c)
		{
			if (!c.m_Awoken || c.m_EnableSent || c.m_Destroyed || !c.IsEnabled || !c.m_GameObject.activeInHierarchy)
			{
				return;
			}
			c.m_EnableSent = true;
			c.EngineEnabled();
			Messages.Send(c, "OnEnable");
		}

		internal static void SendDisable(Component c)
		{
			if (!c.m_EnableSent)
			{
				return;
			}
			c.m_EnableSent = false;
			Messages.Send(c, "OnDisable");
			c.EngineDisabled();
		}

		// Runs change (which may set active flags or parents under go) and sends what follows from it.
		internal static void ChangeActive(GameObject go, Action change)
		{
			List<GameObject> tree = new List<GameObject>();
			CollectTree(go.transform, tree);
			bool[] before = tree.Select(g => g.activeInHierarchy).ToArray();
			change();
			for (int i = 0; i < tree.Count; i++)
			{
				if (before[i] && !tree[i].activeInHierarchy)
				{
					foreach (Component c in tree[i].m_Components.ToArray())
					{
						SendDisable(c);
						if (c is MonoBehaviour mb)
						{
							Coroutines.StopAll(mb);
						}
					}
				}
			}
			for (int i = 0; i < tree.Count; i++)
			{
				if (!before[i] && tree[i].activeInHierarchy)
				{
					foreach (Component c in tree[i].m_Components.ToArray())
					{
						if (c.m_Awoken)
						{
							SendEnable(c);
						}
						else
						{
							Wake(c);
						}
					}
				}
			}
		}

		static void CollectTree(Transform t, List<GameObject> tree)
		{
			tree.Add(t.m_GameObject);
			foreach (Transform child in t.m_Children)
			{
				CollectTree(child, tree);
			}
		}

		static void SendStarts()
		{
			foreach (Component c in s_Components.ToArray())
			{
				if (c is MonoBehaviour mb && !c.m_Started && c.m_Awoken && !c.m_Destroyed && mb.m_Enabled && c.m_GameObject.activeInHierarchy)
				{
					c.m_Started = true;
					Messages.Send(c, "Start");
				}
			}
		}

		static void SendToAll(string message)
		{
			foreach (Component c in s_Components.ToArray())
			{
				if (c is MonoBehaviour mb && c.m_Started && !c.m_Destroyed && mb.m_Enabled && Messages.Has(c.GetType(), message) && c.m_GameObject.activeInHierarchy)
				{
					Messages.Send(c, message);
				}
			}
		}

		internal static void QueueDestroy(Object o)
		{
			if (Object.IsNull(o))
			{
				return;
			}
			if (IsAsset(o))
			{
				Debug.LogError("Destroying assets is not permitted to avoid data loss.");
				return;
			}
			if (!s_DestroyQueue.Contains(o))
			{
				s_DestroyQueue.Add(o);
			}
		}

		static void DestroyQueued()
		{
			while (s_DestroyQueue.Count > 0)
			{
				Object[] queued = s_DestroyQueue.ToArray();
				s_DestroyQueue.Clear();
				foreach (Object o in queued)
				{
					DestroyNow(o);
				}
			}
		}

		static bool IsAsset(Object o)
		{
			if (o is GameObject go)
			{
				return go.IsAsset;
			}
			if (o is Component c)
			{
				return c.m_GameObject.IsAsset;
			}
			return o.m_Asset;
		}

		internal static void DestroyNow(Object o)
		{
			if (Object.IsNull(o) || o.m_Dying)
			{
				return;
			}
			if (o is GameObject go)
			{
				DestroyGameObject(go);
			}
			else if (o is Transform)
			{
				Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
			}
			else if (o is Component c)
			{
				c.m_Dying = true;
				SendDisable(c);
				if (c.m_Awoken)
				{
					Messages.Send(c, "OnDestroy");
				}
				c.m_GameObject.m_Components.Remove(c);
				Finish(c);
			}
			else
			{
				o.m_Destroyed = true;
			}
		}

		static void DestroyGameObject(GameObject go)
		{
			List<GameObject> tree = new List<GameObject>();
			CollectTree(go.transform, tree);
			foreach (GameObject g in tree)
			{
				g.m_Dying = true;
			}
			foreach (GameObject g in tree)
			{
				foreach (Component c in g.m_Components.ToArray())
				{
					SendDisable(c);
				}
			}
			foreach (GameObject g in tree)
			{
				foreach (Component c in g.m_Components.ToArray())
				{
					if (c.m_Awoken && !c.m_Dying)
					{
						c.m_Dying = true;
						Messages.Send(c, "OnDestroy");
					}
				}
			}
			go.transform.SetParentRaw(null);
			MarkDestroyed(go);
		}

		static void MarkDestroyed(GameObject go)
		{
			List<GameObject> tree = new List<GameObject>();
			CollectTree(go.transform, tree);
			foreach (GameObject g in tree)
			{
				g.m_Destroyed = true;
				foreach (Component c in g.m_Components)
				{
					Finish(c);
				}
			}
		}

		static void Finish(Component c)
		{
			c.m_Destroyed = true;
			c.m_EnableSent = false;
			if (c is MonoBehaviour mb)
			{
				Coroutines.StopAll(mb);
			}
		}
	}
}
