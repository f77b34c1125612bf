/*
 * Draws the project's immediate-mode GUI pieces: shadowed labels, skinned boxes and buttons, fill
 * bars, a money readout and a pointer hit test. The skin packs live on one Hud instance, which
 * publishes itself through thisComponent. The box and button helpers read their textures through
 * that reference, so a Hud must have woken before they run. Several helpers write into the shared
 * GUI.skin styles and GUI.color, and those settings carry over to later draws.
 */
using UnityEngine;

public class Hud : MonoBehaviour
{
    public GUISkin skinGUI;
    public Font[] fonts;
    public packSkin[] BoxPack, ButtonPack;
    public Texture[] TriggerTexture, typeItem;
    /// <summary>
    /// Set in Awake and again every Update, so it points at whichever Hud ran last.
    /// </summary>
    public static Hud thisComponent;
    void Awake()
    {
        thisComponent = this;
    }
    void Update()
    {
        thisComponent = this;
    }
    /// <summary>
    /// Draws the text twice: a black copy shifted down-right by shadown, then the coloured copy
    /// shifted up-left, so with shadown 1 the copies sit 2 pixels apart on each axis.
    /// </summary>
    public static void LabelShadown(Rect pos, string texto, Color colorText, float shadown = 1)
    {
        GUI.color = Color.black;
        GUI.Label(new Rect(pos.x + shadown, pos.y + shadown, pos.width, pos.height), texto);
        GUI.color = colorText;
        GUI.Label(new Rect(pos.x - shadown, pos.y - shadown, pos.width, pos.height), texto);
        GUI.color = Color.white;
    }
    /// <summary>
    /// Border, margin and padding all take the pack's single Border value on every side. The change
    /// stays in the shared box style for every later box.
    /// </summary>
    public static void RestoreBox(int boxPack = 0)
    {
        GUI.skin.box.hover.background = GUI.skin.box.normal.background = thisComponent.BoxPack[boxPack].normal;
        int margin = thisComponent.BoxPack[boxPack].Border;
        GUI.skin.box.border = GUI.skin.box.margin = GUI.skin.box.padding = new RectOffset(margin, margin, margin, margin);
    }
    public static void Box(Rect pos, int boxPack = -1)
    {
        if (boxPack > -1)
            RestoreBox(boxPack);
        GUI.Box(pos, "");
    }
    public static bool Button(Rect pos, string texto, Color colorText, int buttonPack = 0, bool Shadown = false, float shadown = 1)
    {
        // A negative pack tints the button clear, which leaves an invisible area that can still be
        // clicked. The label is drawn over the button afterwards.
        if (buttonPack > -1)
        {
            GUI.skin.button.hover.background = GUI.skin.button.normal.background = thisComponent.ButtonPack[buttonPack].normal;
            GUI.skin.button.active.background = thisComponent.ButtonPack[buttonPack].Press;
        }
        else GUI.color = Color.clear;

        bool btn = GUI.Button(pos, "");
        if (Shadown)
            LabelShadown(pos, texto, colorText, shadown);
        else
        {
            GUI.color = colorText;
            GUI.Label(pos, texto);
        }
        GUI.color = Color.white;
        return btn;
    }
    /// <summary>
    /// Fill width is width * atual / max, so width 200, atual 30 and max 120 give 50. A max of zero
    /// makes the ratio infinite or NaN.
    /// </summary>
    public static void CreateBar(Rect pos, Texture bar, float atual, float max)
    {
        GUI.DrawTexture(new Rect(pos.x, pos.y, pos.width * (atual / max), pos.height), bar);
    }

    /// <summary>
    /// Fills from the right edge. The width is truncated to an int, so 200 * 30/120 draws 50 pixels
    /// starting at x + 150.
    /// </summary>
    public static void CreateBarInvert(Rect pos, Texture bar, float atual, float max)
    {
        int intPorcent = (int)(pos.width * (atual / max));
        GUI.DrawTexture(new Rect(pos.x + pos.width - intPorcent, pos.y, intPorcent, pos.height), bar);
    }
    public static void HorizontalSlider(Rect AtualPos, float atualBase, float atualMax, Texture pixelWhiter)
    {
        GUI.HorizontalSlider(new Rect(AtualPos.x, AtualPos.y, AtualPos.width, 12), atualBase, 0f, atualMax);
        CreateBar(new Rect(AtualPos.x, AtualPos.y + 2, AtualPos.width, 8), pixelWhiter, atualBase, atualMax);
    }
    public static void ShowMoney(Rect pos, Texture moneyIcon, int Value, float shadownDist)
    {
        //ShowMoney
        GUI.DrawTexture(new Rect(pos.x, pos.y, pos.height, pos.height), moneyIcon, ScaleMode.ScaleToFit);
        // Alignment stays set in the shared label style. The text starts just past the square
        // icon, whose side is pos.height.
        GUI.skin.label.alignment = TextAnchor.MiddleLeft;
        LabelShadown(new Rect(pos.x + pos.height, pos.y, Screen.width, pos.height), Value + "", Color.white, shadownDist);
    }
    public static bool CheckPress(Rect area)
    {
        bool press = false;
        // Mouse y counts up from the bottom and GUI y counts down, so it is flipped against
        // Screen.height. Edges are excluded, and no button state is read.
        Vector2 MousePos = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
        if (MousePos.x > area.x && MousePos.x < (area.x + area.width) && MousePos.y > area.y && MousePos.y < (area.y + area.height))
        {
            press = true;
        }
        return press;
    }
    [System.Serializable]
    public class packSkin
    {
        public Texture2D normal, Press;
        public int Border;
    }
}
