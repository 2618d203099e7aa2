using System;
using System.Collections;
using System.Collections.Generic;
using System.Security;
using System.Xml;
using UnityEngine;

/// <summary>
/// Holds the game's data tables and text tables. A component of the start object: on Start it
/// reads every table's XML file from Resources/Config, one table a frame, and reports each step
/// on the "loading" events (name, phase, progress, init_ok) for the loading screen. A table asked
/// for before its turn (or one kept for later, see below) is read at once on the first request.
/// </summary>
public class DataTableManager : MonoBehaviour
{
	/// <summary>
	/// One table: its class and the Resources path of its XML file.
	/// </summary>
	private class TableEntry
	{
		public Type ConfigType;
		public string Path;
		// The task table reads the player's camp while it loads, so it is read on its first
		// request, after the player's data has arrived, and not at start.
		public bool LoadOnRequest;

		public TableEntry(Type configType, string path, bool loadOnRequest)
		{
			ConfigType = configType;
			Path = path;
			LoadOnRequest = loadOnRequest;
		}
	}

	public const string WORD_TABLE_PATH = "Config/Words";
	public const string ERROR_CODE_TABLE_PATH = "Config/ErrorCodes";
	public const string ITEM_TEXT_TABLE_PATH = "Config/ItemWords";

	private static readonly TableEntry[] TableEntries =
	{
		new TableEntry(typeof(WordConfig), WORD_TABLE_PATH, false),
		new TableEntry(typeof(ItemConfig), "Config/Items", false),
		new TableEntry(typeof(ItemStrengthenConfig), "Config/ItemStrengthen", false),
		new TableEntry(typeof(SeaAreaConfig), "Config/SeaAreas", false),
		new TableEntry(typeof(MapRouteConfig), "Config/MapRoutes", false),
		new TableEntry(typeof(PortsBuildingConfig), "Config/PortsBuildings", false),
		new TableEntry(typeof(NPCFleetConfig), "Config/NPCFleets", false),
		new TableEntry(typeof(NPCFleetWarshipConfig), "Config/NPCFleetWarships", false),
		new TableEntry(typeof(NPCWarshipConfig), "Config/NPCWarships", false),
		new TableEntry(typeof(WarshipConfig), "Config/Warships", false),
		new TableEntry(typeof(ShipDescribeConfig), "Config/ShipDescribe", false),
		new TableEntry(typeof(GeneralConfig), "Config/Generals", false),
		new TableEntry(typeof(RankConfig), "Config/Ranks", false),
		new TableEntry(typeof(SkillConfig), "Config/Skills", false),
		new TableEntry(typeof(SkillEffectConfig), "Config/SkillEffects", false),
		new TableEntry(typeof(BuffConfig), "Config/Buffs", false),
		new TableEntry(typeof(TechnologyConfig), "Config/Technologies", false),
		new TableEntry(typeof(CopyConfig), "Config/Copies", false),
		new TableEntry(typeof(CopyMonsterConfig), "Config/CopyMonsters", false),
		new TableEntry(typeof(FallItemConfig), "Config/FallItems", false),
		new TableEntry(typeof(FallCopyConfig), "Config/FallCopies", false),
		new TableEntry(typeof(CardCompoundConfig), "Config/CardCompound", false),
		new TableEntry(typeof(BlueprintConfig), "Config/Blueprints", false),
		new TableEntry(typeof(ArmySoulConfig), "Config/ArmySouls", false),
		new TableEntry(typeof(BoxConvertKeyConfig), "Config/BoxConvertKeys", false),
		new TableEntry(typeof(HighlightConfig), "Config/Highlights", false),
		new TableEntry(typeof(SoundEffectConfig), "Config/SoundEffects", false),
		new TableEntry(typeof(TagPointsConfig), "Config/TagPoints", false),
		new TableEntry(typeof(NewPalyerTeachConfig), "Config/NewPlayerTeach", false),
		new TableEntry(typeof(TaskDailyConfig), "Config/TaskDaily", false),
		new TableEntry(typeof(TaskDialogConfig), "Config/TaskDialogs", false),
		new TableEntry(typeof(TaskTalksIDConfig), "Config/TaskTalksID", false),
		new TableEntry(typeof(TaskConfig), "Config/Tasks", true),
	};

	private Dictionary<Type, ConfigBase> _mConfigList = new Dictionary<Type, ConfigBase>();
	private WordConfig _mErrorCodeConfig = null;
	private WordConfig _mItemTextConfig = null;
	private int _mCurrentLanguage = 0;
	private LoadingInfoPublisher _mPublisher = new LoadingInfoPublisher();

	/// <summary>
	/// The text language the tables were read in (the values of GUIMainTank.ELanguageType: 0 CN,
	/// 1 EN, 2 JP), taken from Starter.Language.
	/// </summary>
	public int MCurrentLanguage
	{
		get { return _mCurrentLanguage; }
	}

	void Awake()
	{
		_mCurrentLanguage = Starter.Language;
	}

	void Start()
	{
		StartCoroutine(LoadAllTables());
	}

