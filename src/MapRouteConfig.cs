/*
 * Builds the list of sea routes between ports from a "lines" element and answers route lookups by
 * source and destination port ID. Route.Load parses each "line", turning port names into IDs with
 * ConvertPortNameToID and resolving control points to map positions. Load then also stores a
 * reversed copy, so every line can be travelled both ways. Port positions come from the global
 * SeaAreaConfig while routes are being read, so they are fixed at load time rather than looked up
 * per query.
 */
using System;
using System.Collections.Generic;
using System.Security;
using System.Security.Permissions;
using UnityEngine;

public class MapRouteConfig : ConfigBase
{
    /// <summary>
    /// Forward and reverse routes in file order. Each line adds two entries, forward first and then
    /// its reverse.
    /// </summary>
    protected List<Route> _routes = new List<Route>();

    #region override functions

    public MapRouteConfig()
    {

    }
    public override bool Load(SecurityElement element)
    {
        // Returns false for a wrong root tag or a root without children; children not tagged
        // "line" are skipped.
        if (element.Tag != "lines")
        {
            return false;
        }

        if (element.Children != null)
        {
            foreach (SecurityElement child in element.Children)
            {
                if (child.Tag == "line")
                {
                    Route route = Route.Load(child);
                    _routes.Add(route);
                    // add reverse route to list 
                    Route rrouter = new Route();
                    rrouter.SrcPortName = route.DestPortName;
                    rrouter.DestPortName = route.SrcPortName;
                    rrouter.SrcPortId = route.DestPortId;
                    rrouter.DestPortId = route.SrcPortId;
                    for (int i = route.controlPoints.Count - 1; i >= 0; --i)
                    {
                        rrouter.controlPoints.Add(route.controlPoints[i]);
                    }
                    _routes.Add(rrouter);
                }
            }
            return true;
        }
        return false;
    }
    #endregion
    
    /// <summary>
    /// Returns the live list, so any change a caller makes alters what GetMapRouteByPortId
    /// searches.
    /// </summary>
    public List<Route> GetRouteList()
    {
        return _routes;
    }

    /// <summary>
    /// Linear scan that returns the first match, or null when nothing matches. If two lines share
    /// the same source and destination, the one earlier in the file wins. Unknown port names all
    /// map to ID 0, so routes using them can match a lookup for 0.
    /// </summary>
    public Route GetMapRouteByPortId(int srcPortId, int dstPortId)
    {
        foreach (Route route in _routes)
        {
            if (route.SrcPortId == srcPortId && route.DestPortId == dstPortId)
            {
                return route;
            }
        }
        return null;
    }

    /// <summary>
    /// Any name not listed, including null or an empty string, returns 0.
    /// </summary>
    public static int ConvertPortNameToID(string name)
    {
        if (name == "TopRook")
            return 1600000003;
        else if (name == "Dunkirk")
            return 1600000009;
        else if (name == "Kiev")
            return 1600000011;
        else if (name == "Stalingrad")
            return 1600000012;
        else if (name == "Alamein")
            return 1600000010;
        else if (name == "Rust")
            return 1600000008;
        else if (name == "Moscow")
            return 1600000004;
        else if (name == "Koblenz")
            return 1600000006;
        else if (name == "Paris")
            return 1600000002;
        else if (name == "Brussels")
            return 1600000001;
        else if (name == "Berlin")
            return 1600000005;
        else if (name == "Minsk")
            return 1600000013;
        else if (name == "Kursk")
            return 1600000014;
        else if (name == "Warsaw")
            return 1600000007;
        else if (name == "E1")
            return 1610000001;
        else if (name == "E2")
            return 1610000002;
        else if (name == "E3")
            return 1610000003;
        else if (name == "E4")
            return 1610000004;
        else if (name == "E5")
            return 1610000005;
        else if (name == "E6")
            return 1610000006;
        else if (name == "p1")
            return 1;
        else if (name == "p2")
            return 2;
        else if (name == "p3")
            return 3;
        return 0;
    }

