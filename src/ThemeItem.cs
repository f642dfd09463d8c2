/*
 * A single scene theme button. It shows the icon for its scene type, and on click it plays the
 * button sound, moves the group's selection frame to itself and applies the theme.
 */
using UnityEngine;
using UnityEngine.UI;

public class ThemeItem : MonoBehaviour
{
    [Header("场景Type")]
    public SceneType sceneType;

    [Header("选择框")]
    public GameObject selectImage;

    [Header("场景icon")]
    public Image themeIcon;

    [Header("场景Sprites")]
    public Sprite[] iconSprites;

    [HideInInspector]
    public ThemeGroup _themeGroup;

	// Use this for initialization
	void Start ()
    {
    }
	
	// Update is called once per frame
	void Update ()
    {
		
	}

    public void Btn_OnThemeSelectClick()
    {
        SoundControl.Instance.PlaySound(SoundType.Button);

        _themeGroup.SelectImage(sceneType);


        ThemeSystem.Instance.SetThemeComponent(sceneType);
    }

    public void Refresh() {
        // Sprites are indexed from zero while scene types start at 1, so CnTech (1) uses
        // iconSprites[0].
        themeIcon.sprite = iconSprites[(int)sceneType - 1];
    }
}