	private IEnumerator LoadAllTables()
	{
		List<TableEntry> entries = new List<TableEntry>();
		foreach (TableEntry entry in TableEntries)
		{
			if (!entry.LoadOnRequest)
			{
				entries.Add(entry);
			}
		}
		// The two extra text tables count as phases too.
		int total = entries.Count + 2;
		int current = 0;

		foreach (TableEntry entry in entries)
		{
			current++;
			_mPublisher.NotifyLoadingName(entry.Path);
			_mPublisher.NotifyPhase(current, total);
			if (!_mConfigList.ContainsKey(entry.ConfigType))
			{
				LoadTable(entry);
			}
			_mPublisher.NotifyProgress((float)current / total);
			yield return null;
		}

		current++;
		_mPublisher.NotifyLoadingName(ERROR_CODE_TABLE_PATH);
		_mPublisher.NotifyPhase(current, total);
		GetErrorCodeConfig();
		_mPublisher.NotifyProgress((float)current / total);
		yield return null;

		current++;
		_mPublisher.NotifyLoadingName(ITEM_TEXT_TABLE_PATH);
		_mPublisher.NotifyPhase(current, total);
		GetItemTextConfig();
		_mPublisher.NotifyProgress((float)current / total);
		yield return null;

		_mPublisher.NotifyInitOk();
	}

	/// <summary>
	/// The table of that class, read now if it has not been read yet. Null for a class that has no
	/// table file.
	/// </summary>
	public T GetConfig<T>() where T : ConfigBase
	{
		ConfigBase config;
		if (_mConfigList.TryGetValue(typeof(T), out config))
		{
			return config as T;
		}
		foreach (TableEntry entry in TableEntries)
		{
			if (entry.ConfigType == typeof(T))
			{
				return LoadTable(entry) as T;
			}
		}
		Debug.LogError("DataTableManager: no table for " + typeof(T).Name);
		return null;
	}

	/// <summary>
	/// The text of the word table with that ID, in the current language; empty when the ID is not
	/// in the table.
	/// </summary>
	/// <summary>
	/// The word text of an id written as a number.
	/// </summary>
	public string GetWordText(string id)
	{
		return GetWordText(int.Parse(id));
	}

	public string GetWordText(int id)
	{
		string text;
		GetConfig<WordConfig>().GetWordText(id, out text);
		return text;
	}

	/// <summary>
	/// The word text used as a format, filled with the given values.
	/// </summary>
	public string GetWordText(int id, params string[] args)
	{
		string text = GetWordText(id);
		if (args == null || args.Length == 0)
		{
			return text;
		}
		return string.Format(text, args);
	}

	/// <summary>
	/// The text for a server error code (Config/ErrorCodes, keyed by the code); empty when the
	/// code is not in the table.
	/// </summary>
	public string GetErrorCodeText(int errorCode)
	{
		string text;
		if (!GetErrorCodeConfig().GetWordText(errorCode, out text))
		{
			Debug.LogWarning("DataTableManager: no text for error code " + errorCode);
		}
		return text;
	}

	/// <summary>
	/// An item's name text by its name ID (Config/ItemWords); empty when the ID is not in the
	/// table.
	/// </summary>
	public string GetItemText(int nameId)
	{
		string text;
		GetItemTextConfig().GetWordText(nameId, out text);
		return text;
	}

	private WordConfig GetErrorCodeConfig()
	{
		if (_mErrorCodeConfig == null)
		{
			_mErrorCodeConfig = new WordConfig();
			LoadFile(_mErrorCodeConfig, ERROR_CODE_TABLE_PATH);
		}
		return _mErrorCodeConfig;
	}

	private WordConfig GetItemTextConfig()
	{
		if (_mItemTextConfig == null)
		{
			_mItemTextConfig = new WordConfig();
			LoadFile(_mItemTextConfig, ITEM_TEXT_TABLE_PATH);
		}
		return _mItemTextConfig;
	}

	/// <summary>
	/// Creates the table, registers it before reading (so that a table whose rows look up another
	/// table, or itself, finds it) and reads its file. A table whose file is missing or refused
	/// stays registered, empty.
	/// </summary>
	private ConfigBase LoadTable(TableEntry entry)
	{
		ConfigBase config = (ConfigBase)Activator.CreateInstance(entry.ConfigType);
		_mConfigList[entry.ConfigType] = config;
		LoadFile(config, entry.Path);
		return config;
	}

	private bool LoadFile(ConfigBase config, string path)
	{
		TextAsset asset = Resources.Load(path) as TextAsset;
		if (asset == null)
		{
			Debug.LogError("DataTableManager: no table file " + path);
			return false;
		}
		SecurityElement root;
		try
		{
			root = ParseXml(asset.text);
		}
		catch (XmlException e)
		{
			Debug.LogError("DataTableManager: bad XML in " + path + ": " + e.Message);
			return false;
		}
		if (!config.Load(root))
		{
			Debug.LogWarning("DataTableManager: " + path + " was not accepted by " + config.GetType().Name);
			return false;
		}
		return true;
	}

	/// <summary>
	/// The XML text as a SecurityElement tree: elements with their attributes and children;
	/// comments, declarations and text between elements are dropped.
	/// </summary>
	private static SecurityElement ParseXml(string xml)
	{
		XmlDocument document = new XmlDocument();
		document.LoadXml(xml);
		return ToSecurityElement(document.DocumentElement);
	}

	private static SecurityElement ToSecurityElement(XmlElement xmlElement)
	{
		SecurityElement element = new SecurityElement(xmlElement.Name);
		foreach (XmlAttribute attribute in xmlElement.Attributes)
		{
			// SecurityElement keeps attribute values escaped and Attribute() unescapes them.
			element.AddAttribute(attribute.Name, SecurityElement.Escape(attribute.Value));
		}
		foreach (XmlNode node in xmlElement.ChildNodes)
		{
			XmlElement childElement = node as XmlElement;
			if (childElement != null)
			{
				element.AddChild(ToSecurityElement(childElement));
			}
		}
		return element;
	}
}
