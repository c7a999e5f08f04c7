/*
 * A level label placed from a prefab through PrefabData. It draws translated text through an
 * SCR_TextGraphic found among its children, with a line from a generated start point to an
 * end-point child. Awake sets up layers and wires both line ends. Start and UpdateGraphic
 * translate Text and apply size, color, shadow and the line-start offset, which depends on the
 * label's size. UpdateState applies visibility at the end of the frame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using JetBrains.Annotations;
using UnityEngine;
using System.Linq;
using UnityEngine.EventSystems;
using GlobalsExtensions;

[SelectionBase]
public partial class LocalizedLabel : PrefabData
{
    public LabelType Type;
    public LabelColor FontColor;

    [Header("The object this label is attached to in the game")]
    public Transform AttachTo;

    [TextArea(3, 16)]
    public string Text = String.Empty;

    public bool Visible = true;

    [Header("Create an empty child game object for the line end point"), Tooltip("Hint: Press Ctrl Shift N to quickly create a child game object")]
    public LineAttachPoint LineAttach = LineAttachPoint.Bottom;

    CUSTOM_LanguageSubject _langSubj;

    public int GetLabelTextSize()
    {
        switch (Type)
        {
            case LabelType.GameLabel:
                return 15;
            case LabelType.LevelTitle:
                return 24;
            case LabelType.MenuTitle:
                return 45;
            default:
                return 15;
        }
    }

    public Color GetLabelColor()
    {
        switch (FontColor)
        {
            case LabelColor.Black:
                return Color.black;
            case LabelColor.White:
                return Color.white;
            default:
                return Color.white;
        }
    }

    /// <summary>
    /// The shadow is hidden only for black text; white and any other value show it.
    /// </summary>
    public bool GetIsDisplayShadow()
    {
        switch (FontColor)
        {
            case LabelColor.Black:
                return false;
            case LabelColor.White:
                return true;
            default:
                return true;
        }
    }

    #region PrefabData

    public override string GetPrefabName()
    {
        return "Prefab_Label";
    }

    public override bool IsInstantiatePrefab()
    {
        return true;
    }

    #endregion

    public SCR_TextGraphic Graphic
    {
        get
        {
            // The search runs on every access and includes inactive children.
            return gameObject.GetComponentInChildrenIncludeInactive<SCR_TextGraphic>();
        }
    }

    public int TextLines
    {
        // Counts the lines of the untranslated Text, so "a\nb" gives 2.
        get { return Text.Split('\n').Length; }
    }

    public Transform LineEnd
    {
        get
        {
            Transform ret = null;

            // Returns the first child whose name contains neither "Prefab_Label" nor "Hang Point",
            // or null if there is no such child.
            Transform[] childs = transform.GetChildTransforms();
            foreach (Transform child in childs)
            {
                if (child.name.Contains(GetPrefabName())) continue;
                if (child.name.Contains("Hang Point")) continue;

                ret = child;
                break;
            }

            return ret;
        }
    }

    public Vector2 LabelSize
    {
        get
        {
            float width = 8f;
            // Height is font size × 0.12 per line; for example, a two-line GameLabel gives 15 ×
            // 0.12 × 2 = 3.6, and the width falls back to 8 without a graphic.
            float height = (GetLabelTextSize() * 0.12f) * TextLines;
            if (Graphic != null)
            {
                width = Graphic.TextWidth;
            }
            return new Vector2(width, height);
        }
    }

    public override void Awake()
    {
        base.Awake();

        // Everything is first set to the Default layer, then the PrefabData Instance is moved onto
        // this object's layer.
        transform.SetLayerRecursively(LayerMask.NameToLayer("Default"));

        Instance.SetLayerRecursively(gameObject.layer);

        // The line start must exist before Start, where UpdateGraphic writes its localPosition.
        Graphic.LineStart = GenerateLineStart();
        Graphic.LineEnd = LineEnd;
    }

    private Transform GenerateLineStart()
    {
        GameObject lineStart = new GameObject
        {
            transform = { parent = Graphic.transform },
            name = "Line Start (Generated)"
        };

        return lineStart.transform;
    }

    public void Start()
    {
        UpdateGraphic();

        // Only level titles look up "Panel"; _langSubj stays null when that object is missing.
        if (Type == LabelType.LevelTitle)
        {
            // Cache the language text changer for frequent usage
            GameObject panel = GameObject.Find("Panel");
            
            if (panel != null)
            {
                _langSubj = panel.GetComponent<CUSTOM_LanguageSubject>();
            }
        }
    }

    public void UpdateGraphic(bool logErrors = true)
    {
        // Translate returns an empty string when no line of Text has a translation, so the label
        // then shows nothing.
        var translatedText = LocalizationManager.Instance.Translate(Text, logErrors);

        Graphic.FontSize = GetLabelTextSize();
        Graphic.SetFontColor(GetLabelColor().r, GetLabelColor().g, GetLabelColor().b, null, GetIsDisplayShadow());
        Graphic.Text = translatedText;
        // The offset reads LabelSize, which uses Graphic.TextWidth after the new text has been
        // assigned.
        Graphic.LineStart.localPosition = LineStartOffset;
    }

    public void SetVisibleCache(bool visible)
    {
        Graphic.SetVisible(visible);
    }

    /// <summary>
    /// Top gives +half height and Bottom -half height; for a height of 3.6 with Bottom, y = -1.8,
    /// and any other attach point gives zero.
    /// </summary>
    private Vector3 LineStartOffset
    {
        get
        {
            switch (LineAttach)
            {
                case LineAttachPoint.Top:
                    return new Vector3(0, LabelSize.y / 2f, 0);

                case LineAttachPoint.Bottom:
                    return new Vector3(0, -LabelSize.y / 2f, 0);

                default:
                    return Vector3.zero;
            }
        }
    }

    public void UpdateState(bool isOn)
    {
        // Coroutines cannot start on an inactive object, so a request made while inactive is
        // dropped.
        if (gameObject.activeInHierarchy)
        {
            StartCoroutine(SetLabelVisible(isOn));
        }
    }

    private IEnumerator SetLabelVisible(bool isOn)
    {
        yield return new WaitForEndOfFrame();

        SetVisibleCache(isOn);
    }

    private void OnDestroy()
    {
    }
}
