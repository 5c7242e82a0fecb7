/*
 * Marks a GameObject as a game entity: on wake an empty Id takes the object's name, and a Default
 * layer becomes the entity layer.
 */
using UnityEngine;

public class TPEntity : TPBehavior
{
	#region Properties
	public string Id;
	#endregion

	protected override void Awake()
	{
		base.Awake();
		
		if(Id == string.Empty)
			Id = this.name;
		
		if(gameObject.layer == Constants.__LAYER_DEFAULT)
			gameObject.layer = Constants.__LAYER_ENTITY;
		
		// The children's colliders get the entity layer too, even when the entity itself sits on a
		// non-default layer.
		this.RegisterSubComponents<TPSubCollider>();
		this.DoToAllSubComponents((TPSubCollider sc) => {
			sc.gameObject.layer = Constants.__LAYER_ENTITY;
		});
	}

	protected override void Start()
	{
		base.Start();
	}

	public override void Init()
	{
		base.Init();
	}

	protected override void Update()
	{
		base.Update();
	}
}