    /// <summary>
    /// Inverse of ConvertPortNameToID for the named ports. The IDs 1, 2 and 3 that p1, p2 and p3
    /// map to have no entry here, so they return null like any unknown ID.
    /// </summary>
    public static string ConvertPortIDToName(int id)
    {
        if (id == 1600000003)
            return "TopRook";
        else if (id == 1600000009)
            return "Dunkirk";
        else if (id == 1600000011)
            return "Kiev";
        else if (id == 1600000012)
            return "Stalingrad";
        else if (id == 1600000010)
            return "Alamein";
        else if (id == 1600000008)
            return "Rust";
        else if (id == 1600000004)
            return "Moscow";
        else if (id == 1600000006)
            return "Koblenz";
        else if (id == 1600000002)
            return "Paris";
        else if (id == 1600000001)
            return "Brussels";
        else if (id == 1600000005)
            return "Berlin";
        else if (id == 1600000013)
            return "Minsk";
        else if (id == 1600000014)
            return "Kursk";
        else if (id == 1600000007)
            return "Warsaw";
        else if (id == 1610000001)
            return "E1";
        else if (id == 1610000002)
            return "E2";
        else if (id == 1610000003)
            return "E3";
        else if (id == 1610000004)
            return "E4";
        else if (id == 1610000005)
            return "E5";
        else if (id == 1610000006)
            return "E6";

        return null;
    }

    public class Route
    {
        public List<Vector2> controlPoints = new List<Vector2>();

        public Route()
        {

        }

        public string SrcPortName { get; set; }
        public string DestPortName { get; set; }
        public int SrcPortId { get; set; }
        public int DestPortId { get; set; }

        /// <summary>
        /// Returns Vector2.zero when SeaAreaConfig has no entry for the port. Otherwise it parses
        /// that port's PortPosition text into a vector.
        /// </summary>
        static Vector2 GetPositionByPortID(int portID)
        {
            SeaAreaConfig seaAreaConfig = Singleton<Globals>.Instance.MDataTableManager.GetConfig<SeaAreaConfig>();
            Vector2 v = new Vector2();
            SeaAreaConfig.SeaAreaObject seaAreaObject;
            seaAreaConfig.GetSeaAreaElement(portID, out seaAreaObject);
            if (seaAreaObject == null)
                return Vector2.zero;
            v = StrParser.ParseVec2(seaAreaObject.PortPosition);
            return v;
        }
        

        public static Route Load(SecurityElement element)
        {
            Route route = new Route();

            // A missing src or dest attribute becomes an empty name, which ConvertPortNameToID
            // maps to port ID 0.
            route.SrcPortName = StrParser.ParseStr(element.Attribute("src"), string.Empty);
            route.DestPortName = StrParser.ParseStr(element.Attribute("dest"), string.Empty);
            route.SrcPortId = MapRouteConfig.ConvertPortNameToID(route.SrcPortName);
            route.DestPortId = MapRouteConfig.ConvertPortNameToID(route.DestPortName);

            foreach (SecurityElement el in element.Children)
            {
                string id = el.Attribute("id");
                if (string.IsNullOrEmpty(id))
                    continue;
                // Control point ids are handled in three ways. A missing or empty id, or one that
                // parses to -1 (the default passed here), is skipped. A value below -1 marks a
                // free point read from x and y, each defaulting to 0. A value of 0 or above is a
                // port ID whose position is looked up. Example: id -2 with x="10" and y="5" adds
                // (10, 5).
                int portId = StrParser.ParseDecInt(id, -1);
                if (portId == -1)
                    continue;
                Vector2 v = new Vector2();
                if (portId < -1)
                {
                    v.x = StrParser.ParseFloat(el.Attribute("x"), 0f);
                    v.y = StrParser.ParseFloat(el.Attribute("y"), 0f);
                    
                }
                else
                {
                    v = GetPositionByPortID(portId);
                }
                // Points keep document order; Load reverses them for the return route.
                route.controlPoints.Add(v);
            }
            return route;
        }
    }

}
