/*
 * Pools dialog face objects by id. Each child of this object with a DialogExpressionAnim is
 * registered under its GameObject name and parked inactive. A face counts as available when its
 * parent is this object. GetFace lends the stored face to the caller's parent when it is parked;
 * otherwise it instantiates a copy from Resources. ReturnFace parks the returned face if the
 * stored one is out, and destroys it if the stored one is parked, so one instance per id is kept.
 */
using UnityEngine;
using System.Collections.Generic;

public class DialogFacesStorage : TPSingleton<DialogFacesStorage>
{
	#region Members.
	/// <summary>
	/// Keyed by GameObject name, which ReturnFace uses to find a face's entry; copies are renamed
	/// to their id so they match.
	/// </summary>
	protected Dictionary<string, DialogExpressionAnim> _faces;
	#endregion
	
	#region MonoBehaviour
	#region Custom dbg.
	[System.Serializable]
	public class DialogFacesStorageDebug
	{
	}
	public DialogFacesStorageDebug CustomDebug;
	#endregion
	
	protected override void Awake()
	{
		base.Awake();
	}

	// Use this for initialization
	protected override void Start()
	{
		base.Start();

		// The pool is built on Start.
		Init();
	}
	
	// Update is called once per frame
	protected override void Update()
	{
		base.Update();
	}
	
	protected override void FixedUpdate()
	{
		base.FixedUpdate();
	}
	
	protected override void LateUpdate()
	{
		base.LateUpdate();
	}
	
	protected override void OnEnable()
	{
		base.OnEnable();
	}
	protected override void OnDisable()
	{
		base.OnDisable();
	}
	#endregion
	
	#region TPSingleton implementation.
	/// <summary>
	/// Dictionary.Add throws if two children share a name.
	/// </summary>
	public override void Init()
	{
		base.Init();


		_faces = new Dictionary<string, DialogExpressionAnim>();
		foreach(Transform childTR in transform)
		{
			DialogExpressionAnim face = childTR.GetComponent<DialogExpressionAnim>();

			if(face != null)
			{
				_faces.Add(face.name, face);
				
				face.gameObject.SetActive(false);
			}
		}
	}
	#endregion
	
	#region API.
	private bool IsFaceAvailable(string id)
	{
		DialogExpressionAnim face;
		if(!_faces.TryGetValue(id, out face))
		{
			TPDebug.LogError(string.Format("IsFaceAvailable() => id {0} not found. Aborting...", id), this);
			return false;
		}


		return face._transform.parent == _transform;
	}

	public DialogExpressionAnim GetFace(string id, Transform parent)
	{
		DialogExpressionAnim face;
		if(!_faces.TryGetValue(id, out face))
		{
			TPDebug.LogError(string.Format("GetFace() => id {0} not found. Aborting...", id), this);
			return null;
		}


		// An entry can compare equal to null once its object is destroyed; the copy branch below
		// then stores the new copy in its place.
		if(face == null && _extendedDebug.Logs)
			TPDebug.LogWarning(string.Format("GetFace() => id {0} found but the actual face value is NULL! Hopefully my awesome security workaround will trigger...", id), this);


		if(face != null)
			Debug.Log("Getting face " + face.name);

		if(face != null && IsFaceAvailable(id))
		{
			face.transform.parent = parent;

			face.transform.localPosition = Vector3.zero;
			face.transform.localScale = Vector3.one;

			// Each widget is told its parent changed, so NGUI takes up the new parent.
			UIWidget[] widgetsArray = face.GetComponents<UIWidget>();
			foreach(UIWidget widget in widgetsArray)
			{
				if(widget != null)
					widget.ParentHasChanged();
			}

			face.gameObject.SetActive(true);
		}
		else
		{
			if(_extendedDebug.Logs)
				TPDebug.Log("GetFace() => NOT AVAILABLE => Duplication", null);


			bool mustRestore = false;
			if(face == null)
			{
				if(_extendedDebug.Logs)
					TPDebug.LogWarning(string.Format("Awesome security workaround triggered!", id), this);
				mustRestore = true;
			}

			// The copy is loaded by id from the faces prefab folder, and it is named id so that
			// ReturnFace finds its entry.
			face = NGUITools.AddChild(parent.gameObject, Resources.Load(string.Format("{0}{1}", "Prefabs/Interface/Dialogs/Faces/", id)) as GameObject).GetComponent<DialogExpressionAnim>();
			face.name = id;

			if(mustRestore)
				_faces[id] = face;
		}

		return face;
	}

	/// <summary>
	/// If the stored face is out, the returned face is parked, and it becomes the stored entry when
	/// it is a copy. If the stored face is already parked, the returned face is destroyed. Unknown
	/// names are logged and left alone.
	/// </summary>
	public void ReturnFace(DialogExpressionAnim face)
	{
		if(face == null)
			return;


		Debug.Log("Returning face " + face.name);

		DialogExpressionAnim previousFace;
		if(!_faces.TryGetValue(face.name, out previousFace))
		{
			TPDebug.LogError(string.Format("ReturnFace() => id {0} not found. Aborting...", face.name), this);
			return;
		}


		face.UnPrepare();


		if(!IsFaceAvailable(face.name))
		{
			if(face != previousFace)
			{
				if(_extendedDebug.Logs)
					TPDebug.Log("ReturnFace() => Copy returned before original => Swap", null);
				_faces[face.name] = face;
			}



			face.transform.parent = _transform;

			face.transform.localPosition = Vector3.zero;
			face.transform.localScale = Vector3.one;
			
			UIWidget[] widgetsArray = face.GetComponents<UIWidget>();
			foreach(UIWidget widget in widgetsArray)
			{
				if(widget != null)
					widget.ParentHasChanged();
			}

			face.gameObject.SetActive(false);
		}
		else
		{
			if(_extendedDebug.Logs)
				TPDebug.Log("ReturnFace() => AVAILABLE => Destruction", null);

			Destroy(face.gameObject);
		}
	}
	#endregion
	
	#region Debug dev inputs.
	protected override void DebugInputs()
	{
		base.DebugInputs();
	}
	#endregion
}
