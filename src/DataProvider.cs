using System.Linq;
using System.Xml.Linq;
using UnityEngine;

/// <summary>
/// Values from the data files in Application.dataPath.
/// </summary>
public static class DataProvider {

    /// <summary>
    /// Misc.xml holds <entry key="...">value</entry> lines; the file is read on each call and a
    /// missing key throws.
    /// </summary>
    public static class Misc {

        public static string GetValue (string key) {
            return XDocument.Load(Application.dataPath + "/Misc.xml").Root.Elements("entry")
                .ToDictionary(e => (string)e.Attribute("key"), e => e.Value)[key];
        }
    }
}
