/*
 * Weighted directed graph with Dijkstra shortest paths. Location is a node identified by an
 * integer, Connection is a one-way edge from A to B with an integer weight, and Route holds the
 * best cost and edge list found for one destination. RouteEngine holds the node and edge lists,
 * which callers fill before calling CalculateMinCost. Nodes are compared by reference, so edges
 * must point at the same Location objects stored in Locations.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Connection
{
	private Location _a;
	private Location _b;
	private int _weight;
	private bool selected;

	
	public Connection(Location a,Location b,int weight)
	{
		_a = a;
		_b = b;
		_weight = weight;
	}
	
	public bool Selected
	{
		get{return selected;}
		set{selected = value;}
	}

	public Location B
	{
		get { return _b; }
		set { _b = value; }
	}

	public Location A
	{
		get { return _a; }
		set { _a = value; }
	}

	public int Weight
	{
		get { return _weight; }
		set { _weight = value; }
	}

}








public class Location
{
	//位置ID
	private int _identifier;

	public Location()
	{}
	public Location(int id)
	{
		_identifier = id;
	}
	//位置ID
	public int Identifier
	{
		get { return _identifier; }
		set { _identifier = value; }
	}

	public override string ToString()
	{
		return _identifier.ToString();
	}
	
}
public class Route
{
	//起点到目的点的花费
	private int _cost;
	//每个机连接对象
	private List<Connection> _connections;
	
	private int _identifier;
	
	/// <summary>
	/// Cost starts at int.MaxValue, which CalculateMinCost treats as unreachable.
	/// </summary>
	public Route(int _identifier)
	{
		this._cost = int.MaxValue;
		this._connections = new List<Connection>();
		this._identifier = _identifier;
	}
	
	public List<Connection> Connections
	{
		get { return _connections; }
		set { _connections = value; }
	}

	public int Cost
	{
		get { return _cost; }
		set { _cost = value; }
	}


	
	public override string ToString()
	{
		return "Id:" + _identifier.ToString() + " Cost:" + Cost;
	}
}
public class RouteEngine
{
	//连接关系
	private List<Connection> _connections;

	//位置列表
	private List<Location> _locations;
	
	public RouteEngine()
	{
		_connections = new List<Connection>();
		_locations = new List<Location>();
		
	}
	//位置列表
	public List<Location> Locations
	{
		get { return _locations; }
		set { _locations = value; }
	}

	//连接关系
	public List<Connection> Connections
	{
		get { return _connections; }
		set { _connections = value; }
	}
	//根据位置Id查找位置对象

	public Location FindLocationById(int id)
	{
		// Linear scan returning the first match, or null when no location has that ID.
		for (int i = 0; i < this._locations.Count; i++)
		{
			if (this._locations[i].Identifier == id)
				return this._locations[i];

		}
		return null;
	}
	//计算最短路径：使用Dijkstra（迪杰斯特拉）算法
	    public Dictionary<Location, Route> CalculateMinCost(Location _startLocation)
    {

		//花费字典，该字典中的值将被更改【用于输出】
        Dictionary<Location, Route> finalPaths = new Dictionary<Location, Route>();
        //已访问的结点
        List<Location> visitedLocations = new List<Location>();
		Debug.Log("location count:" + _locations.Count);
		foreach (Location location in _locations)
		{
			// Add throws if the same Location object appears twice in the list, and the start
			// location must be in the list or the next line throws.
			finalPaths.Add(location, new Route(location.Identifier));
		}
        //起始结点到本身的花费为0
        finalPaths[_startLocation].Cost = 0;

        // Each pass re-sorts all entries by cost, picks the cheapest unvisited node, relaxes its
        // outgoing edges and marks it visited; the loop ends once all nodes are visited.
        while (visitedLocations.Count != _locations.Count)
        {
            List<KeyValuePair<Location, Route>> sortedArray = new List<KeyValuePair<Location, Route>>();
			foreach(KeyValuePair<Location,Route> kvp in finalPaths)
			{
				sortedArray.Add(kvp);		
			}
            sortedArray.Sort(delegate(KeyValuePair<Location, Route> firstPair,
                 KeyValuePair<Location, Route> nextPair)
            {	
                return firstPair.Value.Cost.CompareTo(nextPair.Value.Cost);
            }
        );
			
			List<Location> sortedLocations = new List<Location>();
			foreach (KeyValuePair<Location,Route> kvp in sortedArray)
			{
				sortedLocations.Add (kvp.Key);
			}
			
           	//找出还未被访问过的花费最小的结点
            Location tempLocation = null;
            foreach (Location location in sortedLocations)
            {
                if (!visitedLocations.Contains(location))
                {
                    // If the cheapest unvisited node is unreachable, all remaining nodes are too,
                    // so the results return early with those costs left at int.MaxValue.
                    if (finalPaths[location].Cost == int.MaxValue)
                    {
                        return finalPaths;
                    }
                    tempLocation = location;
                    break;
                }
            }
           //以当前访问节点为出发点的连接数组
			List<Connection> newConnections = new List<Connection>();
			foreach (Connection connection in _connections)
			{
				if (connection.A == tempLocation)
					newConnections.Add(connection);
			}
			foreach (Connection item in newConnections)
			{
				//判断当新结点加入后，花费是否会更少
				if (finalPaths[item.B].Cost > (item.Weight + finalPaths[item.A].Cost))
				{
					finalPaths[item.B].Connections = finalPaths[item.A].Connections.ToList();
					finalPaths[item.B].Connections.Add(item);
					finalPaths[item.B].Cost = item.Weight + finalPaths[item.A].Cost;
				}
				
			}
			visitedLocations.Add(tempLocation);
        }

        return finalPaths;
    }
	
}
