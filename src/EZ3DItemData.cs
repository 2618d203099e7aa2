/*
 * A plain class that holds no data; its constructor does nothing.
 */
using UnityEngine;

public class EZ3DItemData
{
	public EZ3DItemData()
		: base()
	{

	}

}
