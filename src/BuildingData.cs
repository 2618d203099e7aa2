/// <summary>
/// A building of the port, from the port building table: its kind, names, icons, what it needs
/// (flourish, defence, camp), its model and what it does (function, buff).
/// </summary>
public class BuildingData
{
	public int ID = 0;
	public int LogicID = 0;
	public EBuildingType Type;
	public int NameID = 0;
	public string Name = string.Empty;
	public int NPCNameID = 0;
	public string NPCName = string.Empty;
	public string BuildIcon = string.Empty;
	public string NPCIcon = string.Empty;
	public int FlourishRequire = 0;
	public int DefenseRequire = 0;
	public int CampRequire = 0;
	public string ModelName = string.Empty;
	public string TextureName = string.Empty;
	public string EffectName = string.Empty;
	public int FunctionID = 0;
	public int BuffID = 0;
}
