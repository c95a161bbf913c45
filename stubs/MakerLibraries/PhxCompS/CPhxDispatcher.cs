// Stand-in for the maker's PhxCompS.CPhxDispatcher, which hands legacy requests to the engine's objects: the objects
// are those that the object list file (PHXObjects.xml, shipped beside this stand-in) names.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace PhxCompS
{
  public class CPhxDispatcher
  {
    private HashSet<string> objects = new HashSet<string>();

    public bool EnableNetworkStatistics { get; set; }

    /// <summary>Reads the object list; the path is a Windows one, whose separators become this platform's.</summary>
    public void Load(string xmlPath)
    {
      objects = new HashSet<string>(XDocument.Load(xmlPath.Replace('\\', Path.DirectorySeparatorChar)).Root
        .Elements("Object").Select(o => (string)o.Attribute("Name")), StringComparer.OrdinalIgnoreCase);
    }

    /// <summary>Whether the engine has an object of this name.</summary>
    internal bool HasObject(string name) => objects.Contains(name);
  }
}
