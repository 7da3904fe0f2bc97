// Stand-in for Unity's UI system: events, the event system's raycast, Image, Text, Button and the
// mesh effect types. Nothing is drawn; the host prints what is shown.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
	public delegate void UnityAction ();

	public class UnityEvent
	{
		internal List<UnityAction> calls = new List<UnityAction> ();

		public void AddListener (UnityAction call)
		{
			calls.Add (call);
		}

		public void Invoke ()
		{
			foreach (UnityAction call in calls.ToArray ()) {
				call ();
			}
		}
	}
}

namespace UnityEngine.EventSystems
{
	public class UIBehaviour : MonoBehaviour
	{
		public virtual bool IsActive ()
		{
			return isActiveAndEnabled;
		}
	}

	public class PointerEventData
	{
		public Vector2 position;

		public PointerEventData (EventSystem eventSystem)
		{
		}
	}

	public struct RaycastResult
	{
		public GameObject gameObject;
	}

	public class EventSystem
	{
		/// <summary>
		/// Gives a new instance on each call; Unity returns the current EventSystem, which may be
		/// null.
		/// </summary>
		public static EventSystem current { get { return new EventSystem (); } }

		/// <summary>
		/// The enabled Images and Texts on active objects whose rect holds the point, topmost first.
		/// </summary>
		public void RaycastAll (PointerEventData eventData, List<RaycastResult> raycastResults)
		{
			foreach (GameObject go in Engine.SceneObjects ()) {
				RectTransform rt = go.transform as RectTransform;
				if (rt == null || !go.activeInHierarchy) {
					continue;
				}
				Vector3 p = rt.position;
				// The hit test takes the position as the rect's center and ignores the pivot,
				// anchors and scale that Unity uses.
				bool inside = System.Math.Abs (eventData.position.x - p.x) <= rt.sizeDelta.x / 2f && System.Math.Abs (eventData.position.y - p.y) <= rt.sizeDelta.y / 2f;
				foreach (Component c in go.components) {
					UI.Graphic g = c as UI.Graphic;
					if (inside && g != null && g.enabled) {
						raycastResults.Insert (0, new RaycastResult { gameObject = go });
					}
				}
			}
		}
	}
}

namespace UnityEngine.UI
{
	public class Graphic : UIBehaviour
	{
		public Color color = Color.white;
	}

	public class Image : Graphic
	{
		public Sprite sprite;
		float fill = 1f;

		public float fillAmount { get { return fill; } set { fill = Mathf.Clamp01 (value); } }
	}

	public class Text : Graphic
	{
		public string text = string.Empty;
	}

	public class Button : UIBehaviour
	{
		public class ButtonClickedEvent : Events.UnityEvent
		{
		}

		public ButtonClickedEvent onClick = new ButtonClickedEvent ();
	}

	public struct UIVertex
	{
		public Vector3 position;
		public Color32 color;
	}

	public class VertexHelper
	{
		List<UIVertex> verts = new List<UIVertex> ();

		public int currentVertCount { get { return verts.Count; } }

		public void AddVert (UIVertex v)
		{
			verts.Add (v);
		}

		public void PopulateUIVertex (ref UIVertex vertex, int i)
		{
			vertex = verts [i];
		}

		public void SetUIVertex (UIVertex vertex, int i)
		{
			verts [i] = vertex;
		}
	}

	public abstract class BaseMeshEffect : UIBehaviour
	{
		public abstract void ModifyMesh (VertexHelper vh);
	}
}
