/*
 * Maps TextMeshPro material names to a small numeric ID, swaps the Unity font of every UI Text and
 * TextMesh at once, and defines serializable records that group text components by font. FontData
 * keeps parallel lists of texts and their sizes. FontProData and FontPro3DData wrap each
 * TextMeshPro component in a record that snapshots its size, color, material and material ID when
 * it is added.
 */
using UnityEngine;
using TMPro;
using System.Collections.Generic;
using UnityEngine.UI;


public class GameFont
{
    public static string Material_0 = "Material";
    public static string Material_1 = "White Font";

    /// <summary>
    /// Matches by substring, so any material name containing Material_1 gives 1 and every other
    /// name gives 0. For example, "Title White Font Outline" gives 1 and "Title Material" gives 0.
    /// A null name throws.
    /// </summary>
    public static int GetMaterialID(string _materialName) {
        if (_materialName.IndexOf(Material_1) != -1) {
            return 1;
        }

        return 0;
    }

    /// <summary>
    /// Gives every UI text and 3D text (the floor box labels), shown or hidden, the font of
    /// _language (a StringDef.Language name), loaded from Resources "Font/{language}".
    /// </summary>
    public void SetFont(string _language) {
        // Resources.Load returns null when no font exists at that path, and in that case every
        // text below gets a null font.
        Font font = Resources.Load<Font>("Font/" + _language);
        foreach (Text txt in Resources.FindObjectsOfTypeAll(typeof(Text))) {
            txt.font = font;
        }
        foreach (TextMesh txt in Resources.FindObjectsOfTypeAll(typeof(TextMesh))) {
            txt.font = font;
        }
    }
}

[System.Serializable]
public class FontData
{
    public string fontName = string.Empty;
    public Font font;
    public List<Text> txtObjs;
    public List<int> fontSize;

    /// <summary>
    /// Takes the font from the first text and starts fresh lists. Add assumes New has already run,
    /// and it keeps txtObjs[i] and fontSize[i] describing the same component.
    /// </summary>
    public void New(Text _t)
    {
        font = _t.font;
        fontName = _t.font.name;
        txtObjs = new List<Text>();
        fontSize = new List<int>();

        txtObjs.Add(_t);
        fontSize.Add(_t.fontSize);
    }

    public void Add(Text _t)
    {
        txtObjs.Add(_t);
        fontSize.Add(_t.fontSize);
    }
}

[System.Serializable]
public class FontProData
{
    public string fontName = string.Empty;
    public TMP_FontAsset font;
    public List<TextMeshProData> txtObjs;

    /// <summary>
    /// Records the font of the first component and then registers it through Add, so the first
    /// entry gets the same snapshot as later ones.
    /// </summary>
    public void New(TextMeshProUGUI _t)
    {
        font = _t.font;
        fontName = _t.font.name;
        txtObjs = new List<TextMeshProData>();
        Add(_t);
    }

    public void Add(TextMeshProUGUI _t)
    {
        {
            TextMeshProData _data = new TextMeshProData();
            _data.txtObj = _t;
            _data.txtSize = _t.fontSize;
            _data.txtColor = _t.color;
            _data.txtMaterial = _t.fontMaterial;
            _data.materialID = GameFont.GetMaterialID(_t.fontMaterial.name);
            txtObjs.Add(_data);
        }
    }
}

[System.Serializable]
public class FontPro3DData
{
    public string fontName = string.Empty;
    public TMP_FontAsset font;
    public List<TextMeshPro3DData> txtObjs;

    public void New(TextMeshPro _t)
    {
        font = _t.font;
        fontName = _t.font.name;
        txtObjs = new List<TextMeshPro3DData>();
        Add(_t);
    }

    public void Add(TextMeshPro _t)
    {
        {
            TextMeshPro3DData _data = new TextMeshPro3DData();
            _data.txtObj = _t;
            _data.txtSize = _t.fontSize;
            _data.txtColor = _t.color;
            _data.txtMaterial = _t.fontMaterial;
            _data.materialID = GameFont.GetMaterialID(_t.fontMaterial.name);
            txtObjs.Add(_data);
        }
    }
}

[System.Serializable]
public class TextData
{
    public Text txtObjs;
    public float txtSize;
}

[System.Serializable]
public class TextMeshProData
{
    public TextMeshProUGUI txtObj;
    public float txtSize;
    public Color txtColor;
    public Material txtMaterial;
    public int materialID;
}

[System.Serializable]
public class TextMeshPro3DData
{
    public TextMeshPro txtObj;
    public float txtSize;
    public Color txtColor;
    public Material txtMaterial;
    public int materialID;
}
