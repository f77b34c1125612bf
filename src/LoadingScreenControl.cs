/*
 * A loading screen. Load stores the target scene index in a static field and opens scene 2, where
 * this component waits until delay passes 3 (about 0.16 s at speedAnim 19). It then loads the
 * target asynchronously and holds activation until progress reaches 0.9. Meanwhile OnGUI draws the
 * target map's background with a slight pulsing zoom, an animated sprite-sheet icon and the map's
 * name. The static fields carry the request across the scene change.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadingScreenControl : MonoBehaviour
{
    AsyncOperation async = null;

    [System.Serializable]
    public class mapas
    {
        public string nome;
        public Texture Background;
    }
    public mapas[] Mapas;

    static int loadingNivel = 0;
    static string text;
    static float value = 0;

    public static void Load(int value, string newText)
    {
        text = newText;
        loadingNivel = value;
        SceneManager.LoadScene(2);
    }

    public Texture animIcon;
    float delay = 0;
    float speedAnim;

    GUISkin skinGUI;
    Font[] fonts;

    public void Start()
    {
        fonts = Hud.thisComponent.fonts;
        skinGUI = Hud.thisComponent.skinGUI;
        // The shared progress value is reset each time the loading scene starts.
        value = 0;
        speedAnim = 19;
    }
    bool load = false;
    void Update()
    {
        delay += Time.deltaTime * speedAnim;
        
        // The load coroutine is started only once, guarded by load.
        if(!load && delay > 3)
        {
            StartCoroutine(LoadingScreen(loadingNivel));
            load = true;
        }
    }
    IEnumerator LoadingScreen(int lvl)
    {
        // A request for index 2, the loading scene itself, is redirected to scene 0.
        if (lvl == 2)
            lvl = 0;

        async = SceneManager.LoadSceneAsync(lvl);
        async.allowSceneActivation = false;
        while (!async.isDone)
        {
            value = async.progress;
            // With activation disabled, Unity's async progress stops at 0.9. At that point the
            // scene is allowed to activate and the shown progress jumps to 1.
            if (async.progress == 0.9f)
            {
                value = 1;
                async.allowSceneActivation = true;
            }
            yield return null;
        }
    }

    private void OnGUI()
    {
        float scaleRes = Screen.height / 100;
        int onePixel = (int)scaleRes;

        GUI.skin = skinGUI;
        GUI.skin.label.alignment = TextAnchor.MiddleLeft;

        // sizeIcon swings between 0 and 2 units following |cos|, and the background is enlarged by
        // that much on every side, which makes it appear to breathe.
        int sizeIcon = (int)(Mathf.Abs(Mathf.Cos(delay / (2 * Mathf.PI * onePixel*2))) * onePixel * 2);
        // Indexed by the original loadingNivel, not the redirected scene index, so Mapas needs an
        // entry for every value passed to Load.
        GUI.DrawTexture(new Rect(-sizeIcon, -sizeIcon, Screen.width+sizeIcon*2, Screen.height + sizeIcon * 2), Mapas[loadingNivel].Background, ScaleMode.ScaleAndCrop);

        float sizeIconAnim = onePixel * 17;
        LoadIcon(new Vector2(onePixel * 5, Screen.height - sizeIconAnim - onePixel * 5), sizeIconAnim, delay);

        GUI.skin.label.fontSize = (int)(4 * scaleRes);
        GUI.skin.label.font = fonts[1];
        GUI.Label(new Rect(onePixel * 8+ sizeIconAnim, Screen.height - sizeIconAnim - onePixel * 3.5f, onePixel * 100, onePixel * 7), "Viajando para");

        GUI.skin.label.fontSize = (int)(8 * scaleRes);
        GUI.skin.label.font = fonts[0];
        Hud.LabelShadown(new Rect(onePixel * 8.5f + sizeIconAnim, Screen.height - sizeIconAnim - onePixel * 4 + onePixel * 6, onePixel * 100, onePixel * 8), Mapas[loadingNivel].nome, Color.white, scaleRes/2);
    }
    private void LoadIcon(Vector2 pos, float sizeIcon, float delay)
    {

        // The frame runs from 0 to 58 and advances speedAnim (19) frames per second. The sheet is
        // 5 columns by 12 rows; frame 13 is column 3, row 2. The group clips the drawing to one
        // cell, and the offset moves that cell into view.
        int currentIcon = (int)(delay % 59);

        GUI.BeginGroup(new Rect(pos.x, pos.y, sizeIcon, sizeIcon));
        GUI.DrawTexture(new Rect(
            -sizeIcon* (currentIcon % 5),
            -sizeIcon* (currentIcon / 5),
            sizeIcon * 5, sizeIcon * 12), animIcon);
        GUI.EndGroup();
    }
}
