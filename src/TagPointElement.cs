/*
 * Holds the name of a tag point and the effect name paired with it.
 */
using System.Xml.Serialization;
public class TagPointElement
{
	public string _tagPointName;		//绑定点名称
	public string _effectName;			//特效名称
}
