/*
 * An asset holding a list of strings, created from the editor's Create menu.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Xml.Serialization;

[CreateAssetMenu(fileName = "NewText", menuName = "text")]
public class text : ScriptableObject {
    public List<string> words;
}
