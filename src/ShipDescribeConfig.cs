/*
 * Loads an Items element into a map from integer ID to its Type string, and answers lookups by ID
 * with an empty string for unknown IDs.
 */
using System;
using System.Collections.Generic;
using System.Security;

/// <summary>
/// 战舰描述配置
/// </summary>
public class ShipDescribeConfig:ConfigBase
{
	protected Dictionary<int,ShipDescStruct> _wordDictionary = new Dictionary<int,ShipDescStruct>();
	public ShipDescribeConfig () : base()
	{
	}

	public override bool Load (SecurityElement element)
	{
		if(element.Tag != "Items")
			return false;
		if(element.Children != null)
		{
			foreach(SecurityElement e in element.Children)
			{
				ShipDescStruct struc = new ShipDescStruct();
				struc._ID = StrParser.ParseDecInt(StrParser.ParseStr(e.Attribute("Item_ID")),0);
				struc._type = StrParser.ParseStr(e.Attribute("Type"));
				// Dictionary.Add throws ArgumentException on a repeated key, so each Item_ID must
				// be unique within the element.
				_wordDictionary.Add(struc._ID,struc);
			}
		}
		else
		{
			// An Items element with no children counts as a failed load even though the tag
			// matched.
			return false;
		}
		return true;
	}
	
	/// <summary>
	/// 根据ID获得描述内容
	/// </summary>
	public string GetWordByID(int _ID)
	{
		string str = string.Empty;
		if(!_wordDictionary.ContainsKey(_ID))
		{
			return str;
		}

		ShipDescStruct struc = _wordDictionary[_ID];
		str = struc._type;
		return str;
	}

	
	public class ShipDescStruct
	{
		public int _ID;
		public string _type;
	}
}
