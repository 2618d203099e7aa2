/*
 * Unsorted list of nodes that is ordered only when First is called.
 */
using UnityEngine;
using System.Collections.Generic;
public class PriorityQueue
{
    public PriorityQueue()
    { }
	List<Node> nodes = new List<Node>();

	public int Length
	{
		get{ return nodes.Count; }
	}

	public bool Contains(Node node)
	{
		return nodes.Contains(node);
	}

	/// <summary>
	/// Sorts the whole list by F on each call and returns the lowest node without removing it;
	/// returns null when the list is empty.
	/// </summary>
	public Node First()
	{
		if(nodes.Count > 0)
		{
			nodes.Sort();
            return nodes[0];
		}
		return null;
	}

	public void Push(Node node)
	{
		nodes.Add(node);
	}

	public void Remove(Node node)
	{
		nodes.Remove(node);
	}
}
