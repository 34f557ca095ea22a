using UnityEngine;
using System.Collections.Generic;
using System.Xml.Linq;

/// <summary>
/// Strings of the current language from Languages/LANGUAGE.xml in Application.dataPath: lines of
/// <entry key="..." [size="..."]>text</entry>, where size overrides the label's size for that text.
/// </summary>
public class Languages : MonoBehaviour {

    private static Languages instance;

    public string language = "English";

    private Dictionary<string, XElement> entries = new Dictionary<string, XElement>();

    public static Languages Instance {
        get {
            return instance;
        }
    }

    private void Awake () {
        if (instance == null) {
            instance = this;
        } else {
            Debug.LogWarning("Only one instance of Languages is acceptable!");
        }

        foreach (XElement entry in XDocument.Load(Application.dataPath + "/Languages/" + language + ".xml").Root.Elements("entry")) {
            entries[(string)entry.Attribute("key")] = entry;
        }
    }

    private void OnDestroy () {
        instance = null;
    }

    public string GetLocalizedValue (string key) {
        XElement entry;
        if (!entries.TryGetValue(key, out entry)) {
            Debug.LogWarning("No localized value for key: " + key);
            return key;
        }
        return entry.Value;
    }

    /// <summary>
    /// A label is sized by its scale, so size sets the scale; an entry without it leaves the label
    /// as it is.
    /// </summary>
    public void ApplyProperties (UILabel label, string key) {
        XElement entry;
        if (entries.TryGetValue(key, out entry) && entry.Attribute("size") != null) {
            int size = int.Parse((string)entry.Attribute("size"));
            label.transform.localScale = new Vector3(size, size, 1);
        }
    }

    public void SimpleLocalization (UILabel label, string key) {
        ApplyProperties(label, key);
        label.text = GetLocalizedValue(key);
    }
}
