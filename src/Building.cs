using UnityEngine;

/// <summary>
/// A building standing in the port scene. Its object is named by the building's logic ID (the
/// tutorial and the tips find it by that name): the scene's own object of that name when there is
/// one, otherwise one made from the building's model. The object carries a BuildingProperty with
/// the building's data.
/// </summary>
public class Building
{
	private BuildingData _mProperty;
	private GameObject _mU3DGameObject;
	private bool _mCreatedObject;
	private EZ3DSimipleText _mNameLabel;

	public Building(BuildingData data)
	{
		_mProperty = data;
	}

	public BuildingData Property
	{
		get { return _mProperty; }
	}

	/// <summary>
	/// The building's ID among the port's buildings (its logic ID).
	/// </summary>
	public int InstanceID
	{
		get { return null != _mProperty ? _mProperty.LogicID : 0; }
	}

	public GameObject U3DGameObject
	{
		get { return _mU3DGameObject; }
	}

	/// <summary>
	/// A building the port makes stands at its place with a collider that catches the player's
	/// taps.
	/// </summary>
	public void Initialize(Vector3 place)
	{
		Initialize();
		if (_mCreatedObject)
		{
			_mU3DGameObject.transform.position = place;
			if (null == _mU3DGameObject.GetComponent<Collider>())
				_mU3DGameObject.AddComponent<BoxCollider>().size = new Vector3(40f, 20f, 40f);
		}
	}

	public void Initialize()
	{
		if (null == _mProperty)
		{
			return;
		}
		string objectName = _mProperty.LogicID.ToString();
		_mU3DGameObject = GameObject.Find(objectName);
		_mCreatedObject = false;
		if (null == _mU3DGameObject)
		{
			Object prefab = string.IsNullOrEmpty(_mProperty.ModelName) ? null : Resources.Load(_mProperty.ModelName);
			_mU3DGameObject = null != prefab ? Object.Instantiate(prefab) as GameObject : new GameObject();
			_mU3DGameObject.name = objectName;
			_mCreatedObject = true;
		}

		BuildingProperty property = _mU3DGameObject.GetComponent<BuildingProperty>();
		if (null == property)
		{
			property = _mU3DGameObject.AddComponent<BuildingProperty>();
		}
		property.ID = _mProperty.ID;
		property.LogicID = _mProperty.LogicID;
		property.Type = _mProperty.Type;
		property.Name = _mProperty.Name;
		property.NpcName = _mProperty.NPCName;
		property.NpcIcon = _mProperty.NPCIcon;
		property.FlourishRequire = _mProperty.FlourishRequire;
		property.DefenseRequire = _mProperty.DefenseRequire;
		property.CampRequire = _mProperty.CampRequire;
		property.ModelName = _mProperty.ModelName;
		property.TextureName = _mProperty.TextureName;
		property.ParticleName = _mProperty.EffectName;
		property.FunctionID = _mProperty.FunctionID;
		property.BuffID = _mProperty.BuffID;

		// The building's name label over it, under the 3D item root by the same name (the tips
		// take their title from it).
		EZ3DItemManager itemManager = Singleton<Globals>.Instance.M3DItemManager;
		if (null != itemManager && null != itemManager.EZ3DItemParent)
		{
			GameObject labelObject = new GameObject(objectName);
			labelObject.transform.parent = itemManager.EZ3DItemParent;
			_mNameLabel = labelObject.AddComponent<EZ3DSimipleText>();
			_mNameLabel.TextLabel = labelObject.AddComponent<SpriteText>();
			_mNameLabel.SetText(_mProperty.Name);
		}
	}

	/// <summary>
	/// Destroys the object the building made and its name label at once (the next port's buildings
	/// of the same names look for their objects in the same frame); a scene object stays in its scene.
	/// </summary>
	public void Release()
	{
		if (null != _mU3DGameObject && _mCreatedObject)
		{
			Object.DestroyImmediate(_mU3DGameObject);
		}
		if (null != _mNameLabel)
		{
			Object.DestroyImmediate(_mNameLabel.gameObject);
		}
		_mNameLabel = null;
		_mU3DGameObject = null;
		_mCreatedObject = false;
	}
}
