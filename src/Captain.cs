/*
 * Defines a captain entity whose Initialize, Release and Update methods have empty bodies.
 */
using UnityEngine;
using ProtoBuf;

//船长实体
public class Captain
{
    #region
    public void Initialize()
    {
		
    }
	
    public void Release()
    {
		
    }
	
    public void Update()
    {
		
    }
    #endregion
}
