using System.Collections.Generic;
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
            foreach (XElement entry in XDocument.Load(Application.dataPath + "/Misc.xml").Root.Elements("entry")) {
                if ((string)entry.Attribute("key") == key) {
                    return entry.Value;
                }
            }
            throw new KeyNotFoundException(key);
        }
    }
}
