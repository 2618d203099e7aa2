using System.Collections.Generic;
using System.Security;
using UnityEngine;

public class TagPointsConfig : ConfigBase
{
    private Dictionary<string, TagPointElement> _tagPointElementList = new Dictionary<string, TagPointElement>();
    /// <summary>
    /// 构造函数
    /// </summary>
    public TagPointsConfig()
    {
    }
    /// <summary>
    /// 重写的加载方法
    /// </summary>
    /// <param name="element">xml的SecurityElement</param>
    /// <returns>成功为true,失败为false</returns>
    public override bool Load(SecurityElement element)
    {
        // A wrong root tag or a root with no children returns false before anything is added.
        // After that, Load returns true even if every child was skipped.
        if (element.Tag != "TagPoints")
        {
            return false;
        }
        if (element.Children == null)
        {
            return false;
        }

        foreach (SecurityElement childE in element.Children)
        {
            TagPointElement tagPointElement = null;
            // Children whose tag is not "TagPoint" are skipped rather than failing the load.
            if (!LoadTagPointElement(childE, out tagPointElement))
            {
                continue;
            }
            // Add throws on a duplicate key, so two TagPoint entries with the same TagPointName
            // abort the whole load with an exception. An entry with no TagPointName attribute is
            // skipped.
            if (tagPointElement._tagPointName == null)
            {
                continue;
            }
            _tagPointElementList.Add(tagPointElement._tagPointName, tagPointElement);
        }
        return true;
    }
    /// <summary>
    /// 通过挂点名称查找获取元素
    /// </summary>
    /// <param name="tagPointName">挂点名称</param>
    /// <param name="tagPointElement">返回挂点的元素</param>
    /// <returns></returns>
    public bool GetTagPointElement(string tagPointName,out TagPointElement tagPointElement)
    {
        if (_tagPointElementList.TryGetValue(tagPointName,out tagPointElement))
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// 加载的挂点元素的方法
    /// </summary>
    /// <param name="element">Xml的挂点元素项</param>
    /// <param name="tagPointElement">返回处理后的挂点配置元素</param>
    /// <returns>成功为true,失败为false</returns>
    private bool LoadTagPointElement(SecurityElement element, out TagPointElement tagPointElement)
    {
        // The element is created before the tag check, so the out parameter is non-null even when
        // this returns false. Callers must check the return value instead.
        tagPointElement = new TagPointElement();

        if (element.Tag != "TagPoint")
        {
            return false;
        }
        
        string tmp = element.Attribute("EffectName");
        // A missing attribute leaves the field at its default rather than an empty string, since
        // ParseStr only runs when the attribute exists.
        if (tmp!=null)
        {
            tagPointElement._effectName = StrParser.ParseStr(tmp, string.Empty);
        }
         
        tmp = element.Attribute("TagPointName");
        if (tmp != null)
        {
            tagPointElement._tagPointName = StrParser.ParseStr(tmp, string.Empty);
        }
        return true;
    }
}
