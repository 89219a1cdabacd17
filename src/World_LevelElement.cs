/*
 * Records one placed level element: its identifier, optional runway number, local position and
 * Euler angles, resource path and flags, all set once through the constructor.
 */
using UnityEngine;
using System.Xml.Serialization;

public class World_LevelElement
{
    public string ident;
    public bool reverse;
    public int runway;
    public Vector3 localPosition;
    public Vector3 localEuler;
    public string resourcePath;
    public bool noAntiZFighting;
    public bool isPermanentElement;
    public string id;

    /// <summary>
    /// Only ident, reverse, position, angle and path are required; the rest default to false, zero
    /// or null.
    /// </summary>
    public World_LevelElement(string _ident, bool _reverse, Vector3 _position, Vector3 _angle, string pathName, bool _noAntiZFighting = false, int _runway = 0, bool _isPermanentElement = false, string _id = null )
    {
        ident = _ident;
        reverse = _reverse;
        localPosition = _position;
        localEuler = _angle;
        resourcePath = pathName;
        noAntiZFighting = _noAntiZFighting;
        runway = _runway;
        isPermanentElement = _isPermanentElement;
        id = _id;
    }
}
